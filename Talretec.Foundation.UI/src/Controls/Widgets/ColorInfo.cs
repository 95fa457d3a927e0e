using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A colour as a widget shows it: a fixed ARGB colour, or a place in a colour scheme that is
    /// resolved through ColorSchemeRef, with optional effects.
    /// </summary>
    public class ColorInfo
    {
        private Color argb;

        public ColorInfo(Color argb)
            : this(argb, null, null)
        {
        }

        public ColorInfo(Color argb, ColorScheme colorScheme, ColorEffect colorEffect)
        {
            this.Type = ColorInfoType.Argb;
            this.argb = argb;
            this.ColorSchemeRef = colorScheme;
            this.ColorEffect = colorEffect;
        }

        public ColorInfo(ColorSchemeStyle colorSchemeStyle, ColorScheme colorScheme = null, ColorEffect colorEffect = null)
        {
            this.Type = ColorInfoType.ColorSchemeStyle;
            this.ColorSchemeStyle = colorSchemeStyle;
            this.ColorSchemeRef = colorScheme;
            this.ColorEffect = colorEffect;
        }

        public ColorInfo(ColorInfo other)
        {
            this.Type = other.Type;
            this.argb = other.argb;
            this.ColorSchemeStyle = other.ColorSchemeStyle;
            this.ColorSchemeRef = other.ColorSchemeRef;
            this.ColorEffect = other.ColorEffect;
        }

        public ColorInfoType Type { get; private set; }

        public ColorSchemeStyle ColorSchemeStyle { get; set; }

        /// <summary>
        /// The scheme a scheme colour is resolved in.
        /// </summary>
        public ColorScheme ColorSchemeRef { get; set; }

        public ColorEffect ColorEffect { get; set; }

        /// <summary>
        /// The colour shown: the fixed colour, or the scheme's colour for the place (black
        /// without a scheme).
        /// </summary>
        public Color ArgbValue
        {
            get
            {
                if (this.Type == ColorInfoType.ColorSchemeStyle)
                {
                    return this.ColorSchemeRef != null ? this.ColorSchemeRef[this.ColorSchemeStyle] : Colors.Black;
                }
                return this.argb;
            }
        }

        public Color Argb
        {
            get { return this.ArgbValue; }
        }
    }
}

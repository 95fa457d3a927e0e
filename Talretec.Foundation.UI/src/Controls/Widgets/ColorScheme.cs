using System.Collections.Generic;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The colours of a document colour scheme, one per ColorSchemeStyle; an unset place is black.
    /// </summary>
    public class ColorScheme
    {
        private readonly Dictionary<ColorSchemeStyle, Color> colors = new Dictionary<ColorSchemeStyle, Color>();

        public Color this[ColorSchemeStyle style]
        {
            get
            {
                Color color;
                return this.colors.TryGetValue(style, out color) ? color : Colors.Black;
            }
            set { this.colors[style] = value; }
        }
    }
}

using Talretec.Controls;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// A font of the font lists: its face name (Caption), image, kind and safety. FontType is
    /// the font manager's type byte: the language index in the low bits, the font kind in the
    /// bits 4 and 8.
    /// </summary>
    public class FontData : Data
    {
        public FontData(string caption, Image image, byte fontType, bool isSafe, string themeDesc)
            : base(caption, image)
        {
            FontType = fontType;
            IsSafe = isSafe;
            ThemeDesc = themeDesc;
        }

        public byte FontType { get; private set; }

        /// <summary>
        /// False for a font that may not render safely (shown with the warning image).
        /// </summary>
        public bool IsSafe { get; private set; }

        /// <summary>
        /// The theme role the font plays (e.g. headings or body of the document theme); null for a
        /// plain font.
        /// </summary>
        public string ThemeDesc { get; private set; }

        /// <summary>
        /// The language index and the font kind as the native font lists keep them (FontType).
        /// </summary>
        public int GetLangIndexAndFontType()
        {
            return FontType;
        }
    }
}

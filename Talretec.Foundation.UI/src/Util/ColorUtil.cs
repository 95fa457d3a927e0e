using System.Windows.Media;

namespace Talretec.Util
{
    /// <summary>
    /// Colours as the native engines keep them: a COLORREF, 0x00BBGGRR.
    /// </summary>
    public static class ColorUtil
    {
        /// <summary>
        /// The opaque colour of a COLORREF; its top byte is not read.
        /// </summary>
        public static Color ConvertFromUInt32ToColor(uint color)
        {
            return Color.FromRgb((byte)(color & 0xFF), (byte)((color >> 8) & 0xFF), (byte)((color >> 16) & 0xFF));
        }

        /// <summary>
        /// The COLORREF of a colour; its alpha is dropped.
        /// </summary>
        public static uint ConvertFromColorToUInt32(Color color)
        {
            return (uint)(color.R | (color.G << 8) | (color.B << 16));
        }
    }
}

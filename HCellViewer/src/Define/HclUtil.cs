using System.Windows.Media;
using Talretec.Util;

namespace Hcl.Define
{
    /// <summary>
    /// Colours as the spreadsheet engine keeps them in its properties: a COLORREF, 0x00BBGGRR.
    /// </summary>
    public static class HclUtil
    {
        /// <summary>
        /// The opaque colour of an engine colour value.
        /// </summary>
        public static Color IntToColor(uint color)
        {
            return ColorUtil.ConvertFromUInt32ToColor(color);
        }

        /// <summary>
        /// The engine colour value of a colour; its alpha is dropped.
        /// </summary>
        public static uint ColorToInt(Color color)
        {
            return ColorUtil.ConvertFromColorToUInt32(color);
        }
    }
}

using System.Windows.Media;
using Talretec.Util;

namespace Hwp.XControl
{
    /// <summary>
    /// The native dialog code keeps colours as COLORREF (0x00BBGGRR).
    /// </summary>
    public static class ColorExtensions
    {
        public static int ToColor(this Color argb)
        {
            return (int)ColorUtil.ConvertFromColorToUInt32(argb);
        }
    }
}

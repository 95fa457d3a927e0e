using System.Windows.Media;

namespace Hwp.XControl
{
    /// <summary>
    /// The native dialog code keeps colours as COLORREF (0x00BBGGRR).
    /// </summary>
    public static class ColorExtensions
    {
        public static int ToColor(this Color argb)
        {
            return argb.R | (argb.G << 8) | (argb.B << 16);
        }
    }
}

/*
 * Converts between logical units and device pixels at a given DPI and zoom. LogicalToDevice
 * multiplies by the zoom and rounds, and DeviceToLogical divides out the zoom first.
 */
using System.Windows;

using Talretec.Office.Util;
using Talretec.Base.Type;
using Hsl.Define;


namespace Hsl.Util
{
    public static class HslRenderConverter
    {
        public static int LogicalToDevice(int logical, int dpi, double zoom)
        {
            return MathUtil.Round(UnitConverter.LogicalToRender(logical, dpi) * (float)zoom);
        }

        public static int DeviceToLogical(int device, int dpi, double zoom)
        {
            return UnitConverter.RenderToLogical((float)(device / zoom), dpi);
        }
    }
}

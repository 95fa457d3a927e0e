/*
 * Clamps values into a range and converts millimetres and points into HWP units.
 */
using System;

namespace Hwp.Dlg
{
    /// <summary>
    /// Clipping to a range and the HWP unit conversions (7200 units an inch, 100 a point).
    /// </summary>
    public static class ValueHelper
    {
        private const double HwpUnitsPerInch = 7200.0;
        private const double MillimetersPerInch = 25.4;
        private const int HwpUnitsPerPoint = 100;

        public static double GetValidValue(double value, double min, double max)
        {
            // When min exceeds max, min wins.
            return Math.Max(min, Math.Min(max, value));
        }

        public static int GetValidValue(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static int MILI_TO_HWPUNIT(int mm)
        {
            // 10 mm gives 10 * 7200 / 25.4 = 2834.6, rounded to 2835; exact halves round to the
            // even neighbour.
            return (int)Math.Round(mm * HwpUnitsPerInch / MillimetersPerInch);
        }

        public static int POINT_TO_HWPUNIT(int pt)
        {
            // 12 pt gives 1200.
            return pt * HwpUnitsPerPoint;
        }
    }
}

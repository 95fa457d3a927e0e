using System;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Rounding and clamping of the render and zoom values the apps compute.
    /// </summary>
    public static class MathUtil
    {
        /// <summary>
        /// Rounds half away from zero, so 2.5 gives 3 and -2.5 gives -3.
        /// </summary>
        public static int Round(float value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        public static double Max(double a, double b)
        {
            return Math.Max(a, b);
        }

        public static double Min(double a, double b)
        {
            return Math.Min(a, b);
        }
    }
}

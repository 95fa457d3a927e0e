/*
 * Float conversions between twips and points, inches, millimetres, centimetres, EMUs, picas,
 * pixels and hncunit, with twips as the common unit that every method converts to or from.
 */
namespace Hword.Util
{
    /// <summary>
    /// 단위 관련 유틸 클래스
    /// </summary>
    public static class HwordUnitConverter
    {
        public const float TWIPS_PER_POINT = 20f;   // 20twip = 1point
        public const float TWIPS_PER_INCH = 1440f;  // 1440twip = 1inch
        /// <summary>
        /// TWIPS_PER_CM is TWIPS_PER_MM times 10, up to the rounding of the last digit.
        /// </summary>
        public const float TWIPS_PER_MM = 56.6929f; // 56.6929twip = 1mm
        public const float TWIPS_PER_CM = 566.9291f;// 566.9291twip = 1cm
        public const float EMUS_PER_TWIP = 635;     // 635emu = 1twip
        public const float TWIP_PER_HNCUNIT = 5f;   // 5hncunit = 1twip

        public static float ConvertTwipToPoint(float twip)
        {
            return twip / TWIPS_PER_POINT;
        }

        public static float ConvertPointToTwip(float point)
        {
            return point * TWIPS_PER_POINT;
        }

        public static float ConvertPointToEMU(float point)
        {
            return point * TWIPS_PER_POINT * EMUS_PER_TWIP;//12700
        }
        public static float ConvertTwipToInch(float twip)
        {
            return twip / TWIPS_PER_INCH;
        }

        public static float ConvertInchToTwip(float inch)
        {
            return inch * TWIPS_PER_INCH;
        }

        public static float ConvertTwipToEmu(float twip)
        {
            return twip * EMUS_PER_TWIP;
        }

        public static float ConvertEmuToTwip(float emu)
        {
            return emu / EMUS_PER_TWIP;
        }
        public static float ConvertTwipToMilli(float twip)
        {
            return twip / TWIPS_PER_MM;
        }

        public static float ConvertMilliToTwip(float milli)
        {
            // Only this conversion rounds to a whole twip: 10 mm is 566.929 twips and returns 567.
            return (float)System.Math.Round((double)(milli * TWIPS_PER_MM));
        }

        public static float ConvertTwipToCm(float twip)
        {
            return twip / TWIPS_PER_CM;
        }

        public static float ConvertCmToTwip(float cm)
        {
            return cm * TWIPS_PER_CM;
        }

        public static float ConvertTwipToPica(float twip)
        {
            // A pica is 12 points, or 240 twips, so 480 twips gives 2.
            return twip / (TWIPS_PER_POINT * 12f);
        }

        public static float ConvertTwipToPixel(float twip)
        {
            // Uses a fixed 96 pixels per inch, whatever the device: 1440 twips gives 96 pixels.
            return twip * 96f / TWIPS_PER_INCH;   // 96pixel = 1inch
        }
        public static float ConvertHncunitToTwip(float hncunit)
        {
            // Divides by TWIP_PER_HNCUNIT, so 100 hncunit gives 20 twips.
            return hncunit / TWIP_PER_HNCUNIT;
        }
    }
}

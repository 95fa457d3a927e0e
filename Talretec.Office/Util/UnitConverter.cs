using System;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Converts logical units (dpi of them per inch) to and from points, centimetres and render
    /// units (WPF's 96 per inch).
    /// </summary>
    public static class UnitConverter
    {
        private const float PointsPerInch = 72f;
        private const float CentimetresPerInch = 2.54f;
        private const float RenderUnitsPerInch = 96f;

        /// <summary>
        /// Points to logical units; EMU (12700 per point) unless dpi says otherwise.
        /// </summary>
        public static float PtToLogical(float pt, int dpi = Emu.Length)
        {
            return pt * dpi / PointsPerInch;
        }

        public static float LogicalToPt(float logical, int dpi = Emu.Length)
        {
            return logical * PointsPerInch / dpi;
        }

        public static float LogicalToCm(float logical, int dpi = Emu.Length)
        {
            return logical * CentimetresPerInch / dpi;
        }

        /// <summary>
        /// Logical units to WPF render units.
        /// </summary>
        public static float LogicalToRender(int logical, int dpi)
        {
            return logical * RenderUnitsPerInch / dpi;
        }

        /// <summary>
        /// WPF render units to logical units, rounded to the nearest unit.
        /// </summary>
        public static int RenderToLogical(float render, int dpi)
        {
            return (int)Math.Round(render * dpi / RenderUnitsPerInch, MidpointRounding.AwayFromZero);
        }
    }
}

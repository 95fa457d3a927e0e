namespace Hcl.Define
{
    /// <summary>
    /// Converts between twips (1/1440 inch), in which the engine keeps margins, and HCL units
    /// (1/7200 inch), the logical unit of the views: one twip is five HCL units.
    /// </summary>
    internal static class HclUnitConvDef
    {
        private const int HclUnitsPerTwip = 7200 / 1440;

        public static int TWIPS_TO_HCLUNIT(int twips)
        {
            return twips * HclUnitsPerTwip;
        }

        /// <summary>
        /// Rounds to the nearest twip, so 7 HCL units become 1 twip and 8 become 2.
        /// </summary>
        public static int HCLUNIT_TO_TWIPS(int hclUnits)
        {
            return (int)System.Math.Round(hclUnits / (double)HclUnitsPerTwip, System.MidpointRounding.AwayFromZero);
        }
    }
}

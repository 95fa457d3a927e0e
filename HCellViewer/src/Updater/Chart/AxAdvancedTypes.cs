/*
 * Fixes the numbers that identify a selected chart element. Fixed elements take 0 to 30, each
 * repeating element takes a block of 256 numbers between 0x100 and 0xB00, and -1 lies outside all
 * of them. So the block where Base <= form < Limit names the element kind, and form - Base picks
 * the repeat.
 */
namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Chart element forms, as the engine numbers the selected form: one number for each fixed
    /// element, and for the elements that repeat (series, their labels, trend lines, error bars,
    /// lines and bars) a range from Base (inclusive) to Limit (exclusive), one number a repeat.
    /// </summary>
    internal static class AxAdvancedTypes
    {
        /// <summary>
        /// Negative, so it falls below every fixed form and every range.
        /// </summary>
        public const int edFormNone = -1;
        public const int edFormChartArea = 0;
        public const int edFormPlotArea = 1;
        public const int edFormFloor = 2;
        public const int edFormSideWall = 3;
        public const int edFormBackWall = 4;
        public const int edFormWalls = 5;
        public const int edFormTitle = 6;
        public const int edFormLegend = 7;
        public const int edFormDataTable = 8;
        public const int edFormCategoryAxis = 9;
        public const int edFormCategoryAxisTitle = 10;
        public const int edFormCategoryAxisMajorGridline = 11;
        public const int edFormCategoryAxisMinorGridline = 12;
        public const int edFormValueAxis = 13;
        public const int edFormValueAxisTitle = 14;
        public const int edFormValueAxisMajorGridline = 15;
        public const int edFormValueAxisMinorGridline = 16;
        public const int edFormValueAxisDisplayUnit = 17;
        public const int edFormSecondaryCategoryAxis = 18;
        public const int edFormSecondaryCategoryAxisTitle = 19;
        public const int edFormSecondaryCategoryAxisMajorGrid = 20;
        public const int edFormSecondaryCategoryAxisMinorGrid = 21;
        public const int edFormSecondaryValueAxis = 22;
        public const int edFormSecondaryValueAxisTitle = 23;
        public const int edFormSecondaryValueAxisMajorGridline = 24;
        public const int edFormSecondaryValueAxisMinorGridline = 25;
        public const int edFormSecondaryValueAxisDisplayUnit = 26;
        public const int edFormSeriesAxis = 27;
        public const int edFormSeriesAxisMajorGridline = 28;
        public const int edFormSeriesAxisMinorGridline = 29;
        /// <summary>
        /// The fixed forms end at 30, well below edSeriesBase, so no fixed form falls inside a
        /// range.
        /// </summary>
        public const int edFormSeriesLine = 30;

        /// <summary>
        /// Example: form 0x103 meets 0x100 &lt;= 0x103 &lt; 0x200, so it is a series form, the
        /// repeat at offset 3.
        /// </summary>
        public const int edSeriesBase = 0x100;
        public const int edSeriesLimit = 0x200;

        /// <summary>
        /// Each Limit equals the next Base, so the blocks touch without gap or overlap. 0x200 is
        /// the first up bar form, not a series, which is why the upper test must be exclusive.
        /// </summary>
        public const int edUpBarFormBase = 0x200;
        public const int edUpBarFormLimit = 0x300;

        public const int edDownBarFormBase = 0x300;
        public const int edDownBarFormLimit = 0x400;

        public const int edDropLineFormBase = 0x400;
        public const int edDropLineFormLimit = 0x500;

        public const int edHiLoFormBase = 0x500;
        public const int edHiLoFormLimit = 0x600;

        public const int edSeriesLabelFormBase = 0x600;
        public const int edSeriesLabelFormLimit = 0x700;

        public const int edTrendlineBase = 0x700;
        public const int edTrendlineLimit = 0x800;

        /// <summary>
        /// The Y and X error bars have separate blocks, so the block alone gives the direction.
        /// </summary>
        public const int edErrorBarDirBaseY = 0x800;
        public const int edErrorBarDirLimitY = 0x900;

        public const int edErrorBarDirBaseX = 0x900;
        public const int edErrorBarDirLimitX = 0xA00;

        /// <summary>
        /// Trend line labels take the last block, 0xA00 to 0xB00, apart from the trend lines' own
        /// block at 0x700.
        /// </summary>
        public const int edTrendlineLabelBase = 0xA00;
        public const int edTrendlineLabelLimit = 0xB00;
    }
}

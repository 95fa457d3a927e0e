namespace Hwp.Dlg
{
    /// <summary>
    /// Items of the page definition set (sizes and margins in HWP units).
    /// </summary>
    public enum ETwips
    {
        valueLandscape = 1,
        valueWidth = 2,
        valueHeight = 3,
        valueGuttertype = 4,
        valueMarginLeft = 5,
        valueMarginRight = 6,
        valueMarginTop = 7,
        valueMarginBottom = 8,
        valueMarginHead = 9,
        valueMarginFoot = 10,
        valueMarginGutter = 11,
        valueBindType = 12
    }
}

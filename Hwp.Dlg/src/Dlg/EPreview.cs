namespace Hwp.Dlg
{
    /// <summary>
    /// Items of the set that the page layout preview draws from.
    /// </summary>
    public enum EPreview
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
        valueBindType = 12,
        valueApplyTo = 13
    }
}

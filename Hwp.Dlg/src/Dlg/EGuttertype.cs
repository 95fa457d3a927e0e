namespace Hwp.Dlg
{
    /// <summary>
    /// Where the gutter goes: one side only, alternating with the page, or on top.
    /// </summary>
    public enum EGuttertype
    {
        GUTTER_NONE = 0,
        GUTTER_PAGE = 1,
        GUTTER_HALF = 2
    }
}

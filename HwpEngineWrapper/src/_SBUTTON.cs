namespace HwpEngineWrapper
{
    /// <summary>
    /// Scroll buttons of the page navigation.
    /// </summary>
    public enum _SBUTTON
    {
        SBUTTON_NONE = 0,
        SBUTTON_FIRST = 1,
        SBUTTON_LPREV = 2,
        SBUTTON_PREV = 3,
        SBUTTON_NEXT = 4,
        SBUTTON_LNEXT = 5,
        SBUTTON_LAST = 6,
        SBUTTON_THUMBTRACK = 7,
        SBUTTON_THUMBPOSITION = 8,
        SBUTTON_ENDSCROLL = 9
    }
}

namespace HwordDefine
{
    /// <summary>
    /// Scroll commands the engine view takes, as the Win32 SB_* codes.
    /// </summary>
    public enum HCBSCROLLCOMMAND
    {
        SCROLL_LINEUP = 0,
        SCROLL_LINEDOWN = 1,
        SCROLL_PAGEUP = 2,
        SCROLL_PAGEDOWN = 3,
        SCROLL_THUMBPOSITION = 4,
        SCROLL_THUMBTRACK = 5,
        SCROLL_TOP = 6,
        SCROLL_BOTTOM = 7,
        SCROLL_ENDSCROLL = 8,
    }
}

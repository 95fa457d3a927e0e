namespace HclAppModule
{
    /// <summary>
    /// The scroll commands the views take (the values of the system's SB_* scroll codes).
    /// </summary>
    public enum HCL_SCROLL_COMMAND
    {
        SB_LINEUP = 0,
        SB_LINEDOWN = 1,
        SB_PAGEUP = 2,
        SB_PAGEDOWN = 3,
        SB_THUMBPOSITION = 4,
        SB_THUMBTRACK = 5,
        SB_TOP = 6,
        SB_BOTTOM = 7,
        SB_ENDSCROLL = 8,
    }
}

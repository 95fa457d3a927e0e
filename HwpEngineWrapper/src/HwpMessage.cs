namespace HwpEngineWrapper
{
    /// <summary>
    /// Window messages and key flags the views handle.
    /// </summary>
    public enum HwpMessage
    {
        MK_CONTROL = 8,
        WM_MOUSEACTIVATE = 33,
        WM_CONTEXTMENU = 123,
        WM_MOUSEWHEEL = 522
    }
}

namespace HwpEngineWrapper
{
    /// <summary>
    /// Flags of a view.
    /// </summary>
    public enum HwpViewFlag : uint
    {
        HVIEW_FLAG_READONLY = 0x1000
    }
}

namespace HwpEngineWrapper
{
    /// <summary>
    /// Item ids of the file filter parameter set.
    /// </summary>
    public enum _PI
    {
        PI_filterExt = 1,
        PI_filterMimeTypeList = 2,
        PI_HIDEFILTER = 3,
        PI_doNeed = 4
    }
}

namespace HwpEngineWrapper
{
    /// <summary>
    /// Command ids that ask the engine for data.
    /// </summary>
    public enum _HWPCOMMANDPROPERTY
    {
        HWP_GETFILTEREXTLIST = 35301
    }
}

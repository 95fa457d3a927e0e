namespace HwpEngineWrapper
{
    /// <summary>
    /// Parameter set ids of the file filter data.
    /// </summary>
    public enum _PIT
    {
        PIT_FILTEREXTLIST = 33025
    }
}

namespace Hcl.Workspace
{
    /// <summary>
    /// Update bits of the translate workspace (TranslateWS.Update): the frame passes
    /// TranslateProgress when the engine reports on the translation.
    /// </summary>
    internal enum UpdateFlag
    {
        Refresh = 0x01,
        TranslateProgress = 0x02,
        TranslateClear = 0x04,
        TranslateAbort = 0x08,
        TranslateStop = 0x10,
    }
}

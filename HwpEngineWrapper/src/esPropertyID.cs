namespace HwpEngineWrapper
{
    /// <summary>
    /// Property ids of the engine site the file dialogs use.
    /// </summary>
    public enum esPropertyID : uint
    {
        ePROP_KEEPCURRENTDOC = 0x7d1,
        eREAD_SAVE_AND_OPEN = 0x7d2,
        eHWP_LASTJPEGQUALITY = 0x7d3,
        eHWP_ISWORKFOLDERBASEOPEN = 0x7d4,
        eSET_HWPX_TO_DEFAULT_SAVE = 0x7d5
    }
}

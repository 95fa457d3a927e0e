namespace HwpEngineWrapper
{
    /// <summary>
    /// Flags of a file open (the open attribute).
    /// </summary>
    public enum HwpFileFlag : uint
    {
        HFF_RELOAD = 1,
        HFF_FORCE_READONLY = 2,
        HFF_OPEN_AS_COPY = 4,
        HFF_OPEN_AS_TEMP = 8,
        HFF_TEMPLATE_ORI = 16,
        HFF_AUTOSAVED = 32,
        HFF_INVALID_PATH = 64,
        HFF_PRIVATE_INFO_MEMO = 128,
        HFF_AIMODE = 0x100
    }
}

namespace HwpEngineWrapper
{
    /// <summary>
    /// Error codes of the application and its file flags.
    /// </summary>
    public static class HwpAppDef
    {
        public enum HwpAppError
        {
            HEA_NONE = 0,
            HEA_MACRO_CANCEL = 1
        }

        public enum HwpFileFlag : uint
        {
            HFF_RELOAD = HwpEngineWrapper.HwpFileFlag.HFF_RELOAD
        }
    }
}

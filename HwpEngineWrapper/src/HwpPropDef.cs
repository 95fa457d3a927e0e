namespace HwpEngineWrapper
{
    /// <summary>
    /// Property ids and values of the engine's options, and the load flags of a document.
    /// </summary>
    public static class HwpPropDef
    {
        public enum HwpPropID
        {
            HPID_NEWTABOPEN_OPTION = 1001,
            HPID_T_GUIDELINES = 1002,
            HPID_DEFAULT_SCREEN = 1003
        }

        /// <summary>
        /// Values of HPID_NEWTABOPEN_OPTION (where a new document opens) and HPID_DEFAULT_SCREEN.
        /// </summary>
        public enum HwpPropValue
        {
            HPV_NEW_TAB = 0,
            HPV_NEW_FRAME = 1,
            HPV_OLD_FRAME = 2,
            HPV_DEFAULT_BLANK = 0,
            HPV_DEFAULT_SCANSAVE = 1
        }

        public enum HwpLoadFlag : uint
        {
            HLF_DEFAULT = 0,
            HLF_READONLY = 0x2
        }
    }
}

namespace HwpEngineWrapper
{
    /// <summary>
    /// Item ids of the engine parameter sets the app fills.
    /// </summary>
    public enum HwpParamID
    {
        string_FileName = 1,
        string_LastFolder = 2,
        hnumber_FileOpenFlags = 3,
        hnumber_NewTabType = 4,
        hnumber_FindType = 5,
        ustr_StringFind = 6,
        ustr_StringFind_User = 7,
        HAID_QUICKFIND_NEXTTEXT = 8
    }
}

namespace Talretec.Controls
{
    /// <summary>
    /// Launcher app ids; the values are the tags of AppInfoConstants.EssentialAppsTag and
    /// ToolsAppsTag.
    /// </summary>
    public enum AppTag
    {
        None = 0,
        Hwp = 100,
        HCell = 101,
        MelvaNor = 102,
        Hpdf = 103,
        Hword = 104,
        HConfig = 200,
        TalretecDic = 201,
        TalretecFinder = 202,
        TalretecPrivacy = 203,
        HOCR = 205,
        MalangMalangPlatfom = 206,
        DramezaDocs = 207,
        TalretecTT = 208,
    }
}

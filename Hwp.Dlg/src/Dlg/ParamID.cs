namespace Hwp.Dlg
{
    /// <summary>
    /// Item ids of the bibliography sets that the engine and the bibliography dialogs exchange:
    /// the source lists, one source's fields and its persons' names.
    /// </summary>
    public enum ParamID
    {
        BibList = 1,
        DocBibMarkList = 2,
        LoadBibliographyList = 3,
        LoadBibliographySet = 4,
        ValueChange = 5,
        BiGuid = 6,
        BiTagName = 7,
        BiTitle = 8,
        BiPublished = 9,
        BiPersons = 10,
        BiPnFirst = 11,
        BiPnLast = 12,
        BiLanguageIdCurrent = 13,
        BiVolumeNum = 14,
        BiPages = 15,
        BiJournalName = 16,
        BiIssueNum = 17,
        BiAddress = 18
    }
}

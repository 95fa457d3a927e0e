namespace HwordDefine
{
    /// <summary>
    /// The office document kinds handed to OfficeUtil.OpenOfficeFile.
    /// </summary>
    public enum ListDocType
    {
        DOCUMENT_TYPE_HWP = 0,
        DOCUMENT_TYPE_CELL = 2,
        DOCUMENT_TYPE_SHOW = 1,
        DOCUMENT_TYPE_DOCS = 3,
    }
}

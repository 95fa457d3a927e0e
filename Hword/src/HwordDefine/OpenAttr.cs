namespace HwordDefine
{
    /// <summary>
    /// How a document is opened; passed to the engine's open as an int.
    /// </summary>
    public enum OpenAttr
    {
        DOCUMENT_OPEN = 0,
        NEWDOCUMENT_OPEN = 1,
        TEMPLATEFILE_OPEN = 2,
        RECENTFILE_OPEN = 3,
        READ_ONLY = 4,
        PRINT_IMMEDIATELY = 5,
        PDFFILE_OPEN = 6,
        BRAILLEFILE_OPEN = 7,
        ZIP_REPAIR = 8,
    }
}

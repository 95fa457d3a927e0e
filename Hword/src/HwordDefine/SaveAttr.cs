namespace HwordDefine
{
    /// <summary>
    /// How a document is saved.
    /// </summary>
    public enum SaveAttr
    {
        DOCUMENT_SAVE = 0,
        DOCUMENT_SAVEAS = 1,
    }
}

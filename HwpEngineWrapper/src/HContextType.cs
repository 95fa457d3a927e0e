namespace HwpEngineWrapper
{
    /// <summary>
    /// Context menu kinds the engine asks for at the caret.
    /// </summary>
    public enum HContextType
    {
        HCONTEXT_TABLE_OP = 1,
        HCONTEXT_CELL_BLOCK = 2,
        HCONTEXT_HYPERLINK_OP = 3,
        HCONTEXT_HYPERLINK_POP = 4,
        HCONTEXT_INDIRECT_HYPERLINK = 5,
        HCONTEXT_INDIRECT_HYPERLINK_P = 6,
        HCONTEXT_SEARCH_HYPERLINK = 7,
        HCONTEXT_OLE_OP = 8,
        HCONTEXT_PICTURE_OP = 9,
        HCONTEXT_PUNCTUATION_POPUP = 10
    }
}

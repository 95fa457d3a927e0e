namespace BriraTor
{
    /// <summary>
    /// Item ids of the engine's action parameter sets. Action items start at 0x7000 in every set,
    /// so items of different sets share values.
    /// </summary>
    public enum TalretecParameterID
    {
        ACTION_ITEM_BEGIN = 0x7000,

        // file open dialog result
        OPEN_DLG_RESULT_SELECT_PATH_ITEMARRAY = ACTION_ITEM_BEGIN + 0,
        OPEN_DLG_RESULT_NEW_PAGE_OPEN = ACTION_ITEM_BEGIN + 1,
        // password request on open
        OPEN_DLG_OPEN_REQUEST_PASSWORD = ACTION_ITEM_BEGIN + 0,
        // slide show page list
        SLIDESHOWOPT_ShowPageOption_ItemList = ACTION_ITEM_BEGIN + 0,
        SLIDESHOWOPT_ShowPageOption_ActiveItemIndex = ACTION_ITEM_BEGIN + 1,
        // pen during a slide show
        OFFICE_CHANGE_PEN_WIDTH = ACTION_ITEM_BEGIN + 0
    }

    /// <summary>
    /// Parameter set ids of the word processor's dialogs.
    /// </summary>
    public enum Parameterset
    {
        HWPPSID_IMPORTCELLDATA = 1
    }

    /// <summary>
    /// Item ids of the word processor's dialog sets. Items 1 to 3 of a cell-data set are row,
    /// column and text.
    /// </summary>
    public enum Parameteritem
    {
        HWPITID_IMPORTCELLDATA = 4,
        HWPITID_IMPORTCELLDATA_TAGNAME = 5,
        HWPITID_IMPORTCELLDATA_CELLARRAY = 6
    }

    /// <summary>
    /// Set ids of the input and output sets of a dialog preview.
    /// </summary>
    public enum PreviewIndex
    {
        In = 0,
        Out = 1
    }

    /// <summary>
    /// Item ids in the preview sets: size of the drawing area and the arguments going in, the
    /// bitmap handle coming out.
    /// </summary>
    public enum PreviewItemIndex
    {
        Width = 0,
        Height = 1,
        Args = 2,
        Image = 3
    }
}

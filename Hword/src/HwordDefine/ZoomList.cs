namespace HwordDefine
{
    /// <summary>
    /// The zoom kinds the view reports with its zoom state; ZOOM_LIST_ZERO is a plain factor.
    /// </summary>
    public enum ZoomList
    {
        ZOOM_LIST_ZERO = 0,
        ZOOM_LIST_FULL_PAGE = 1,
        ZOOM_LIST_PAGEWIDTH = 2,
        ZOOM_LIST_TEXTWIDTH = 3,
    }
}

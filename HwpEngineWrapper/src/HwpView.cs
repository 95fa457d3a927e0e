namespace HwpEngineWrapper
{
    /// <summary>
    /// Zoom types of a view (GetZoomType).
    /// </summary>
    public static class HwpView
    {
        public enum HwpViewZoom : uint
        {
            M_ZOOM_CUSTOM = 0,
            M_ZOOM_PAGE_WIDTH_SCROLLBAR = 1,
            M_ZOOM_PAGE_SCROLLBAR = 2,
            M_ZOOM_PAGE_WIDTH_CONSTRAINTS = 3,
            M_ZOOM_PAGE_CONSTRAINTS = 4
        }
    }
}

namespace HwordDefine.Default
{
    /// <summary>
    /// Zoom types of the engine's zoom parameter set (HWORD_ATTR_ZOOM_TYPE).
    /// </summary>
    public enum HwordZoomType
    {
        HWORD_ZOOM_NORMAL = 0,
        HWORD_ZOOM_FIT_PAGE = 1,
        HWORD_ZOOM_FIT_WIDTH = 2,
        HWORD_ZOOM_FIT_TEXT = 3,
        HWORD_ZOOM_MULTI_PAGE = 4,
    }
}

namespace Hwp._parameterset
{
    /// <summary>
    /// Items of the view setting set (HPARAMETER_VIEWSETTING): the zoom type (HwpView.HwpViewZoom) and
    /// the zoom in percent.
    /// </summary>
    public enum PIT_UI
    {
        PIT_UI_ZOOM_TYPE = 16387,
        PIT_UI_CONTENTSIZE = 16388,
    }
}

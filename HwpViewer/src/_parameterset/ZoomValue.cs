using HwpEngineWrapper;

namespace Hwp._parameterset
{
    /// <summary>
    /// The fit zoom types by what they fit: MFit the whole page, VFit the page width; the Custom
    /// variants are the ones kept within the view's constraints.
    /// </summary>
    public enum ZoomValue : uint
    {
        HwpView_Zoom_Page_VFit = HwpView.HwpViewZoom.M_ZOOM_PAGE_WIDTH_SCROLLBAR,
        HwpView_Zoom_Page_MFit = HwpView.HwpViewZoom.M_ZOOM_PAGE_SCROLLBAR,
        HwpView_Zoom_PageCustom_VFit = HwpView.HwpViewZoom.M_ZOOM_PAGE_WIDTH_CONSTRAINTS,
        HwpView_Zoom_PageCustom_MFit = HwpView.HwpViewZoom.M_ZOOM_PAGE_CONSTRAINTS,
    }
}

/*
 * Checks the status bar's fit-width button when the active view's zoom type is Page_VFit or
 * PageCustom_VFit, and unchecks it for any other zoom type.
 */
using Talretec.Controls.Widgets;
using Hwp.Updater;

namespace Hwp.Updater
{
    //--------------------------------------------------------------------------------
    class StatusBarFitWidthUpdater: HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            // While the "ViewMode" fields are hidden or there is no active view, the button's
            // previous check state is left as it is.
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ViewMode") == false)
                return;
            
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame.LayoutManager.ActiveView == null)
                return;

            uint zoomType = frame.LayoutManager.ActiveView.GetZoomType();

            bool bChecked = (zoomType == (uint)Hwp._parameterset.ZoomValue.HwpView_Zoom_Page_VFit ||
                zoomType == (uint)Hwp._parameterset.ZoomValue.HwpView_Zoom_PageCustom_VFit) ? true : false;

            if (widget is Button)
                (widget as Button).IsChecked = bChecked;
        }
    }
}

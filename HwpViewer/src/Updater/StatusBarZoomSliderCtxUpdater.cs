/*
 * Checks a Button widget when the status bar's "ZoomSlider" item is visible; other widget types
 * are left unchanged.
 */
using Talretec.Controls.Widgets;

namespace Hwp.Updater
{
    class StatusBarZoomSliderCtxUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button wgt = widget as Button;
            if (wgt != null)
                wgt.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager
                .GetVisible("ZoomSlider");
        }
    }
}

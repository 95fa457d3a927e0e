/*
 * Runs the base updater's normal refresh for this widget, but only while the "ViewMode" status bar
 * fields are shown. Otherwise the widget is left as it is.
 */
using Talretec.Controls.Widgets;
using Hwp.Updater;

namespace Hwp.Updater
{
    class StatusBarLayoutUpdater: HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ViewMode") == false)
                return;
            
            base.OnUpdate(widget, flag);
        }
    }
}

/*
 * Checks a Button widget when the current frame's status bar marks its "AddOnInfo" item visible;
 * other widget types are left alone.
 */
using Talretec.Controls.Widgets;

namespace Hwp.Updater
{
    class StatusBarAddOnCountMenuUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button wgt = widget as Button;
            if (wgt != null)
            {
                wgt.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager
                .GetVisible("AddOnInfo");
            }
        }
    }
}

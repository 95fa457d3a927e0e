/*
 * Refreshes the status bar's add-on count button by passing it to the frame proxy's action update
 * for the add-on loading group. Nothing happens while the "AddOnInfo" field is hidden or when no
 * widget is given.
 */
using Talretec.Controls.Widgets;
using Hwp.Updater;

namespace Hwp.Updater
{
    class StatusBarAddOnCountUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("AddOnInfo") == false)
                return;

            if (widget == null)
                return;

            // If the widget is not a Button, UpdateAction receives null here.
            Button button = widget as Button;
            HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameProxy.UpdateAction((int)MenuGroupId.AddOnLoadingIndexor, button);
        }
    }
}

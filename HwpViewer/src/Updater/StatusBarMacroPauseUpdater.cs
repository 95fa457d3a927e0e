/*
 * Refreshes the macro pause button in the status bar through the frame proxy's action update.
 * OnUpdate simply delegates to OnVisible, so both entry points follow the same path.
 */
using Talretec.Controls.Widgets;
using Hwp.Updater;

namespace Hwp.Updater
{
    class StatusBarMacroPauseUpdater: HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            OnVisible(widget);
        }

        //----------------------------------------------------------------------------
        protected override void OnVisible(Widget widget)
        {
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("MacroPause") == false)
                return;

            // Only widgets bound to an HwpCommand are updated, and this updater's own ActionId is
            // passed instead of the command's. Nothing runs while the "MacroPause" field is
            // hidden.
            if (widget != null && widget.CommandRef is HwpCommand)
            {
                Button button = widget as Button;
                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameProxy.UpdateAction(ActionId, button);
            }
        }
    }
}

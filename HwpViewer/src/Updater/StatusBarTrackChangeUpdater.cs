/*
 * Refreshes the track-change status bar button by passing it, with its bound HwpCommand's
 * ActionId, to the frame proxy's action update. No work is done while the "TrackChange" field is
 * hidden.
 */
using Talretec.Controls.Widgets;
using Hwp.Updater;

namespace Hwp.Updater
{
    //--------------------------------------------------------------------------------
    class StatusBarTrackChangeUpdater: HwpUpdater
	{
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("TrackChange") == false)
                return;

            // Widgets without an HwpCommand are ignored.
            if (widget != null && widget.CommandRef is HwpCommand)
            {
                HwpCommand command = widget.CommandRef as HwpCommand;
                Button button = widget as Button;

                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameProxy.UpdateAction(command.ActionId, button);
            }
        }
    }
}

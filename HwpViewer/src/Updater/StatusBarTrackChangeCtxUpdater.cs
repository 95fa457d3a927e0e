/*
 * Fills the track-changes entry of the status bar context menu. It sets a localized caption, a
 * check mark that mirrors whether the "TrackChange" field is shown, and a bracketed set or clear
 * label.
 */
using Talretec.Controls.Widgets;
using Hwp.Updater;

namespace Hwp.Updater
{
    class StatusBarTrackChangeCtxUpdater: HwpUpdater
	{
		//----------------------------------------------------------------------------
		protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is RightCaptionButton)
            {
                RightCaptionButton button = widget as RightCaptionButton;
                button.Caption = HwpApp.StringManager.GetFormatString("IDS_TrackChanges");
                button.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("TrackChange");

                // The right caption follows the frame proxy's track-change mode and does not
                // depend on whether the field is visible.
                if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameProxy.IsTrackChangeMode())
                {
                    button.RightCaption = "[" + HwpApp.StringManager.GetFormatString("IDS_TRACKCHANGE_SET") + "]";
                }
                else
                {
                    button.RightCaption = "[" + HwpApp.StringManager.GetFormatString("IDS_TRACKCHANGE_CLEAR") + "]";
                }
            }
        }
    }
}

/*
 * Sends IDM_WINPAR_DLG to the horizontal ruler of the current frame's active view. It does nothing
 * unless that view is an HwpAppView.
 */
using Talretec.Controls;

namespace Hwp.Actor
{
    class TabSettingForRulerDlgActor : HwpFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
			if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.ActiveView is HwpAppView)
			{
				(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.ActiveView as HwpAppView).GetHorzRuler().OnCommand((uint)Hwp.Dlg.HwpCommandId.IDM_WINPAR_DLG);
			}

			return true;
        }
    }
}

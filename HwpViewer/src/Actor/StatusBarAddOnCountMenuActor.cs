/*
 * Shows or hides the "AddOnInfo" status-bar entry according to the sender's check state, and acts
 * only when the sender is checkable.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;

namespace Hwp.Actor
{
	class StatusBarAddOnCountMenuActor : HwpStatusBarCtxActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			ITalretecCheckable checkable = args.Sender as ITalretecCheckable;

			if (null != checkable)
			{
				HwpViewerFrame viewerFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

				// The entry is hidden when IsChecked is true and made visible when it is false or
				// null.
				viewerFrame.StatusbarManager.SetVisible("AddOnInfo", !(checkable.IsChecked.HasValue && checkable.IsChecked.Value));
			}

			return true;
		}
	}
}

/*
 * Toggles the preview status-bar page-info panel between Collapse and Show, then flips the check
 * mark of the sender when it is checkable.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;

namespace Hwp.Actor
{
    class PreviewStatusBarPageInfoCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
			ITalretecView statusView = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_PreviewStatusBarPageInfo", true);

			if (statusView != null)
			{
				// Any visibility other than Collapse counts as visible and is collapsed; only
				// Collapse turns into Show.
				bool visible = statusView.Visibility != AttrType.Visibility.Collapse;

				statusView.Visibility = visible ? AttrType.Visibility.Collapse : AttrType.Visibility.Show;
			}

			ITalretecCheckable checkable = args.Sender as ITalretecCheckable;

			if (null != checkable)
			{
				// A null IsChecked stays null; true and false swap.
				checkable.IsChecked = ((null != checkable.IsChecked) ? (!checkable.IsChecked.Value) : (null as bool?));
			}

			return true;
        }
    }
}

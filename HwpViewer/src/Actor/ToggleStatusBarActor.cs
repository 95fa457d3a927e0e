/*
 * Toggles the current frame's status bar: Show becomes Collapse, and any other visibility value
 * becomes Show.
 */
using BriraTor;
using Talretec.Foundation.Interface;

namespace Hwp.Actor
{
	class ToggleStatusBarActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			AttrType.Visibility visibility = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusBarVisibility;

			HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusBarVisibility = (visibility == AttrType.Visibility.Show) ? AttrType.Visibility.Collapse : AttrType.Visibility.Show;

			return true;
		}
	}
}

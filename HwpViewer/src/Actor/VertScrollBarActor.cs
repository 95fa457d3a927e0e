/*
 * Inverts the current frame's vertical scroll bar visibility by reading the flag and writing back
 * its negation.
 */
using BriraTor;

namespace Hwp.Actor
{
	class VertScrollBarActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			bool bVisiblity = !HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.VertScrollBarVisibility;
			HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.VertScrollBarVisibility = bVisiblity;

			return true;
		}
	}
}

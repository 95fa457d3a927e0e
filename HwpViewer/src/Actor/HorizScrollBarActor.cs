/*
 * Inverts the current frame's horizontal scroll bar visibility by reading the flag and writing
 * back its negation.
 */
using BriraTor;

namespace Hwp.Actor
{
	class HorizScrollBarActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			bool bVisiblity = !HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.HorizScrollBarVisibility;
			HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.HorizScrollBarVisibility = bVisiblity;

			return true;
		}
	}
}

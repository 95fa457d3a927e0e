/*
 * Flips the current viewer frame's IsDocTabArea flag, so each run switches it to the other state.
 */
using BriraTor;

namespace Hwp.Actor
{
	class DocTabActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

			sFrame.IsDocTabArea = !sFrame.IsDocTabArea;

			return true;
		}
	}
}

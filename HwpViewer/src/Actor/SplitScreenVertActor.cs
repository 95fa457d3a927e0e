/*
 * Switches to a column split by merging rows before calling SplitColumn on the current frame's
 * layout.
 */
using BriraTor;

namespace Hwp.Actor
{
	class SplitScreenVertActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

			sFrame.LayoutManager.MergeRow();
			sFrame.LayoutManager.SplitColumn();

			return true;
		}
	}
}

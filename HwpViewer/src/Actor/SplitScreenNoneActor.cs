/*
 * Removes splitting from the current frame's layout by merging columns first and then rows.
 */
using BriraTor;
using Hwp.Dlg;

namespace Hwp.Actor
{
	class SplitScreenNoneActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

			sFrame.LayoutManager.MergeColumn();
			sFrame.LayoutManager.MergeRow();

			return true;
		}
	}
}

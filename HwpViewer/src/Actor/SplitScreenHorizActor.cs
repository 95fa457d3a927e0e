/*
 * Leaves a row split only: columns are merged, a memo split is merged away, and then SplitRow is
 * called.
 */
using BriraTor;
using Hwp.Dlg;

namespace Hwp.Actor
{
	class SplitScreenHorizActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

			frame.LayoutManager.MergeColumn();

			if (frame.LayoutManager.SplitState == HwpDef.SplitViewState.Memo)
			{
				frame.LayoutManager.MergeMemo();
			}

			frame.LayoutManager.SplitRow();

			return true;
		}
	}
}

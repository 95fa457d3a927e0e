/*
 * Moves the current frame's layout into the All split state, and does nothing when it is already
 * there.
 */
using BriraTor;
using Hwp.Dlg;

namespace Hwp.Actor
{
	class SplitScreenAllActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            var _split = sFrame.LayoutManager.SplitState;            

			// From any other state the layout is merged first (MergeMemo for a memo split,
			// otherwise MergeRow, then MergeColumn). Row and column splits are then applied to the
			// merged layout.
			if (_split != HwpDef.SplitViewState.All)
			{
				if (_split == HwpDef.SplitViewState.Memo)
				{
					sFrame.LayoutManager.MergeMemo();
				}
				else
				{
					sFrame.LayoutManager.MergeRow();
				}

				sFrame.LayoutManager.MergeColumn();
				sFrame.LayoutManager.SplitRow();
				sFrame.LayoutManager.SplitColumn();
			}

			return true;
		}
	}
}

/*
 * Toggles the memo split of the active document tab. If the tab is not in the Memo state the
 * split-memo set action runs, otherwise the cancel action runs. Without a document tab nothing
 * happens.
 */
using BriraTor;
using HwpEngineWrapper;
using Hwp.Dlg;

namespace Hwp.Actor
{
	class WindowSplitMemoActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpDocumentTab docTab = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.LayoutManager.DocTab;
			if (docTab != null)
			{
				if (docTab.ActiveTabItem.SplitState != HwpDef.SplitViewState.Memo)
				{
					TalretecActionManager.GetInstance().DoAction(HwpAction.HwpActionId.TALRETEC_kSplitMemoSetCmd);
				}
				else
				{
					TalretecActionManager.GetInstance().DoAction(HwpAction.HwpActionId.TALRETEC_kSplitMemoCancleCmd);
				}
			}
			return true;
		}
	}
}

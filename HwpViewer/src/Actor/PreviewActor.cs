/*
 * Fills print-option defaults and then opens the current frame in preview mode. OnGetDefault
 * builds a TALRETEC_kAutoMarginChange action, loads its defaults into the given set and replaces a
 * PrintType of 0 with 6. OnExecute passes a new TalretecParameterSet with the same set ID, filled
 * through Clone, to OnStartPreviewFrameMode.
 */
using BriraTor;
using Talretec.Controls;
using HwpEngineWrapper;

namespace Hwp.Actor
{
	class PreviewActor : HwpActionImplFrameActor
	{
		public override bool OnGetDefault(ref TalretecParameterSet set)
		{
			HwpAction sAction = new HwpAction(HwpActionManager.GetInstance());
			HwpActionContext sActionContext = new HwpActionContext(HwpAction.HwpActions.TALRETEC_kAutoMarginChange);
			HwpActionManager.GetInstance().CreateAction(sAction, sActionContext);

			if (null == sAction)
			{
				sActionContext.Dispose();

				return false;
			}

			sAction.GetDefault(sActionContext, set);

			if (set.GetUInt(HwpAction.HwpPrmSetPrintOption.PrintType) == 0)
			{
				set.SetUInt(HwpAction.HwpPrmSetPrintOption.PrintType, 6, 6);
			}
			
			sActionContext.Dispose();
			sAction.Dispose();

			return true;
		}

		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

			TalretecParameterSet sPrmParamSet = new TalretecParameterSet(set.GetSetID());
			set.Clone(sPrmParamSet);

			sFrame.OnStartPreviewFrameMode(sPrmParamSet, false, null);

			return true;
		}
	}

}

/*
 * When the native check reports Hword installed, it runs the new-Hword-file engine action with the
 * incoming set and returns that action's result. Otherwise it creates a new viewer frame and sets
 * the active document's compatible target program to value 2, returning true.
 */
using Talretec.Controls;
using Talretec.Util;
using HwpAppModule;

namespace Hwp.Actor
{
    class CompatibleDocWordActor : HwpActionImplFrameActor
    {
        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            if (HwpAppModule.HwpNativeUtilFuncCaller.IsInstalledHword())
            {
                // CreateAction binds the action to the context's action id before Execute. Both
                // wrappers are disposed once Execute has returned.
                HwpEngineWrapper.HwpAction action = new HwpEngineWrapper.HwpAction(HwpEngineWrapper.HwpActionManager.GetInstance());
                HwpEngineWrapper.HwpActionContext actioncontext = new HwpEngineWrapper.HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_FILE_NEW_HWORD);
                
                HwpEngineWrapper.HwpActionManager.GetInstance().CreateAction(action, actioncontext);
                bool result = action.Execute(actioncontext, set);
                action.Dispose();
                actioncontext.Dispose();
                return result;
            }

            HwpFrame curFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.CreateFrame();

            BriraTor.TalretecParameterSet hps = new BriraTor.TalretecParameterSet(588);
            hps.SetUInt(16384, 6, 2);

            curFrame.GetActiveDocument().SetCompatibleDocumentTargetProgram(hps);
            return true;
        }
    }
}

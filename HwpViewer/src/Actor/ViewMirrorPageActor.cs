/*
 * Runs the TALRETEC_kAutoMarginChange action with four print-option fields overridden, and returns
 * whether Execute succeeded.
 */
using HwpEngineWrapper;

namespace Hwp.Actor
{
    class ViewMirrorPageActor : HwpFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            bool bOK = false;
            var action = new HwpAction(HwpActionManager.GetInstance());
            var ctx = new HwpActionContext(HwpAction.HwpActions.TALRETEC_kAutoMarginChange);

            HwpActionManager.GetInstance().CreateAction(action, ctx);

            var set = new BriraTor.TalretecParameterSet(HwpAction.HwpPrmSetPrintOption.TalretecParameterSetId);
            if (null != set)
            {
                // Defaults are loaded first, so only MarginOption, TwoPageTypeOption, ViewOption
                // and PrintType differ from them.
                action.GetDefault(ctx, set);

                set.SetUInt(HwpAction.HwpPrmSetPrintOption.MarginOption, 6, 0x02);
                set.SetUInt(HwpAction.HwpPrmSetPrintOption.TwoPageTypeOption, 6, 0x01);
                set.SetUInt(HwpAction.HwpPrmSetPrintOption.ViewOption, 6, 0x01);
                set.SetUInt(HwpAction.HwpPrmSetPrintOption.PrintType, 6, 0x00);
            
                bOK = action.Execute(ctx, set);
            }

            // The parameter set, action and context are each disposed here after Execute, whatever
            // its result.
            set.Dispose();
            action.Dispose();
            ctx.Dispose();
           
            return bOK;
        }
    }
}

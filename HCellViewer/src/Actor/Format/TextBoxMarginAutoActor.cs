/*
 * Switches automatic text box margins on or off for the selected objects. It writes the MarginAuto
 * item from a checkable sender and executes the actor's action.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using BriraTor;
using Hcl.Define;

namespace Hcl.Actor.Format
{
    internal class TextBoxMarginAutoActor : HclFrameActor
    {
        protected override bool OnRun (RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            TalretecParameterSet paramSet = uiHelper.GetObjectsFormatSet();
            if (paramSet == null)
                return false;

            ITalretecCheckable sender = args.Sender as ITalretecCheckable;
            // Only a checked state writes 1. Unchecked and indeterminate states both write 0.
            int setValue = (sender.IsChecked == true) ? 1 : 0; 

            paramSet.SetUInt(Define.ParameterIDs.Format.MarginAuto, 4, setValue);

            return frame.ExecuteSetAction(ActionId, paramSet);
        }
    }
}

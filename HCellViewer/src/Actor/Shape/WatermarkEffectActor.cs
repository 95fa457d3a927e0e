/*
 * Applies or clears a watermark look from a check box through a single set action. Checked sends
 * brightness 0.7 and contrast -0.5 as percent fractions, while unchecked resets both to 0.
 */
using System;
using Hcl.Actor;
using Hcl.Actor.Help;
using Hcl.Controls;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using BriraTor;

namespace Hcl.Actor.Shape
{
    class WatermarkEffectActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // Only a Check sender is accepted; a command-only run or any other widget returns
            // false.
            Talretec.Controls.Widgets.Check check = args.Sender as Talretec.Controls.Widgets.Check;
            if (check == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);
            // Any state other than true takes the reset branch and sends both values as 0.
            if (check.IsChecked == true)
            {
                param_set.SetFloat(ParameterId.PctPicTransBrightness, ParameterType.PCT, Convert.ToSingle(0.7));
                param_set.SetFloat(ParameterId.PctPicTransContrast, ParameterType.PCT, Convert.ToSingle(-0.5));
            }
            else
            {
                param_set.SetFloat(ParameterId.PctPicTransBrightness, ParameterType.PCT, Convert.ToSingle(0.0));
                param_set.SetFloat(ParameterId.PctPicTransContrast, ParameterType.PCT, Convert.ToSingle(0.0));
            }

            // The set is disposed after the action runs, and the action's own success flag is
            // returned.
            bool isSuccess = frame.ExecuteSetAction(ActionId, param_set);
            param_set.Dispose();
            param_set = null;

            return isSuccess;
        }
    }
}

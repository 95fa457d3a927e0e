/*
 * Sends the edited sharpen or soften amount as a fraction: value is divided by 100 before the
 * float conversion, so -25 is sent as -0.25f with the percent type.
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
    class PictureSharpenSoftenActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetFloat(ParameterId.PctPicTransSharpenSoftenReduction, ParameterType.PCT,
                Convert.ToSingle(value / 100.00));

            return param_set;
        }
    }
}

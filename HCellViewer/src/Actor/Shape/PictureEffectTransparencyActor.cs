/*
 * Sends the edited effect transparency as a fraction: value is divided by 100 before the float
 * conversion, so an entry of 35 is sent as 0.35f with the percent type.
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
    class PictureEffectTransparencyActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetFloat(ParameterId.PictureEffectTransparency, ParameterType.PCT,
                Convert.ToSingle(value / 100.00));

            return param_set;
        }
    }
}

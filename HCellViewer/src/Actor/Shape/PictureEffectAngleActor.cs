/*
 * Sends the edited picture effect angle as a float with no scaling, so an entry of 45 is sent as
 * 45f with the float type.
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
    class PictureEffectAngleActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetFloat(ParameterId.PictureEffectAngle, ParameterType.FL,
                Convert.ToSingle(value));

            return param_set;
        }
    }
}

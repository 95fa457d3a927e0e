/*
 * Sends the edited patchwork blur amount as an integer with the UINT type. Convert.ToInt32 rounds
 * half to even, so 1.5 becomes 2 and 0.5 becomes 0.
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
    class PictureEffectPatchWorkBlurActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetUInt(ParameterId.PictureEffectPatchWorkBlur, ParameterType.UINT,
                Convert.ToInt32(value));

            return param_set;
        }
    }
}

/*
 * Sends the edited blur amount under the picture effect radius id, as an unsigned-int-typed
 * integer. Convert.ToInt32 rounds half to even, so 2.5 becomes 2.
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
    class PictureEffectBlurActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetUInt(ParameterId.PictureEffectRadius, ParameterType.UINT, Convert.ToInt32(value));

            return param_set;
        }
    }
}

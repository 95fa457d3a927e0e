/*
 * Sends the edited patchwork grid size as an integer with the UINT type. Convert.ToInt32 rounds
 * half to even, so 20.5 becomes 20 and 21.5 becomes 22.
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
    class PictureEffectPatchWorkGridSizeActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetUInt(ParameterId.PictureEffectPatchWorkGridSize, ParameterType.UINT,
                Convert.ToInt32(value));

            return param_set;
        }
    }
}

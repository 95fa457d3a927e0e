/*
 * Sends the edited sketch brush size as an integer with the UINT type. Convert.ToInt32 rounds half
 * to even, so 4.5 becomes 4 and 5.5 becomes 6.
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
    class PictureEffectSketchBrushSizeActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetUInt(ParameterId.PictureEffectSketchBrushSize, ParameterType.UINT, Convert.ToInt32(value));

            return param_set;
        }
    }
}

/*
 * Sends the edited print-out frequency as an integer with the UINT type. Convert.ToInt32 rounds
 * half to even, so 30.5 becomes 30 and 31.5 becomes 32.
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
    class PictureEffectPrintOutFrequencyActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetUInt(ParameterId.PictureEffectPrintOutFrequency, ParameterType.UINT, Convert.ToInt32(value));

            return param_set;
        }
    }
}

/*
 * Sends the edited soft edge size as a float with no scaling, so an entry of 10 is sent as 10f
 * with the float type.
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
    class ShapeSoftEdgeSizeActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetFloat(ParameterId.WidgetEdgeSftSize,
                ParameterType.FL, Convert.ToSingle(value));

            return param_set;
        }
    }
}

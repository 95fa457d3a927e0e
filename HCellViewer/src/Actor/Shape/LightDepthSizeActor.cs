/*
 * Sends the edited number as the 3D light depth, converted to float without scaling. It replaces
 * the base class's set building, so no bevel, extrusion or light angle values are included. It
 * still inherits the base OnRun and its spin and command checks.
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
    class LightDepthSizeActor : Shape3DNumberEditableCommonActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet ret_param_set = new TalretecParameterSet(this.SetId);
            ret_param_set.SetFloat(ParameterId.Effect3DLightDepth, ParameterType.FL, Convert.ToSingle(value));

            return ret_param_set;
        }
    }
}

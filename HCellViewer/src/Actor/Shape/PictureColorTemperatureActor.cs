/*
 * Sends the edited color temperature as an integer with no scaling. The cast truncates toward
 * zero, so 6500.9 is sent as 6500.
 */
using Hcl.Actor;
using Hcl.Actor.Help;
using Hcl.Controls;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using BriraTor;

namespace Hcl.Actor.Shape
{
    class PictureColorTemperatureActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet param_set = new TalretecParameterSet(this.SetId);

            param_set.SetInt(ParameterId.PicTransColorTemperature, ParameterType.INUM, (int)value);

            return param_set;
        }
    }
}

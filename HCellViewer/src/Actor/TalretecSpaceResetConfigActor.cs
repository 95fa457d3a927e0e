/*
 * Resets the Talretec space configs and returns whether the reset succeeded.
 */
using Talretec.Controls;
using Talretec.Office.Util;
using Hcl;

namespace Hcl.Actor
{
    class TalretecSpaceResetConfigActor : HclActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return TalretecSpaceConfigUtil.ResetConfigs(HclDlgApp.ControlEngine);
        }
    }
}

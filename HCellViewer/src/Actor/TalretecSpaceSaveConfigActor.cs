/*
 * Uploads the Talretec space configs and returns whether the upload succeeded.
 */
using Talretec.Controls;
using Talretec.Office.Util;
using Hcl;

namespace Hcl.Actor
{
    class TalretecSpaceSaveConfigActor : HclActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return TalretecSpaceConfigUtil.UploadConfigs(HclDlgApp.ControlEngine);
        }
    }
}

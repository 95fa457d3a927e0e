/*
 * Downloads the Talretec space configs and returns whether the download succeeded.
 */
using Talretec.Controls;
using Talretec.Office.Util;
using Hcl;

namespace Hcl.Actor
{
    class TalretecSpaceLoadConfigActor : HclActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return TalretecSpaceConfigUtil.DownloadConfigs(HclDlgApp.ControlEngine);
        }
    }
}

/*
 * Google Drive actors. The plain one reuses the open dialog actor. Save and open pass the Google
 * Drive service type and this actor's marker to the network file dialog helper and return its
 * result. The login actor calls the helper's log-in/out routine and then returns the base run
 * result.
 */
using Talretec.Controls;
using BrineVo;

namespace Hcl.Actor.File
{
    internal class GoogleDriveDlgActor : OpenGoogleDriveDlgActor
    {
    }

    internal class SaveGoogleDriveDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileSaveDlg(CloudServiceType.GoogleDrive, Marker);
        }
    }

    internal class OpenGoogleDriveDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileOpenDlg(CloudServiceType.GoogleDrive, Marker);
        }
    }

    internal class LogInGoogleDriveDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            NetworkFileDlgUtil.LogInOut(CloudServiceType.GoogleDrive);
            return base.OnRun(args);
        }
    }
}

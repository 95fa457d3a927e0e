/*
 * Dropbox actors. The plain one reuses the open dialog actor. Save and open pass the Dropbox
 * service type and this actor's marker to the network file dialog helper and return its result.
 * The login actor calls the helper's log-in/out routine and then returns the base run result.
 */
using Talretec.Controls;
using BrineVo;

namespace Hcl.Actor.File
{
    internal class DropboxDlgActor : OpenDropboxDlgActor
    {
    }

    internal class SaveDropboxDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileSaveDlg(CloudServiceType.Dropbox, Marker);
        }
    }

    internal class OpenDropboxDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileOpenDlg(CloudServiceType.Dropbox, Marker);
        }
    }

    internal class LogInDropboxDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            NetworkFileDlgUtil.LogInOut(CloudServiceType.Dropbox);
            return base.OnRun(args);
        }
    }
}

/*
 * Yandex Disk actors. The plain one reuses the open dialog actor. Save and open pass the Yandex
 * Disk service type and this actor's marker to the network file dialog helper and return its
 * result. The login actor calls the helper's log-in/out routine and then returns the base run
 * result.
 */
using Talretec.Controls;
using BrineVo;

namespace Hcl.Actor.File
{
    internal class YandexDiskDlgActor : OpenYandexDiskDlgActor
    {
    }

    internal class SaveYandexDiskDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileSaveDlg(CloudServiceType.YandexDisk, Marker);
        }
    }

    internal class OpenYandexDiskDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileOpenDlg(CloudServiceType.YandexDisk, Marker);
        }
    }

    internal class LogInYandexDiskDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            NetworkFileDlgUtil.LogInOut(CloudServiceType.YandexDisk);
            return base.OnRun(args);
        }
    }
}

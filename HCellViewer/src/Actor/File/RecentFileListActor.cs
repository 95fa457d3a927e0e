/*
 * Opens the file picked in a recent-file list by choosing one of three paths: Netffice, a cloud
 * service recognised by its server URL, or local disk. Each remote path sets up a proxy, makes
 * sure there is a session, checks that the file exists, and only then closes the launcher and
 * passes the path to HclFileManager. When a remote file is missing, a warning is shown and nothing
 * is opened. The method returns false when the sender is not a RecentFileList or a proxy, session
 * or host check stops it; otherwise it returns true.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using BrineVo;
using Hcl.Define;
using Talretec.Util;

namespace Hcl.Actor.File
{
    /// <summary> 
    /// 최근 문서 중 하나의 문서를 여는 UI 액터
    /// 
    /// [열기]
    /// </summary>
    internal class RecentFileListActor : HclFrameActor
    {
        /// <summary>
        /// Opens the chosen recent file from Netffice, a supported cloud service or local disk,
        /// checking that it exists first.
        /// </summary>
        protected override bool OnRun (RunEventArgs args)
        {
            // The cast uses as, so a sender of any other type skips every branch and reaches the
            // final return false.
            RecentFileList list = args.Sender as RecentFileList;
            if (list != null)
            {
                // IsNetffice is tested before the web-path test, so a Netffice entry takes this
                // branch even if its path would also pass IsWebPath.
                if (list.SelectedData.IsNetffice)
                {
                    bool fileExist = false;
                    // Both remote branches check and open list.CurrentWebFilePath, not
                    // SelectedData.PathName.
                    NetfficeUtilProxy netfficeUtilProxy = new NetfficeUtilProxy();
                    if (!netfficeUtilProxy.IsUsable())
                        return false;
                    if (!netfficeUtilProxy.InitProtocolModule())
                        return false;
                    // With an existing session the file is checked directly; otherwise the user
                    // must log in first, and a failed login aborts.
                    if (netfficeUtilProxy.FindSessionByNetfficeDriveUrl())
                    {
                        // The session is looked up by the Netffice drive URL, and the same proxy
                        // is passed into the existence check.
                        fileExist = Talretec.Office.Util.PathUtil.NetfficeFileExist(list.CurrentWebFilePath, netfficeUtilProxy);
                    }
                    else
                    {
                        // The existence check runs only after Login reports success; it reuses the
                        // proxy that was initialised before the login.
                        if (NetfficeUtil.Login(HclApp.ControlEngine, true))
                        {
                            fileExist = Talretec.Office.Util.PathUtil.NetfficeFileExist(list.CurrentWebFilePath, netfficeUtilProxy);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    if (fileExist)
                    {
                        // The launcher is closed before opening so the document is not hidden
                        // behind it.
                        if ((HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null) && HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsShow())
                            HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
                        // Netffice files go through the OpenDocument overload that takes open
                        // options, with IS_WEB_FILE set. The cloud branch below uses the overload
                        // that takes a bool instead.
                        HclFileManager.Instance.OpenDocument(null, list.CurrentWebFilePath, 0x00000001, (uint)Hcl.Define.HclDef.FileOpenOption.IS_WEB_FILE, null);
                    }
                    else
                    {
                        // A missing file produces a warning, yet the method still returns true.
                        string message = string.Format(HclApp.ControlEngine.StringManager.GetFormatString("IDS_FileNotExist", ContainerType.None), list.CurrentWebFilePath);
                        HclApp.ControlEngine.Framework.WarningMessage(message);
                    }
                    netfficeUtilProxy = null;
                }
                else if (Talretec.Util.PathUtil.IsWebPath(list.SelectedData.PathName))
                {
                    // Both variables are declared without values. Every matching host test assigns
                    // serviceType and the final else returns, so serviceType is always set before
                    // use.
                    TalretecCloudServiceUtilProxy cloudUtil;
                    CloudServiceType serviceType;

                    // The service is picked from the server URL contained in the path; unknown
                    // hosts abort.
                    if (list.SelectedData.PathName.Contains(HclApp.ControlEngine.PathManager.DropboxServerUrl))
                    {
                        // The host tests run in order and the first Contains match decides the
                        // service.
                        serviceType = CloudServiceType.Dropbox;
                    }
                    else if (list.SelectedData.PathName.Contains(HclApp.ControlEngine.PathManager.GoogleDriveServerUrl))
                    {
                        serviceType = CloudServiceType.GoogleDrive;
                    }
                    else if (list.SelectedData.PathName.Contains(HclApp.ControlEngine.PathManager.YandexDiskServerUrl))
                    {
                        serviceType = CloudServiceType.YandexDisk;
                    }
                    else
                    {
                        return false;
                    }
                    // The proxy is created only once the service type is known, because its
                    // constructor needs that type.
                    cloudUtil = new TalretecCloudServiceUtilProxy(serviceType);
                    if (!cloudUtil.InitProtocolModule())
                        return false;

                    // Sign-in is tried only when CheckInternetConnected succeeds. The session is
                    // looked up again afterwards, because sign-in may not produce one.
                    if (cloudUtil.FindSession() == false)
                    {
                        if (CloudServiceUtil.CheckInternetConnected(HclApp.ControlEngine, cloudUtil))
                        {
                            CloudServiceUtil.SignInCloudService(HclApp.ControlEngine, serviceType);
                        }
                    }

                    bool fileExist = false;
                    // The proxy is disposed on both branches right after the existence check.
                    if (cloudUtil.FindSession() == true)
                    {
                        // The existence check runs against the cloud service itself, through the
                        // proxy's session.
                        fileExist = cloudUtil.IsExistItem(list.CurrentWebFilePath);

                        cloudUtil.Dispose();
                    }
                    else
                    {
                        cloudUtil.Dispose();
                        return false;
                    }

                    if (fileExist)
                    {
                        if ((HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null) && HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsShow())
                            HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
                        // False goes in the slot that the local branch fills with the read-only
                        // flag, so cloud files are opened without it.
                        HclFileManager.Instance.OpenDocument(null, list.CurrentWebFilePath, false);
                    }
                    else
                    {
                        string message = string.Format(HclApp.ControlEngine.StringManager.GetFormatString("IDS_FileNotExist", ContainerType.None), list.CurrentWebFilePath);
                        HclApp.ControlEngine.Framework.WarningMessage(message);
                    }
                }
                else
                {
                    // Local entries are not checked for existence here; the path goes straight to
                    // OpenDocument once the launcher is closed.
                    if ((HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null) && HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.IsShow())
                        HclApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
                    // Local files keep their read-only flag when reopened.
                    HclFileManager.Instance.OpenDocument(null, list.CurrentFileInfo.PathName, list.CurrentFileInfo.IsReadOnly);
                }
                // Reached after any branch that did not return early, including the ones that only
                // showed the missing-file warning.
                return true;
            }
            // Returns false only when the sender was not a RecentFileList.
            return false;
        }
    }
}

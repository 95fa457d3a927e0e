/*
 * Runs save-as, open and sign-out against a cloud storage service through a
 * TalretecCloudServiceUtilProxy created for the given service type. Each of the three methods
 * follows the same order: initialize the protocol module, look for a session, try to sign in when
 * there is none and the internet check passes, then look for the session again before showing any
 * dialog or question. The proxy and any dialog are disposed at the end of every path that gets
 * past initialization.
 */
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using BrineVo;
using HclAppModule;
using Hcl.Define;
using Hcl.Dialog;



namespace Hcl.Actor.File
{
    class NetworkFileDlgUtil
    {
        /// <summary>
        /// Returns true only when the user confirms a non-empty remote path and the frame's remote
        /// save succeeds. A null marker, failed initialization, missing session or cancelled dialog
        /// gives false.
        /// </summary>
        public static bool ShowNetworkFileSaveDlg(CloudServiceType serviceType, HclMarker marker)
        {
            if (marker == null)
                return false;

            bool result = false;

            TalretecCloudServiceUtilProxy cloudUtil = new TalretecCloudServiceUtilProxy(serviceType);
            if (!cloudUtil.InitProtocolModule())
                return false;

            // Sign-in is tried only when the internet check succeeds. The second FindSession call
            // below decides whether that attempt produced a usable session.
            if (cloudUtil.FindSession() == false)
                if (CloudServiceUtil.CheckInternetConnected(HclApp.ControlEngine, cloudUtil))
                    CloudServiceUtil.SignInCloudService(HclApp.ControlEngine, serviceType);

            if (cloudUtil.FindSession() == true)
            {
                HclNetworkFileDlg fileDlg = new HclNetworkFileDlg(HclDlgApp.ControlEngine, NetworkFileDlg.NetworkFileDlgType.NetworkFileDlgType_SaveAs, serviceType, marker);

                string docTitle = HclApp.Instance.Current.GetDocumentTitle();
                string fileName = string.Empty;
                // Path.GetFileName keeps only the last segment of a title that contains a path, so
                // the dialog's default name carries no directories.
                if (docTitle != null && docTitle != "")
                    fileName = Path.GetFileName(docTitle);
                else
                    fileName = HclApp.Instance.Current.GetDocumentTitle();

                string filter = HclUtilProxy.GetSaveFilter();
                fileDlg.AddFilter(filter);
                fileDlg.SetDefaultFileName(fileName);
                bool? dialogResult = fileDlg.ShowDialog();

                if (dialogResult == true)
                {
                    string pathName = fileDlg.GetPathName();

                    if (!string.IsNullOrEmpty(pathName))
                    {
                        // The dialog's filter index is raised by one before it is mapped to a save
                        // file type, so the first filter (index 0) is looked up as 1.
                        HclDef.HclFileType fileType = (HclDef.HclFileType)HclUtilProxy.GetSaveFileType(fileDlg.GetFileTypeIndex() + 1);
                        result = HclApp.Instance.Current.SaveDocument((uint)Define.HclDef.SaveOption.SAVE_AS_TYPE_REMOTE, pathName, fileType);
                    }
                }
                fileDlg.Dispose();
            }
            cloudUtil.Dispose();
            return result;
        }

        /// <summary>
        /// Returns the result of opening the chosen remote path in the current frame. It returns
        /// false on failed initialization, no session, cancellation or an empty path.
        /// </summary>
        public static bool ShowNetworkFileOpenDlg(CloudServiceType serviceType, HclMarker marker)
        {
            bool result = false;


            TalretecCloudServiceUtilProxy cloudUtil = new TalretecCloudServiceUtilProxy(serviceType);
            if (!cloudUtil.InitProtocolModule())
                return false;

            if (cloudUtil.FindSession() == false)
                if (CloudServiceUtil.CheckInternetConnected(HclApp.ControlEngine, cloudUtil))
                    CloudServiceUtil.SignInCloudService(HclApp.ControlEngine, serviceType);

            if (cloudUtil.FindSession() == true)
            {
                HclNetworkFileDlg fileDlg = new HclNetworkFileDlg(HclDlgApp.ControlEngine, NetworkFileDlg.NetworkFileDlgType.NetworkFileDlgType_Open, serviceType, marker);

                // The all-files filter is added before the open filter list, so it is listed first
                // in the dialog.
                string fileType = HclApp.ControlEngine.StringManager.GetString("IDS_FILE_FILTER_ALL", false);
                fileDlg.AddFilter(fileType);
                string filter = HclUtilProxy.GetOpenFilter();
                fileDlg.AddFilter(filter);
                fileDlg.SetDefaultExt(".cell");
                bool? dialogResult = fileDlg.ShowDialog();
                if (dialogResult == true)
                {
                    string pathName = fileDlg.GetPathName();
                    if (!string.IsNullOrEmpty(pathName))
                    {
                        result = HclFileManager.Instance.OpenDocument(HclApp.Instance.Current, pathName, 0x00000001, (uint)Hcl.Define.HclDef.FileOpenOption.IS_WEB_FILE, null);
                    }
                }
                fileDlg.Dispose();
            }

            cloudUtil.Dispose();
            return result;
        }

        /// <summary>
        /// Any session found after the sign-in attempt, including one just created by it, leads to
        /// a yes/no question that shows the account id. Only Yes clears the recent path and logs
        /// out.
        /// </summary>
        public static void LogInOut(CloudServiceType serviceType)
        {
            TalretecCloudServiceUtilProxy cloudUtil = new TalretecCloudServiceUtilProxy(serviceType);
            if (!cloudUtil.InitProtocolModule())
                return;

            if (cloudUtil.FindSession() == false)
                if (CloudServiceUtil.CheckInternetConnected(HclApp.ControlEngine, cloudUtil))
                    CloudServiceUtil.SignInCloudService(HclApp.ControlEngine, serviceType);

            if (cloudUtil.FindSession() == true)
            {
                string message = string.Format(HclApp.ControlEngine.StringManager.GetFormatString("IDS_SignOutQuestion", ContainerType.None), cloudUtil.GetAccountId());
                MessageBox.Result result = MessageBox.Show(HclApp.ControlEngine, message, HclApp.ControlEngine.StringManager.AppName, MessageBox.ButtonStyle.YesNo, MessageBox.IconStyle.Question);
                if (result == MessageBox.Result.Yes)
                {
                    // The recent directory entry is keyed by the service type's name, and it is
                    // cleared before the logout call.
                    HclApp.ControlEngine.RecentManager.ClearTFCLastDirPath(serviceType.ToString());
                    cloudUtil.Logout();
                }
            }
            cloudUtil.Dispose();

        }
    }
}

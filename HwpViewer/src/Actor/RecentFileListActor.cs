/*
 * Opens the entry chosen in the recent-file widget that raised the run, once the DRM manager
 * allows this action id. A netffice entry needs a usable protocol module and a session, logging in
 * on demand, and opens only if the file still exists on the server. Otherwise a not-exist warning
 * is shown. Other entries open by their local path name, and both kinds use engine property 1 as
 * the top id.
 */
using System.Windows;
using System.Windows.Threading;
using Talretec.Controls;
using HwpAppModule;
using Talretec.Util;

namespace Hwp.Actor
{
    class RecentFileListActor : HwpFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (false == HwpEngineWrapper.HwpDRMManagerCli.Instance.CheckActionExecute(ActionId))
            {
                return false;
            }                        

            // Any sender other than the recent-file widget, including null, makes the run return
            // false.
            Talretec.Controls.Widgets.RecentFileList list = (args.Sender as Talretec.Controls.Widgets.RecentFileList);
            if (list != null)
            {
                if (list.SelectedData.IsNetffice)
                {
                    bool haveNetfficeFile = false;
                    var netfficeUtil = new BrineVo.NetfficeUtilProxy();
                    if (!netfficeUtil.IsUsable())
                    {
                        return false;
                    }
                    if (!netfficeUtil.InitProtocolModule())
                    {
                        return false;
                    }
                    if (netfficeUtil.FindSessionByNetfficeDriveUrl())
                    {
                        haveNetfficeFile = Talretec.Office.Util.PathUtil.NetfficeFileExist(list.CurrentWebFilePath, netfficeUtil);
                    }
                    else
                    {
                        // With no session, a login is attempted. On success the frame is refreshed
                        // synchronously with flag 4096, and on failure the run returns false.
                        if (Talretec.Office.Util.NetfficeUtil.Login(HwpApp.ControlEngine, true))
                        {
                            haveNetfficeFile = Talretec.Office.Util.PathUtil.NetfficeFileExist(list.CurrentWebFilePath, netfficeUtil);
                            HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.Update(4096, Talretec.Controls.Views.FrameWindow.UpdatePriority.Sync);
                        }
                        else //netffice에 로그인 하지 않았거나 로그인에 실패한 경우
                        {
                            return false;
                        }
                    }

                    if (haveNetfficeFile)
                    {
                        uint topid = 0;

                        HwpEngineWrapper.HwpEngineSiteCli.GetInstance().GetProperty(1, ref topid);
                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenDocument(list.CurrentWebFilePath, topid, 0);
                    }
                    else
                    {
                        // The warning names the web path that was not found, and the run still
                        // returns true.
                        string err_msg = string.Format(HwpApp.ControlEngine.StringManager.GetFormatString("IDS_FileNotExist"), list.CurrentWebFilePath);
                        HwpApp.ControlEngine.Framework.WarningMessage(err_msg);
                    }
                }
                else
                {
                    uint topid = 0;
                    HwpEngineWrapper.HwpEngineSiteCli.GetInstance().GetProperty(1, ref topid);
                    // A missing file info returns false without opening anything.
                    if (list.CurrentFileInfo == null)
                        return false;
                    HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenDocument(list.CurrentFileInfo.PathName, topid, 0);
                }
                // Invoking an empty delegate at ContextIdle priority blocks until the dispatcher
                // has processed pending higher-priority work, such as layout and rendering queued
                // by the open.
                Application.Current.Dispatcher.Invoke(delegate {  }, DispatcherPriority.ContextIdle);
                return true;
            }

            return false;
        }
    }
}

/*
 * Prunes the recent-file list in place: it copies the manager's entries, clears the list, then
 * re-adds each entry judged still present. Netffice web paths are checked against the server
 * through a session, and other paths by a local existence check limited to 100 ms. An entry whose
 * check times out is kept and triggers a single network-error message. For a local entry found
 * missing, the matching shortcut in the app-data recent folder is removed.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using BrineVo;
using Talretec.Util;
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Hwp.Actor
{
    class DeleteNonFileActor : HwpFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // The copy must be taken before the clear. Every kept entry is re-added from it one at
            // a time, in reversed order.
            List<Talretec.Controls.Manager.RecentFileData> tmpFileDatas = args.Engine.RecentManager.GetRecentFileListInfos();
            tmpFileDatas.Reverse();
            args.Engine.RecentManager.ClearRecentFileList();
            bool isSharedRecentFileList = args.Engine.FrameSite.UseOtherAppRecentFileList;
            bool show_msg = false;

            foreach (RecentFileData data in tmpFileDatas)
            {
                // When the list is not shared, another app's entries are kept without any
                // existence check. When it is shared, they are checked like the rest.
                if (!isSharedRecentFileList && data.AppName != args.Engine.PathManager.AppName)
                {
                    args.Engine.RecentManager.AddRecentFileList(data);
                }
                else if (Talretec.Util.PathUtil.IsWebPath(data.PathName) && data.PathName.Contains("netffice"))
                {
                    // Web paths containing "netffice" are kept only if the proxy is usable, its
                    // module initialises, IsSessionValid returns 1 and the server reports the
                    // file; otherwise they are dropped and no shortcut is touched.
                    bool netfficeFileExist = false;
                    var netfficeUtil = new NetfficeUtilProxy();

                    if (netfficeUtil.IsUsable() && netfficeUtil.InitProtocolModule() && netfficeUtil.IsSessionValid() == 1)
                    {
                        int removePathLength = netfficeUtil.GetNetfficeDriveRootItem().GetUrlPath().Length;
                        // Example: with a 20-character root prefix and remainder "/S1/abc/d", the
                        // split gives "", "S1", ...; the space id is "S1", and removing 20+2+1
                        // characters leaves "/abc/d" as the file id.
                        var spaceFileUrl = data.PathName.Remove(0, removePathLength).Split('/');

                        string spaceId = spaceFileUrl[1];
                        string befficeId = data.PathName.Remove(0, removePathLength + spaceId.Length + 1);

                        netfficeFileExist = netfficeUtil.FileExists(spaceId, befficeId) == 1 ? true : false;
                    }

                    if (netfficeFileExist)
                    {
                        args.Engine.RecentManager.AddRecentFileList(data);
                    }
                }
                else
                {
                    // A null result means the check timed out. Such entries are kept and raise the
                    // message flag.
                    bool? fileExist = FileExists(data.PathName);

                    if (!fileExist.HasValue || fileExist.Value)
                    {
                        if (!fileExist.HasValue)
                        {
                            show_msg = true;
                        }

                        args.Engine.RecentManager.AddRecentFileList(data);
                    }
                    else
                    {
                        // The shortcut name is the file name plus ".lnk", appended directly to the
                        // recent-folder path.
                        string RecentPath = args.Engine.PathManager.AppDataRecentDir + Path.GetFileName(data.PathName) + ".lnk";
                        if (File.Exists(RecentPath))
                        {
                            File.Delete(RecentPath);
                        }
                    }
                }
            }

            // Shown at most once, after the loop, however many checks timed out.
            if(show_msg)
                MessageBox.Show(args.Engine, args.Engine.StringManager.GetString("IDS_NetworkFileError"), "");

            tmpFileDatas.Clear();
            tmpFileDatas = null;
            return true;
        }

        /// <summary>
        /// Runs File.Exists on a started task and waits at most 100 ms. It returns the result if
        /// the task finished, or null on timeout, leaving the task running.
        /// </summary>
        private bool? FileExists(string path)
        {
            var fileExistTask = new Task<bool>(() =>
            {
                return File.Exists(path);
            });
            
            //맵드라이브는 로그아웃시 hang걸리는 경우가 있어서 그냥 목록을 보여준다.
            fileExistTask.Start();
            if(fileExistTask.Wait(100))
            {
                return fileExistTask.Result;
            }

            return null;
        }
    }
}

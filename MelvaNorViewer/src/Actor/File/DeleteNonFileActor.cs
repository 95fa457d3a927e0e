/*
 * Rebuilds the recent-file list so that only entries still reachable remain. It reads the list,
 * clears it, and then re-adds each entry that passes a check. When other apps' lists are not
 * shared, entries from another app are re-added without any check. Web paths containing "netffice"
 * are checked through the proxy's file lookup. Other paths are checked on disk, and for a missing
 * one the matching .lnk shortcut is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Talretec.Controls;

namespace Hsl.Actor.File
{
    /// <summary>
    /// 존재하지 않은 파일 목록`삭제
    /// </summary>
    class DeleteNonFileActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            List<Talretec.Controls.Manager.RecentFileData> fileLists = args.Engine.RecentManager.GetRecentFileListInfos(null, null);


            // Re-adding follows this reversed order, and the cleared list is rebuilt from it.
            fileLists.Reverse();

            // The list is cleared before the loop, so any entry the loop does not re-add is
            // dropped.
            args.Engine.RecentManager.ClearRecentFileList();
            bool useOtherApp = args.Engine.FrameSite.UseOtherAppRecentFileList;

            foreach (Talretec.Controls.Manager.RecentFileData recentItem in fileLists)
            {

                //다른 앱 파일목록 허용하지 않음. 같은 앱 문서만 허용
                if (!useOtherApp)
                {
                    if (recentItem.AppName != args.Engine.PathManager.AppName)
                    {
                        args.Engine.RecentManager.AddRecentFileList(recentItem);
                        continue;
                    }
                }

                if (Talretec.Util.PathUtil.IsWebPath(recentItem.PathName) && recentItem.PathName.Contains("netffice"))
                {
                    BrineVo.NetfficeUtilProxy netUtil = new BrineVo.NetfficeUtilProxy();
                    // If the proxy is unusable, fails to initialise, or the session check does not
                    // return 1, the web entry is dropped unchecked.
                    if (netUtil.IsUsable() && netUtil.InitProtocolModule() && netUtil.IsSessionValid() == 1)
                    {
                        // For PathName = root + "/space/dir/a.txt", removing the root length
                        // leaves "/space/dir/a.txt", and Split('/')[1] is "space". Removing root
                        // length + 5 + 1 leaves "/dir/a.txt".
                        int webdriveIndex = netUtil.GetNetfficeDriveRootItem().GetUrlPath().Length;
                        string spaceKey = recentItem.PathName.Remove(0, webdriveIndex).Split('/')[1];
                        string filePath = recentItem.PathName.Remove(0, webdriveIndex + spaceKey.Length + 1);

                        if (netUtil.FileExists(spaceKey, filePath) == 1)
                        {
                            args.Engine.RecentManager.AddRecentFileList(recentItem);
                        }
                    }
                }
                else if (System.IO.File.Exists(recentItem.PathName))
                    args.Engine.RecentManager.AddRecentFileList(recentItem);
                else
                {
                    System.Text.StringBuilder strPath = new System.Text.StringBuilder();
                    // For C:\docs\a.txt the shortcut is AppDataRecentDir + "a.txt.lnk". The format
                    // inserts no separator, so the directory string must already end with one.
                    strPath.AppendFormat("{0}{1}.lnk", args.Engine.PathManager.AppDataRecentDir, System.IO.Path.GetFileName(recentItem.PathName));
                    string shortcutFilePath = strPath.ToString();
                    if (System.IO.File.Exists(shortcutFilePath)) System.IO.File.Delete(shortcutFilePath);
                }
            }
            fileLists.Clear();
            fileLists = null;
            return true;
        }
    }
}

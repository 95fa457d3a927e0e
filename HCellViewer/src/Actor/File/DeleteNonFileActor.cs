/*
 * Rebuilds the recent file list so that it keeps entries whose files are still found. The list is
 * read, reversed and cleared, and then each entry is either added back or dropped. When the shared
 * list is off, other apps' entries are kept. Web paths containing "netffice" are checked through
 * the cloud proxy. Local paths are kept if the file exists; otherwise a matching .lnk shortcut in
 * the app data recent folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Util;
using BrineVo;

namespace Hcl.Actor.File
{
    internal class DeleteNonFileActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            List<RecentFileData> lstRecentFileData = args.Engine.RecentManager.GetRecentFileListInfos();
            // Entries are re-added in the reverse of the order GetRecentFileListInfos returned
            // them.
            lstRecentFileData.Reverse();

            // The list is cleared before the loop, so an entry survives only if the loop adds it
            // back.
            args.Engine.RecentManager.ClearRecentFileList();

            bool useOtherAppRecentFileList = args.Engine.FrameSite.UseOtherAppRecentFileList;

            foreach (RecentFileData rfd in lstRecentFileData)
            {
                // When the shared list is off, another app's entry is kept without any check.
                if ((!useOtherAppRecentFileList) && (rfd.AppName != args.Engine.PathManager.AppName))
                {
                    args.Engine.RecentManager.AddRecentFileList(rfd);
                    continue;
                }

                if (Talretec.Util.PathUtil.IsWebPath(rfd.PathName) && rfd.PathName.Contains("netffice"))
                {
                    NetfficeUtilProxy proxy = new NetfficeUtilProxy();

                    if (!proxy.IsUsable())
                    {
                        // An unusable cloud proxy leaves the entry unchecked, so it is kept.
                        args.Engine.RecentManager.AddRecentFileList(rfd);
                        continue;
                    }

                    if (proxy.InitProtocolModule())
                    {
                        int isUser = proxy.IsSessionValid();
                        if (isUser == 1)
                        {
                            // Example: for root + "/D/a/b.cell", the part after the root is
                            // "/D/a/b.cell", its second '/'-separated piece "D" is the drive, and
                            // removing the root length plus 2 leaves "/a/b.cell".
                            int driveRootLength = proxy.GetNetfficeDriveRootItem().GetUrlPath().Length;

                            string remoteIP = rfd.PathName.Remove(0, driveRootLength);
                            string driveLetter = remoteIP.Split('/')[1];
                            string otherPath = rfd.PathName.Remove(0, driveRootLength + driveLetter.Length + 1);

                            // Only a result of exactly 1 keeps the entry; a failed init, an
                            // invalid session or any other result drops it.
                            int checkFileExist = proxy.FileExists(driveLetter, otherPath);
                            if (checkFileExist == 1)
                            {
                                args.Engine.RecentManager.AddRecentFileList(rfd);
                            }
                        }
                    }
                    // Cloud entries never reach the local file check below.
                    continue;
                }

                if (System.IO.File.Exists(rfd.PathName))
                {
                    args.Engine.RecentManager.AddRecentFileList(rfd);
                }
                else
                {
                    // The shortcut name is the file name plus .lnk, so report.cell maps to
                    // report.cell.lnk; AppDataRecentDir is joined by plain concatenation and must
                    // end with a separator.
                    string linkFilePath = args.Engine.PathManager.AppDataRecentDir + Path.GetFileName(rfd.PathName) + ".lnk";
                    if (System.IO.File.Exists(linkFilePath))
                    {
                        System.IO.File.Delete(linkFilePath);
                    }
                }
            }
            lstRecentFileData.Clear();
            lstRecentFileData = null;

            return true;
        }
    }
}

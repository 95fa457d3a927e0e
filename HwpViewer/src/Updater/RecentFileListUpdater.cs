/*
 * Enables a widget only when the recent-file list has at least one usable entry, and reloads a
 * RecentFileList widget on update outside OLE in-place mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talretec.Foundation.Interface;
using Talretec.Controls.Manager;
using System.IO;
using HwpAppModule;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hwp.Updater
{
    class DeleteNonFileUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            // With UseOtherAppRecentFileList set, the list is requested with null in place of this
            // app's name.
            List<RecentFileData> recentFileList = widget.Engine.FrameSite.UseOtherAppRecentFileList ? widget.Engine.RecentManager.GetRecentFileListInfos(null, null) :
                widget.Engine.RecentManager.GetRecentFileListInfos(widget.Engine.PathManager.AppName, null);

            // Starts as true, so a null or empty list disables the widget.
            bool isNonFile = true;

            if (recentFileList != null && 0 < recentFileList.Count)
            {
                // Unless temp-file entries are allowed, an entry counts only if its path is
                // non-empty and does not contain the temp folder path. A list holding only
                // temp-folder files keeps the widget disabled.
                if (widget.Engine.FrameSite.UseTempFileRecentFileList == false)
                {
                    for (int i = 0; i < recentFileList.Count; i++)
                    {
                        if (string.IsNullOrEmpty(recentFileList[i].PathName) == false &&
                        recentFileList[i].PathName.Contains(Path.GetTempPath().ToString()) == false)
                        {
                            isNonFile = false;
                            break;
                        }
                    }
                }
                else
                {
                    isNonFile = false;
                }
            }

            widget.IsEnabled = !isNonFile;
        }
    }

    class RecentFileListUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // In OLE in-place mode, Load is skipped and the list keeps what it held.
            if (HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer == false)
            {
                (widget as RecentFileList).Load();
            }
        }
    }
}

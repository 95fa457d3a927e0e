/*
 * Enables a menu item only when the recent-file list has at least one entry outside the system
 * temp folder, or when the frame site counts temp files as recent files.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;

using FileSys = System.IO;

using HD = Hsl.Define.HslDef;
using HslApp = Hsl.HslApp;

namespace Hsl.Updater.File
{
	/// <summary>내문서표시의 "최근 사용한 프레젠테이션 자동 표시"에서 "최근 사용한 프레젠테이션 파일 지우기"를 사용할 수 있는지의 여부</summary>
	internal class DeleteNonFileUpdater : HslUpdater
    {
        /// <summary>
        /// 임시 폴더가 아닌 곳의 최근 문서가 있을 때만 사용 가능
        /// </summary>
        /// <param name="widget">업데이트 대상 Widget</param>
        /// <param name="flag">업데이트 플래그</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null || (widget is MenuItemBase) == false)
                return;

            Talretec.Controls.Views.View view = widget;
            var engine = view.Engine;

            string appName = null;
            // appName stays null when UseOtherAppRecentFileList is true; otherwise the path
            // manager's app name is passed to the query.
            if (engine.FrameSite.UseOtherAppRecentFileList == false)
                appName = engine.PathManager.AppName;

            List<RecentFileData> recentFileList = engine.RecentManager.GetRecentFileListInfos(appName, null);

            // Starts as true, so a null or empty list disables the item.
            bool isOnlyTempFile = true;
            if (recentFileList != null && recentFileList.Count > 0)
            {
                if (engine.FrameSite.UseTempFileRecentFileList)
                {
                    isOnlyTempFile = false;
                }
                else
                {
                    for (int i = 0; i < recentFileList.Count; i++)
                    {
                        string pathName = recentFileList[i].PathName;
                        // A path counts as non-temp when it is non-empty and does not contain the
                        // temp path anywhere, and one such entry is enough. For example, a list
                        // with only temp-folder paths keeps the flag true and the item disabled.
                        if (string.IsNullOrEmpty(pathName) == false && pathName.Contains(FileSys.Path.GetTempPath()) == false)
                        {
                            isOnlyTempFile = false;
                            break;
                        }
                    }
                }
            }

            view.IsEnabled = !isOnlyTempFile;
        }
    }
}

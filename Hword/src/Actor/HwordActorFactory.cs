/*
 * Builds command actors by name and defines several small actors for opening documents and keeping
 * the recent-file list current. The factory asks the base ActorFactory first and falls back to a
 * plain HwordActor. DramezaShopActor and OpenToEditModeActor act directly in Run. The other two
 * run through HwordFrameActor's OnRun hook, so they get its init, enable and focus handling first.
 */
using System;
using System.IO;
using System.Text;
using System.Media;
using System.Diagnostics;
using System.Windows;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Talretec.Foundation.Interface;
using Talretec.Controls.Manager;
using BriraTor;
using HwordDefine.Default;
using HwordDefine;
using hwp = Hword;
using Hword.Dlg;
using hok = Talretec.Office.Dlg;

namespace Hword.Actor
{
    public class HwordActorFactory : ActorFactory
    {
        #region IActorFactory 멤버
        /// <summary>
        /// Unknown names never yield null: when base.Create has no actor for the name, a new
        /// HwordActor is returned instead.
        /// </summary>
        public override Talretec.Controls.IActor Create(string actorName)
        {
            Talretec.Controls.IActor actor = null;

            actor = base.Create(actorName);

            if (actor == null)
            {
                return (new HwordActor());
            }
            return (actor);
        }
        #endregion IActorFactory 멤버
    }
    /// <summary>
    /// hancomshop실행 시 넘어온 명령어
    /// </summary>
    class DramezaShopActor : HwordActor
    {
        public override bool Run(Talretec.Controls.RunEventArgs args)
        {
            // The link comes from the string table under the given resource key and is started as
            // a process, so the shell opens it with its default handler.
            String page = hwp.HwordApp.StringManager.GetString("IDS_LINK_HANCOMSHOP", false);
            Process.Start(page);

            return true;
        }
    }

    class OpenToEditModeActor : HwordActor
    {
        public override bool Run(Talretec.Controls.RunEventArgs args)
        {
            string cmdString = "";
            // The path is read before CloseDocument runs below, so it is still available after the
            // active document has been closed.
            string path = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetFilePath();
            // Asks the Windows file associations for the executable registered for the open verb
            // on ".hwdt".
            cmdString = OfficeUtil.AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, ".hwdt", "open");

            // Relaunching only happens when that executable's path contains "hword.exe", compared
            // in lower case, and the file exists; otherwise nothing is closed and the actor still
            // reports success.
            if ((cmdString.ToString()).ToLower().IndexOf("hword.exe") != -1)
            {
                if (File.Exists(cmdString.ToString()))
                {
                    hwp.HwordApp.Instance.RunActor("CloseDocument");

                    // Both the executable and the document path are wrapped in quotes so paths
                    // with spaces stay single arguments.
                    Process.Start("\"" + cmdString + "\"", "\"" + path + "\"");
                }
            }
            return true;
        }
    }

    class RecentFileListActor : HwordFrameActor
    {
        #region 실행 관련

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            RecentFileList recentFileList = args.Sender as Talretec.Controls.Widgets.RecentFileList;

            int openType = (int)HwordDefine.OpenType.NONE;
            // openType starts at OpenType.NONE and stays there unless the engine property fills it
            // in.
            hwp.HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordDefine.EngineProperty.PROPERTY_DW_OPEN_DOCUMENT_TYPE, ref openType);

            // The sender must be a RecentFileList; its current entry's path is opened in the
            // active frame with the recent-file open attribute.
            return (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.OpenDocument(recentFileList.CurrentFileInfo.PathName, (HwordDefine.OpenType)openType,
                            HwordDefine.OpenAttr.RECENTFILE_OPEN, false));
        }

        #endregion 실행 관련
    }

    /// <summary>
    /// Recent Non-File Record Delete
    /// </summary>
    class DeleteNonFileActor : HwordFrameActor
    {

        #region 실행 관련

        /// <summary>
        /// Rebuilds the recent-file list from scratch: it takes a copy, clears the stored list,
        /// then re-adds only the entries that should stay.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            List<RecentFileData> recentFileDatas = args.Engine.RecentManager.GetRecentFileListInfos(null, null);
            // The copy is reversed before re-adding, so entries are added back in the opposite
            // order to the one returned.
            recentFileDatas.Reverse();
            args.Engine.RecentManager.ClearRecentFileList();

            var crossRecentFileList = args.Engine.FrameSite.UseOtherAppRecentFileList;

            foreach (var fileData in recentFileDatas)
            {
                // When lists are not shared across apps, entries whose AppName differs from this
                // app are kept without checking the file; when shared, every entry is checked.
                if (crossRecentFileList == false)
                {
                    // 교차 목록이 아닌 경우 - 현재 App에서 생성한 목록만 유효성 체크를 하고
                    // 다른 App에서 추가한 항목은 그대로 추가한다.
                    if (fileData.AppName != args.Engine.PathManager.AppName)
                    {
                        args.Engine.RecentManager.AddRecentFileList(fileData);
                        continue;
                    }
                }

                if (File.Exists(fileData.PathName) == true)
                {
                    args.Engine.RecentManager.AddRecentFileList(fileData);
                }
                else
                {
                    /*
                    ** DQA_19650 문서 불러오기 후 파일 삭제 시 최근 문서 목록에서 바로 삭제 되도록 수정.
                    */
                    var backupRecentPath = @args.Engine.PathManager.AppDataRecentDir + Path.GetFileName(fileData.PathName) + ".lnk";
                    // .lnk 파일 확장자(ex: ㅡㅗ.hwp.lnk) 체크
                    if (File.Exists(backupRecentPath))
                    {
                        File.Delete(backupRecentPath);
                    }
                }
            }
            recentFileDatas.Clear();
            recentFileDatas = null;
            return (true);
        }
        #endregion 실행 관련
    }
}

/*
 * Shares the active document through the space service. If the document's file is not found in the
 * space, the user is asked to upload it. On OK the document is saved there and looked up again to
 * obtain the parent id. The share call then returns an edit link. When a link comes back, the
 * local document is closed and the link is opened with the shell. A refusal, a cancel or any
 * failed step returns false.
 */
using Talretec.Office.Util;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using HwordAppModule;
using BriraTor;
using Talretec.Controls.Views;
using System.Diagnostics;
using System.Windows.Controls;

namespace Hword.Actor
{
	// 도구 -> 스페이스에 공유 버튼 클릭 시
	// 스페이스에 공유 기능이 수행됨
    class TalretecSpaceDocShareDlgActor : HwordActor
    {
        public override bool Run(RunEventArgs args)
        {
            if (!TalretecSpaceDocShareUtil.IsUsable())
            {
                return false;
            }

            string parentId = null;
            string filePath = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetFilePath();
            // parentId is produced only by this lookup, and the share call below needs it.
            if (!TalretecSpaceDocShareUtil.IsExistTalretecSpace(filePath, out parentId))
            {
                if (MessageBox.Show(HwordApp.ControlEngine,
                                        HwordApp.ControlEngine.StringManager.GetString("IDS_NeedToUploadFileMessage"),
                                        HwordApp.ControlEngine.StringManager.AppName,
                                        MessageBox.ButtonStyle.OkCancel,
                                        MessageBox.IconStyle.Information, null) != MessageBox.Result.Ok)
                {
                    return false;
                }
                else
                {
                    if (!TalretecSpaceDocShareUtil.DocSave(HwordApp.ControlEngine, filePath))
                    {
                        return false;
                    }

                    // The path is read again after the save, and the lookup is repeated on that
                    // path to obtain parentId.
                    filePath = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetFilePath();

                    if (!TalretecSpaceDocShareUtil.IsExistTalretecSpace(filePath, out parentId))
                    {
                        return false;
                    }
                }
            }

            string editLink = string.Empty;

            // An empty edit link still counts as success; only the close-and-open step is skipped.
            if (!TalretecSpaceDocShareUtil.DocShare(HwordApp.ControlEngine, parentId, out editLink))
                return false;

            if (!string.IsNullOrEmpty(editLink))
            {
                // If CloseDocument returns false, nothing is launched and Run still returns true.
                if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.CloseDocument())
                {
                    Process.Start(editLink);
                }
            }

            return true;
        }
    }
}

/*
 * Handles a pick in the clipboard list control: it opens the clipboard item at the sender's
 * selected index through the clipboard manager, then runs the frame's clipboard toggle action and
 * returns that action's result. A missing argument, frame, selectable sender or selection returns
 * false and does nothing.
 */
using Hcl.Workspace;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using BrineVo;
using Talretec.Controls.Views;

namespace Hcl.Actor.Clipboard
{
    /// <summary>
    /// 클립보드 "리스트 보기" - 이중 체크박스
    /// </summary>
    internal class ClipboardListActor : HclSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            ITalretecSelectEditable selectEditable = args.Sender as ITalretecSelectEditable;
            if (selectEditable == null)
            {
                return false;
            }

            // -1 means no row is selected, so no clipboard item is opened.
            if (selectEditable.SelectedIndex == -1)
            {
                return false;
            }

            int selectedIndex = selectEditable.SelectedIndex;
            ClipboardManagerProxy.GetInstance().OpenItem(selectedIndex);

            // 이중 체크 박스 버그 수정
            return frame.ExecuteAction((int)HclDefine.ActionId.IDA_CLIPBOARD_TOGGLE);
        }
    }
}

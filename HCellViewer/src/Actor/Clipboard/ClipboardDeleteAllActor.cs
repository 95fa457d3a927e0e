using Hcl.Workspace;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;

namespace Hcl.Actor.Clipboard
{
    /// <summary>
    /// 클립보드 "모두 삭제" 버튼 - 모든 클립보드 객체 이벤트
    /// </summary>
    internal class ClipboardDeleteAllActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // An empty clipboard only shows a notice and asks nothing.
            if (BrineVo.ClipboardManagerProxy.GetInstance().GetItemCount() == 0)
            {
                HclApp.Framework.InfoMessageUsingKey("IDS_WSINFOMSG_CLIPBOARD", "IDS_Clipboard");
                return false;
            }

            // 클립보드에 복사된 전체 항목을 삭제합니다. 이 작업을 취소할 수 없습니다. 계속하시겠습니까?
            int nResult = HclApp.Framework.InfoMessageUsingKey("IDS_CLIPBOARD_DELETE_ALL_QUESTION", "IDS_Clipboard", Talretec.Controls.Framework.MB_YESNO);
            // Only a Yes answer deletes, and any other answer leaves the items and returns false.
            if (nResult == Talretec.Controls.Framework.IDYES)
            {
                BrineVo.ClipboardManagerProxy.GetInstance().DeleteAllItems();
                return true;
            }
            return false;
        }
    }
}

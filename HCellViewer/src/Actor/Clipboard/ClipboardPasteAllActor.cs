/*
 * Pastes every clipboard item into the active document after two checks in order: the clipboard
 * must hold at least one item, and the document must have a selected range. A failed check shows
 * an info message and returns false; otherwise the paste result is returned.
 */
using Hcl.Workspace;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;

namespace Hcl.Actor.Clipboard
{
    /// <summary>
    /// 클립보드 "모두 붙여넣기" 버튼 - 모든 클립보드 객체 이벤트
    /// </summary>
    internal class ClipboardPasteAllActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (BrineVo.ClipboardManagerProxy.GetInstance().GetItemCount() == 0)
            {
                HclApp.Framework.InfoMessageUsingKey("IDS_WSINFOMSG_CLIPBOARD", "IDS_Clipboard");
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            // A missing frame or document proxy ends the run without any message.
            if (frame == null || frame.DocProxy == null)
            {
                return false;
            }

            if (frame.DocProxy.IsRangeSelected() == false)
            {
                // 선택 영역이 없는 경우 선택 후 실행합니다. <l> 
                HclApp.Framework.InfoMessageUsingKey("IDS_WSINFOMSG_CLIPBOARD2", "IDS_Clipboard");
                return false;
            }

            return frame.DocProxy.PasteAllItems();
        }
    }
}

using Hcl.Workspace;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hcl.Actor.Clipboard
{
    /// <summary>
    /// 클립보드 "현재 개체에 붙여넣기" 버튼
    /// </summary>
    class ClipboardPasteActor : HclFrameActor
    {

    }
}

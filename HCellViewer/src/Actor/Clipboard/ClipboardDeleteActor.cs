using Hcl.Workspace;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hcl.Actor.Clipboard
{
    /// <summary>
    /// 클립보드 "삭제" 버튼
    /// </summary>
    class ClipboardDeleteActor : HclFrameActor
    {

    }
}

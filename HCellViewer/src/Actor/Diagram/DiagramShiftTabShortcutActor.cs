using Hcl.Workspace;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using BriraTor;
using Talretec.Foundation.Interface;

namespace Hcl.Actor.Diagram
{
    /// <summary>
    /// 텍스트창 키보드 시프트 탭 
    /// </summary>
    class DiagramShiftTabShortcutActor : HclParamActor
    {
    }
}

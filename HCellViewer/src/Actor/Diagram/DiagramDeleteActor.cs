using Hcl.Workspace;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hcl.Actor.Diagram
{
    /// <summary>
    /// 스마트아트 도형 삭제 컨텍스트
    /// </summary>
    class DiagramDeleteActor : HclParamActor
    {
    }
}

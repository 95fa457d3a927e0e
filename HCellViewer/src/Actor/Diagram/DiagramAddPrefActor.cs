using Hcl.Workspace;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hcl.Actor.Diagram
{
    /// <summary>
    /// 스마트아트 도형 추가 컨텍스트/접두
    /// </summary>
    class DiagramAddPrefActor : HclParamActor
    {
    }
}

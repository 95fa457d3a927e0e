/*
 * Opens the Shape tab and expands the IDC_Line zone; the empty DetailTabId makes the base
 * OnSelectTab return there, so index -1 is never applied.
 */
namespace Hcl.Actor.Shape
{
    /// <summary>도형 윤곽선 옵션 대화 상자
    /// </summary>
    internal class OutlineOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public OutlineOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertyTab.Shape;
            ZoneId = "IDC_Line";
            DetailTabId = "";
            DetailTabIndex = -1;
        }
    }
}

/*
 * Opens the object property workspace on the Shape tab, expands the IDC_Fill zone and selects
 * detail tab index 3 inside it.
 */
namespace Hcl.Actor.Shape
{
    /// <summary>도형 그림패턴(Hatch) 옵션 대화 상자
    /// </summary>
    internal class FillHatchOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public FillHatchOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertyTab.Shape;
            ZoneId = "IDC_Fill";
            DetailTabId = "IDC_Fill";
            DetailTabIndex = 3;
        }
    }
}

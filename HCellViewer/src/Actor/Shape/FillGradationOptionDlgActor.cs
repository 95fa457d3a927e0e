/*
 * Opens the object property workspace on the Shape tab, expands the IDC_Fill zone and selects
 * detail tab index 2 inside it.
 */
namespace Hcl.Actor.Shape
{
    /// <summary>도형 그라디언트 옵션 대화 상자
    /// </summary>
    internal class FillGradationOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public FillGradationOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertyTab.Shape;
            ZoneId = "IDC_Fill";
            DetailTabId = "IDC_Fill";
            DetailTabIndex = 2;
        }
    }
}

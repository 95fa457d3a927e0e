/*
 * Opens the object property workspace on the Shape tab, expands the IDC_Fill zone and selects
 * detail tab index 4 inside it.
 */
namespace Hcl.Actor.Shape
{
    /// <summary>도형 텍스쳐 옵션 대화 상자
    /// </summary>
    internal class FillTextureOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public FillTextureOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertyTab.Shape;
            ZoneId = "IDC_Fill";
            DetailTabId = "IDC_Fill";
            DetailTabIndex = 4;
        }
    }
}

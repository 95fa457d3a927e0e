/*
 * Same workspace settings as the text gradation option actor, except that detail tab index 4 is
 * chosen.
 */
using Hcl.Actor;
using Hcl;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 텍스트색채우기-질감그림삽입
	/// </summary>
	class TextFillTextureOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		public TextFillTextureOptionDlgActor()
		{
			TabIndex = 2;
			ZoneId = "IDC_Fill";
			DetailTabId = "IDC_Fill";
			DetailTabIndex = 4;
		}
	}
}

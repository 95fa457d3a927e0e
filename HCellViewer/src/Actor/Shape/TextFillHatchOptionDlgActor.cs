/*
 * Same workspace settings as the text gradation option actor, except that detail tab index 3 is
 * chosen.
 */
using Hcl;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 글자색채우기-무늬
	/// </summary>
	class TextFillHatchOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{

		public TextFillHatchOptionDlgActor()
		{
			TabIndex = 2;
			ZoneId = "IDC_Fill";
			DetailTabId = "IDC_Fill";
			DetailTabIndex = 3;
		}
	}

}

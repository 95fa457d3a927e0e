using Hcl;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/********************************************************************
	 * [단위 Actor 객체] 워크스페이스[네온] 옵션 창을 출력하는 Actor
	 *******************************************************************/
	class ShapeGlowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		/// <summary>
		/// Opens the object-property workspace on tab 1 and focuses the glow zone "IDC_Glow".
		/// </summary>
		public ShapeGlowOptionDlgActor()
		{
			TabIndex = 1;
			ZoneId = "IDC_Glow";
		}
	}
}

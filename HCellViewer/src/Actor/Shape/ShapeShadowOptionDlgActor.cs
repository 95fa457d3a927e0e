using Hcl;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/****************************************************************************************
	 * [단위 Actor 객체] 워크스페이스[그림자 효과][옵션...] 옵션 창을 출력하는 Actor
	 ***************************************************************************************/
	class ShapeShadowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		/// <summary>
		/// Opens the object-property workspace on tab 1 and focuses the shadow zone "IDC_Shadow".
		/// </summary>
		public ShapeShadowOptionDlgActor()
		{
			TabIndex = 1;
			ZoneId = "IDC_Shadow";
		}
	}
}

using Hcl;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/********************************************************************
	 * [단위 Actor 객체] 워크스페이스[입체 효과] 옵션 창을 출력하는 Actor
	 *******************************************************************/
	class ShapeBevelOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		/// <summary>
		/// Opens the object-property workspace on tab 1 and focuses the bevel zone "IDC_Bevel".
		/// </summary>
		public ShapeBevelOptionDlgActor()
		{
			TabIndex = 1;
			ZoneId = "IDC_Bevel";
		}
	}
}

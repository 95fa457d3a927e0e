using Hcl;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/********************************************************************
	 * [단위 Actor 객체] 워크스페이스[입체 회전] 옵션 창을 출력하는 Actor
	 *******************************************************************/
	class ShapeRotation3DOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		/// <summary>
		/// Opens the object-property workspace on tab 1 and focuses the 3-D rotation zone
		/// "IDC_Rotation3D".
		/// </summary>
		public ShapeRotation3DOptionDlgActor()
		{
			TabIndex = 1;
			ZoneId = "IDC_Rotation3D";
		}
	}
}

using Hcl;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/****************************************************************
	 * [단위 Actor 객체] 워크스페이스[부드러운 가장자리] 옵션 창을 출력하는 Actor
	 ***************************************************************/
	class ShapeSoftEdgeOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		/// <summary>
		/// Opens the object-property workspace on tab 1 and focuses the soft-edge zone
		/// "IDC_SoftEdge".
		/// </summary>
		public ShapeSoftEdgeOptionDlgActor()
		{
			TabIndex = 1;
			ZoneId = "IDC_SoftEdge";
		}
	}
}

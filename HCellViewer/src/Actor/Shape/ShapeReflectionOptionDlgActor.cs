using Hcl;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/********************************************************************
	 * [단위 Actor 객체] 워크스페이스[반사] 옵션 창을 출력하는 Actor
	 *******************************************************************/
	class ShapeReflectionOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		/// <summary>
		/// Opens the object-property workspace on tab 1 and focuses the reflection zone
		/// "IDC_Reflection".
		/// </summary>
		public ShapeReflectionOptionDlgActor()
		{
			TabIndex = 1;
			ZoneId = "IDC_Reflection";
		}
	}
}

/*
 * Configures the base class for tab 2 and zone IDC_Line, without a detail tab.
 */
using Hcl;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 글자윤곽선-옵션
	/// </summary>
	class TextOutlineOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		public TextOutlineOptionDlgActor() 
		{
			TabIndex = 2;
			ZoneId = "IDC_Line";
		}
	}
}

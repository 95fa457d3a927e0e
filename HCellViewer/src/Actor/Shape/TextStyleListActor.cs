/*
 * Text style list that inherits all behaviour from HclSelectEditableActor and only sets the
 * TEXTSTYLE parameter type.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;


using HclAppModule;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;
using Talretec.Office.UI;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 텍스트모양-스타일
	/// </summary>
	class TextStyleListActor : HclSelectEditableActor
	{
		public TextStyleListActor()
		{
			ParameterType = ParameterType.TEXTSTYLE;
		}

	}

}

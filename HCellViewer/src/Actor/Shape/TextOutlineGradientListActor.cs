/*
 * Gradation-kind list for text outlines; its only change from OutlineGradationListActor is the
 * TEXTOUTLINEGRADIENT parameter type.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using HclAppModule;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 텍스트외곽선-그러데이션-그러데이션종류(목록)
	/// </summary>
	class TextOutlineGradientListActor : OutlineGradationListActor
	{

		public TextOutlineGradientListActor()
		{

			ParameterType = ParameterType.TEXTOUTLINEGRADIENT;
		}
	}

}

/*
 * Sets TEXTOUTLINEGRADIENT on OutlineGradationListActor exactly as TextOutlineGradientListActor
 * does, so the two classes behave the same.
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
	/// 텍스트외곽선-그러데이션-방향
	/// </summary>
	class TextOutlineGradientDirectionActor : OutlineGradationListActor
	{
		public TextOutlineGradientDirectionActor()
		{

			ParameterType = ParameterType.TEXTOUTLINEGRADIENT;
		}
	}
}

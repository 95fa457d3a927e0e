/*
 * Text outline gradient direction actor that overrides nothing, so OutlineGradientBrushAngleActor
 * provides all of its behaviour.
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
	/// 텍스트외곽선-그러데이션-방향2
	/// </summary>
	class TextOutlineGradientBrushAngleActor : OutlineGradientBrushAngleActor
	{

		public TextOutlineGradientBrushAngleActor()
		{

		}


	}
}

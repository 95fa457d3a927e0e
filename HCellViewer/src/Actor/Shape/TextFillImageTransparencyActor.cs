/*
 * Text texture-fill transparency actor that overrides nothing, so FillImageTransparencyActor
 * supplies all of its behaviour.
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
	/// 텍스트 질감 채우기 투명도
	/// </summary>
	class TextFillImageTransparencyActor : FillImageTransparencyActor
	{
		public TextFillImageTransparencyActor()
		{
		}

	}
}

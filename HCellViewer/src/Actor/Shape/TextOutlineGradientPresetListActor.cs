/*
 * Text outline gradient preset list with an empty constructor; GradientPresetListActor provides
 * all of its behaviour.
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
	/// 텍스트외곽선-그러데이션-미리설정(목록)
	/// </summary>
	class TextOutlineGradientPresetListActor : GradientPresetListActor
	{
		public TextOutlineGradientPresetListActor()
		{
		}
	}
}

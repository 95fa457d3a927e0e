/*
 * Text outline gradient stop actor; its only change from OutlineGradientStopActor is setting
 * ActionId to TextOutlineGradientStop.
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
	/// 텍스트외곽선-그러데이션-그러데이션색스핀
	/// </summary>
	class TextOutlineGradientStopActor : OutlineGradientStopActor
	{

		public TextOutlineGradientStopActor()
		{
			ActionId = (int)ActionID.TextOutlineGradientStop;
		}

	}
}

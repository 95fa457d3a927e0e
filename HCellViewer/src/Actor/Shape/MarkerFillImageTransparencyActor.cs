/*
 * Marker texture-fill transparency actor that overrides nothing, so its behaviour comes entirely
 * from FillImageTransparencyActor.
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
	/// 표식 채우기색-질감-투명도(글씨채우기색과 공용)
	/// </summary>
	class MarkerFillImageTransparencyActor : FillImageTransparencyActor
	{
		public MarkerFillImageTransparencyActor()
		{
		}
	}
}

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
	/// 표식-윤곽선- 단색채우기, 그래디언트 채우기, 무늬채우기, 질감채우기 그라디언트, 무늬, 질감 채우기 선택
	/// </summary>
	class MarkerOutlineSolidBrushActor : OutlineSolidBrushActor
	{
		/// <summary>
		/// Shared outline brush behavior for solid, gradient, hatch and texture.
		/// </summary>
		public MarkerOutlineSolidBrushActor()
		{
		}


	}

}

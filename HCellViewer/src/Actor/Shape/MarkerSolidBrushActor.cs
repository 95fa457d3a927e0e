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
	/// 표식 채우기색- 단색, 그라디언트, 무늬, 질감 채우기색 지정
	/// </summary>
	class MarkerSolidBrushActor : SolidBrushActor
	{
		/// <summary>
		/// Shared solid brush handling, also used for gradient, hatch and texture colours.
		/// </summary>
		public MarkerSolidBrushActor()
		{
		}
	}

}

/*
 * Gradation-kind list for chart markers; its only change from FillGradationListActor is the
 * MARKER_GRADIENT parameter type chosen in the constructor.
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
	/// 차트 항목별 표식- 표식채우기 색-색채우기-그러데이션종류 설정
	/// </summary>
	class MarkerFillGradationListActor : FillGradationListActor
	{

		public MarkerFillGradationListActor()
		{

			ParameterType = ParameterType.MARKER_GRADIENT;
		}
	}
}

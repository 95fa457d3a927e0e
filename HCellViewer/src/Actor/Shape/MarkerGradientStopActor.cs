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
	/// 그러데이션 종류설정- 별가 모양 선택시 보임(채움-단색,그러데이션 색지정박스)
	/// </summary>
	class MarkerGradientStopActor : GradientStopActor
	{

		public MarkerGradientStopActor()
		{			
			// Gradient stop edits for markers go through the marker fill tab action.
			actionId = (int)ActionID.MarkerFillTab;
		}
	}
}

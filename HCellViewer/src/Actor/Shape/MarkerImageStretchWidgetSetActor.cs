/*
 * Stretch image setting for marker fills; it only points the inherited actionID at MarkerFillTab,
 * the action MarkerFillTabActor runs for recent brushes.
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
	/// 표식이나 질감,채우기 이미지 설정
	/// </summary>
	class MarkerImageStretchWidgetSetActor : ImageStretchWidgetSetActor
	{
		public MarkerImageStretchWidgetSetActor()
		{		
			actionID = (int)HclAppModule.ActionID.MarkerFillTab;
		}

	}
}

/*
 * Line-chart marker colour list actor that overrides nothing, so FillColorListActor supplies all
 * of its behaviour.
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
    /// 꺽은선그래프 표식 색
    /// </summary>
    class MarkerFillColorListActor : FillColorListActor
	{
		public MarkerFillColorListActor()
		{
		}
	}

}

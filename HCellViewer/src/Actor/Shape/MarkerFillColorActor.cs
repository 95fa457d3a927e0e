/*
 * Marker fill colour actor that adds nothing of its own; every behaviour is inherited from
 * FillColorActor.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HclAppModule;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 채우기 종류 설정
	/// </summary>
	class MarkerFillColorActor : FillColorActor
	{
		public MarkerFillColorActor()
		{
		}
	}




}

/*
 * Marker outline colour list actor with an empty constructor; OutlineColorListActor provides all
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
	/// 표식-윤곽선-색지정
	/// </summary>
	class MarkerOutlineColorListActor : OutlineColorListActor
	{

		public MarkerOutlineColorListActor()
		{
		}
	}
}

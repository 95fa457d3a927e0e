/*
 * Marker fill hatch list actor with an empty constructor; FillHatchListActor supplies all of its
 * behaviour.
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
	/// 표식채우기색-무늬종류 설정2
	/// </summary>
	class MarkerFillHatchListActor : FillHatchListActor
	{

		public MarkerFillHatchListActor()
		{
		}


	}

}

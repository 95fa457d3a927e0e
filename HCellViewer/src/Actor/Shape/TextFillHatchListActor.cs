/*
 * Text fill hatch list actor with an empty constructor; FillHatchListActor supplies all of its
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
	/// 텍스트색채우기-무늬종류설정
	/// </summary>
	class TextFillHatchListActor : FillHatchListActor
	{

		public TextFillHatchListActor()
		{
		}


	}

}

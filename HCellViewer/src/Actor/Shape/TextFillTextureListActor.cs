/*
 * Text fill texture list that keeps the base parameter set, unlike MarkerFillTextureListActor,
 * which builds its own.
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
	/// 텍스트색채우기-질감(목록)
	/// </summary>
	class TextFillTextureListActor : FillTextureListActor
	{
		public TextFillTextureListActor()
		{
		}
	}

}

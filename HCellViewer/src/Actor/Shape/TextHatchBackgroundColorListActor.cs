/*
 * Text hatch background colour list; HatchBackgroundColorListActor supplies everything, as the
 * constructor is empty.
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
	class TextHatchBackgroundColorListActor : HatchBackgroundColorListActor
	{

		public TextHatchBackgroundColorListActor()
		{
		}
	}
}

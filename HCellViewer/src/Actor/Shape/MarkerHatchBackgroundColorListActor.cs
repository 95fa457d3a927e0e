/*
 * Marker hatch background colour list; the constructor is empty, so HatchBackgroundColorListActor
 * supplies everything.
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
	class MarkerHatchBackgroundColorListActor : HatchBackgroundColorListActor
	{

		public MarkerHatchBackgroundColorListActor()
		{
		}
	}
}

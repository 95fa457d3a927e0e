/*
 * Text fill gradient angle actor; GradientBrushAngleActor supplies all behaviour, as the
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
	class TextFillGradientBrushAngleActor : GradientBrushAngleActor
	{

		public TextFillGradientBrushAngleActor()
		{



		}


	}
}

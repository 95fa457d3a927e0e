/*
 * Text fill brush actor; SolidBrushActor supplies all behaviour, as the constructor is empty.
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
	class TextFillSolidBrushActor : SolidBrushActor
	{

		public TextFillSolidBrushActor()
		{
		}
	}
}

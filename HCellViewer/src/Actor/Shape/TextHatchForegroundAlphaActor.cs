/*
 * Text hatch foreground transparency actor; HatchForegroundAlphaActor supplies its whole behaviour
 * unchanged.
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
	class TextHatchForegroundAlphaActor : HatchForegroundAlphaActor
	{
		public TextHatchForegroundAlphaActor()
		{
		}
	}
}

/*
 * Declares an actor that adds nothing to HclFrameActor.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Hcl;

namespace Hcl.Actor.Insert
{
	internal class InsertRecentSymbolListActor : HclFrameActor
	{
	}
}

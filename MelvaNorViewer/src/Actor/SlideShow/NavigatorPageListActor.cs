using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.SlideShow
{
	/// <summary>
	/// An entry of the show menu's slide list, whose id HslContextMenuManager sets to the slide's
	/// index: the show goes to that slide, by the navigator's action of that entry (the first
	/// slide's action plus the index).
	/// </summary>
	class NavigatorPageListActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			Widget item = args.Sender as Widget;
			HslFrame frame = HslApp.Instance.Current;
			if (item == null || frame == null)
			{
				return false;
			}
			return frame.ExecuteAction(ActionId + int.Parse(item.Id));
		}
	}
}

/*
 * Context-menu entry that flips the status bar state's zoom-fit flag.
 */
namespace Hsl.Actor.StatusBar
{
	class StatusBarZoomFitMenuActor : StatusBarMenuActor
	{
		protected override void Toggle(HslStatusBarState state)
		{
			state.IsStatusBarZoomFitMenu = !state.IsStatusBarZoomFitMenu;
		}
	}
}

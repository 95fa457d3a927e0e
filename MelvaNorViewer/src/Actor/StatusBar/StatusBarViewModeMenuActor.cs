/*
 * Context-menu entry that flips the status bar state's view-mode flag.
 */
namespace Hsl.Actor.StatusBar
{
	class StatusBarViewModeMenuActor : StatusBarMenuActor
	{
		protected override void Toggle(HslStatusBarState state)
		{
			state.IsStatusBarViewModeMenu = !state.IsStatusBarViewModeMenu;
		}
	}
}

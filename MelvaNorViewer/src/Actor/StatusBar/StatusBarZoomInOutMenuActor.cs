/*
 * Context-menu entry that flips the status bar state's zoom in/out flag.
 */
namespace Hsl.Actor.StatusBar
{
	class StatusBarZoomInOutMenuActor : StatusBarMenuActor
	{
		protected override void Toggle(HslStatusBarState state)
		{
			state.IsStatusBarZoomInOutMenu = !state.IsStatusBarZoomInOutMenu;
		}
	}
}

/*
 * Context-menu entry that flips the status bar state's zoom in/out slider flag.
 */
namespace Hsl.Actor.StatusBar
{
	class StatusBarZoomInOutSliderMenuActor : StatusBarMenuActor
	{
		protected override void Toggle(HslStatusBarState state)
		{
			state.IsStatusBarZoomInOutSliderMenu = !state.IsStatusBarZoomInOutSliderMenu;
		}
	}
}

/*
 * Context-menu entry that flips the status bar state's add-on count flag.
 */
namespace Hsl.Actor.StatusBar
{
	class StatusBarAddOnCountMenuActor : StatusBarMenuActor
	{
		protected override void Toggle(HslStatusBarState state)
		{
			state.IsStatusBarAddonCountMenu = !state.IsStatusBarAddonCountMenu;
		}
	}
}

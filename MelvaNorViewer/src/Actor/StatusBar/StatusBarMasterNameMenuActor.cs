/*
 * Context-menu entry that flips the status bar state's master-name flag.
 */
namespace Hsl.Actor.StatusBar
{
	class StatusBarMasterNameMenuActor : StatusBarMenuActor
	{
		protected override void Toggle(HslStatusBarState state)
		{
			state.IsStatusBarMasterNameMenu = !state.IsStatusBarMasterNameMenu;
		}
	}
}

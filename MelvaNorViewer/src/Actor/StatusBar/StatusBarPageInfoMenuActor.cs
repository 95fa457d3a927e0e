/*
 * Context-menu entry that flips the status bar state's page-info flag.
 */
namespace Hsl.Actor.StatusBar
{
	class StatusBarPageInfoMenuActor : StatusBarMenuActor
	{
		protected override void Toggle(HslStatusBarState state)
		{
			state.IsStatusBarPageInfoMenu = !state.IsStatusBarPageInfoMenu;
		}
	}
}

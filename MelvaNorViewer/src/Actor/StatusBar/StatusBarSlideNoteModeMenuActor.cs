/*
 * Context-menu entry that flips the status bar state's slide-note mode flag.
 */
namespace Hsl.Actor.StatusBar
{
	class StatusBarSlideNoteModeMenuActor : StatusBarMenuActor
	{
		protected override void Toggle(HslStatusBarState state)
		{
			state.IsStatusBarSlideNoteMenu = !state.IsStatusBarSlideNoteMenu;
		}
	}
}

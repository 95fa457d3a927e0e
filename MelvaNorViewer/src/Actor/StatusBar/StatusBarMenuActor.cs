using Talretec.Controls;
using Hsl.Updater;

namespace Hsl.Actor.StatusBar
{
	/// <summary>
	/// An entry of the status bar's context menu: turns one part of the current frame's status bar
	/// on or off (HslStatusBarState, saved when the frame closes), then refreshes the status bar.
	/// </summary>
	abstract class StatusBarMenuActor : HslFrameActor
	{
		protected abstract void Toggle(HslStatusBarState state);

		protected override bool OnRun(RunEventArgs args)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null || frame.StatusBarState == null)
			{
				return false;
			}
			Toggle(frame.StatusBarState);
			return true;
		}

		protected override void OnUpdate()
		{
			HslApp.UpdaterManager.Update(HslUpdaterFlag.StatusBar, OnGetUpdatePriority(), false);
		}
	}
}

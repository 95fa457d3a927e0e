namespace Hsl.Actor.View
{
	/// <summary>
	/// Single pane: the command's split-screen action, then the normal layout shows only the
	/// active editor view.
	/// </summary>
	class SplitScreenNoneActor : HslActor
	{
		protected override void OnUpdate()
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame != null && frame.LayoutManager != null)
			{
				frame.LayoutManager.SplitScreenNone();
			}
		}
	}
}

namespace Hsl.Actor.View
{
	/// <summary>
	/// Splits the normal layout's editor area into left and right panes. False when there is no
	/// frame or the frame does not support splitting.
	/// </summary>
	class SplitScreenVertActor : HslFrameActor
	{
		protected override bool OnRun(Talretec.Controls.RunEventArgs args)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null || frame.LayoutManager == null)
			{
				return false;
			}
			return frame.LayoutManager.SplitScreenVert();
		}
	}
}

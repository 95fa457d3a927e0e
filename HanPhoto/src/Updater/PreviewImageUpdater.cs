/*
 * Shows the zoom ratio as a percentage: on a slider when bit 1 is set, and on the status bar on
 * every update.
 */
namespace HanPhoto.Updater
{
	using Talretec.Controls;
	using Talretec.Controls.Widgets;

	class ZoomRatioSliderUpdater : IUpdater
	{
		public void Update(Widget widget, int flag)
		{
			if ((flag & 1) != 0)
			{
				Slider slider = widget as Slider;
				if (null == slider)
					return;

				double zoom = HanPhotoApp.Instance.PhotoEngineSite.GetZoomRatio();

				// The ratio is scaled to percent, so 1.5 puts the slider at 150.
				slider.Cur = zoom * 100;
			}
		}
	}

	class StatusBarZoomRatioUpdater : IUpdater
	{
		public void Update(Widget widget, int flag)
		{
			{
				Label label = widget as Label;
				if (null == label)
					return;

				double zoom = HanPhotoApp.Instance.PhotoEngineSite.GetZoomRatio();

				// With F0 there are no decimals, so 0.5 shows as "50%".
				label.Caption = string.Format("{0:F0}%", (zoom * 100));
			}
		}
	}
}

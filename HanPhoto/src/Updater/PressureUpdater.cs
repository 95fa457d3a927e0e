/*
 * Refreshes tool option widgets from engine values when flag bit 4 is set. Flag 6 refreshes them
 * and flag 16 does not. Each updater ignores widgets of the wrong type.
 */
namespace HanPhoto.Updater
{
	using Talretec.Controls;
	using Talretec.Controls.Widgets;

	/// <summary>
	/// Sets the check box to the engine's contiguous value.
	/// </summary>
	class ApplyToAdjacentAreaUpdater : IUpdater
	{
		public void Update(Widget widget, int flag)
		{
			if ((flag & 4) != 0)
			{
				Check check = widget as Check;
				if (null == check)
					return;

				bool contiguous = HanPhotoApp.Instance.PhotoEngineSite.GetContiguousValue();

				check.IsChecked = contiguous;
			}
		}
	}

	/// <summary>
	/// Feather value shown on a slider.
	/// </summary>
	class FeatherSliderUpdater : IUpdater
	{
		public void Update(Widget widget, int flag)
		{
			if ((flag & 4) != 0)
			{
				Slider slider = widget as Slider;
				if (null == slider)
					return;

				double feather = HanPhotoApp.Instance.PhotoEngineSite.GetFeatherValue();

				slider.Cur = feather;
			}
		}
	}

	/// <summary>
	/// Feather value shown in a spin box.
	/// </summary>
	class FeatherSpinUpdater : IUpdater
	{
		public void Update(Widget widget, int flag)
		{
			if ((flag & 4) != 0)
			{
				Spin spin = widget as Spin;
				if (null == spin)
					return;

				double feather = HanPhotoApp.Instance.PhotoEngineSite.GetFeatherValue();
				spin.Cur = feather;
			}
		}
	}

	/// <summary>
	/// Tolerance value shown on a slider.
	/// </summary>
	class ToleranceSliderUpdater : IUpdater
	{
		public void Update(Widget widget, int flag)
		{
			if ((flag & 4) != 0)
			{
				Slider slider = widget as Slider;
				if (null == slider)
					return;

				double tolerance = HanPhotoApp.Instance.PhotoEngineSite.GetToleranceValue();

				slider.Cur = tolerance;
			}
		}
	}

	/// <summary>
	/// Tolerance value shown in a spin box.
	/// </summary>
	class ToleranceSpinUpdater : IUpdater
	{
		public void Update(Widget widget, int flag)
		{
			if ((flag & 4) != 0)
			{
				Spin spin = widget as Spin;
				if (null == spin)
					return;

				double tolerance = HanPhotoApp.Instance.PhotoEngineSite.GetToleranceValue();

				spin.Cur = tolerance;
			}
		}
	}
}

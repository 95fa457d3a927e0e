/*
 * Enables the reset button from the engine's reset signal on flag 16, which the pixel remover and
 * simple adjustment send.
 */
namespace HanPhoto.Updater
{
	using Talretec.Controls;
	using Talretec.Controls.Widgets;

	class ResetButtonUpdater : IUpdater
	{
		public void Update(Widget widget, int flag)
		{
			if ((flag & 16) != 0)
			{
				Button button = widget as Button;
				if (null == button)
					return;

				button.IsEnabled = HanPhotoApp.Instance.PhotoEngineSite.GetResetButtonSignal();
			}
		}

	}
}

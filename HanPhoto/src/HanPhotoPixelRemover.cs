/*
 * Runs pixel removal inside a progress dialog and reports its position. The static progressSite
 * links the start call to later PixelRemoverProgressDlg calls, so those calls need a prior start.
 * After the job it sends flag 16, which ResetButtonUpdater acts on.
 */
namespace HanPhoto
{
	using System;

	using Talretec.Controls;
	using Talretec.Controls.Views;

	class HanPhotoPixelRemover
	{
		static HanPhotoPixelRemoverProgressSite progressSite;

		void Update(int flag)
		{
			HanPhotoApp.Instance.HanPhotoFrame.Update(flag);
		}

		public bool StartPixelRemoverProgressDlg(IntPtr p, IntPtr pAlphaMask, int x, int y, int width, int height, int stride)
		{
			progressSite = new HanPhotoPixelRemoverProgressSite(HanPhotoApp.Instance.FrameEngine.ControlEngine, p, pAlphaMask, x, y, width, height, stride);
			// The new site is handed over with id -1, while progress calls use the site's Id.
			HanPhotoApp.Framework.ProgressDlg(-1, HanPhotoApp.Framework.GetString("IDS_Processing"), "", 0, progressSite, true);

			Update(16);

			return true;
		}

		public void PixelRemoverProgressDlg(int pos)
		{
			// Throws if StartPixelRemoverProgressDlg has not run, because progressSite is still
			// null.
			HanPhotoApp.Framework.ProgressDlg(progressSite.Id, HanPhotoApp.Framework.GetString("IDS_Processing"), "", pos, null, false);
		}
	}
}

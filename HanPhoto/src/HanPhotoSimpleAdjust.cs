/*
 * Connects the simple-adjustment panel to the engine. Each method wraps a new
 * HanPhotoSimpleAdjustSite around the app's shared PhotoEngineSite, so this class keeps no state
 * except the static progressSite. GetThumbnail fills six images in each of six preset data
 * sources. Adjustments run either directly or inside a progress dialog, and both paths then
 * refresh widgets with flags 2 and 16.
 */
namespace HanPhoto
{
	using System.Drawing;
	using System;
	using System.Drawing.Imaging;

	using HanPhotoAppModule;
	using Talretec.Controls;
	using static Talretec.Controls.ProgressDlg;
	using Talretec.Controls.Views;

	class HanPhotoSimpleAdjust
	{
		/// <summary>
		/// The names must match data source names, and the values are passed to the engine as
		/// preset numbers.
		/// </summary>
		enum DataSourceId
		{
			IDD_BrightPreview  = 0,
			IDD_DarkPreview = 1,
			IDD_SharpenPreview = 2,
			IDD_RichColorPreview = 3,
			IDD_FlashYellowPreview = 4,
			IDD_FlashRedPreview = 5,
		}

		static HanPhotoSimpleAdjustProgressSite progressSite;

		void Update(int flag)
		{
			HanPhotoApp.Instance.HanPhotoFrame.Update(flag);
		}

		public void Init()
		{
			HanPhotoAppModule.HanPhotoSimpleAdjustSite simpleSite = new HanPhotoAppModule.HanPhotoSimpleAdjustSite(HanPhotoApp.Instance.PhotoEngineSite);
			simpleSite.Init();
			 Update(-1);
		}

		public void LoadSimpleAdjust()
		{
			HanPhotoAppModule.HanPhotoSimpleAdjustSite simpleSite = new HanPhotoAppModule.HanPhotoSimpleAdjustSite(HanPhotoApp.Instance.PhotoEngineSite);
			// Loads and rebuilds the thumbnails only when the signal set through SetfnLoadSignal
			// is true.
			if (simpleSite.GetfnLoadSignal())
			{
				simpleSite.LoadSimpleAdjust();
				 GetThumbnail();
			}
		}

		void GetThumbnail()
		{
			HanPhotoAppModule.HanPhotoSimpleAdjustSite simpleSite = new HanPhotoAppModule.HanPhotoSimpleAdjustSite(HanPhotoApp.Instance.PhotoEngineSite);
			// One 56×46 32-bit bitmap, 224 bytes per row, is reused for all 36 thumbnails.
			Bitmap bmp = new Bitmap(56, 46, PixelFormat.Format32bppArgb);
			foreach (string enumName in Enum.GetNames(typeof(DataSourceId)))
			{
				DataSource dataSource = HanPhotoApp.Instance.FrameEngine.DataSourceManager.GetAt(enumName);
				// Expects every preset data source to hold at least six items.
				for (int i = 0; i < 6; i++)
				{
					BitmapData bmpData = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
					// Enum.Parse turns the name back into its number, so "IDD_SharpenPreview"
					// gives preset 2.
					simpleSite.GetThumbnail(bmpData.Scan0, (int)Enum.Parse(typeof(DataSourceId), enumName), i);
					bmp.UnlockBits(bmpData);

					IntPtr hBmp = bmp.GetHbitmap();

					System.Windows.Media.Imaging.BitmapSource bitSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
						hBmp, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
					// The BitmapSource holds its own pixel copy, so the GDI handle can be freed
					// here. Skipping this would leak one handle per thumbnail.
					Talretec.Controls.Native.NativeMethods.DeleteObject(hBmp);
					dataSource.GetAt(i).Image = new Talretec.Controls.Image(HanPhotoApp.Instance.FrameEngine.ControlEngine, bitSource);
				}
			}
			bmp.Dispose();
		}

		public bool ProgressAdjustView(int preset, int step, bool check)
		{
			// Stored statically so SimpleAdjustProgressDlg can address the same dialog by its Id.
			progressSite = new HanPhotoSimpleAdjustProgressSite(HanPhotoApp.Instance.FrameEngine.ControlEngine, preset, step, check);
			HanPhotoApp.Framework.ProgressDlg(-1, HanPhotoApp.Framework.GetString("IDS_Processing"), "", 0, progressSite, true);

			Update(2);
			Update(16);

			return true;
		}

		public void AdjustView(int preset, int step, bool check)
		{
			HanPhotoAppModule.HanPhotoSimpleAdjustSite simpleSite = new HanPhotoAppModule.HanPhotoSimpleAdjustSite(HanPhotoApp.Instance.PhotoEngineSite);

			simpleSite.Adjust(preset, step, check);

			Update(2);
			Update(16);
		}

		public int GetStepValue(int preset)
		{
			HanPhotoAppModule.HanPhotoSimpleAdjustSite simpleSite = new HanPhotoAppModule.HanPhotoSimpleAdjustSite(HanPhotoApp.Instance.PhotoEngineSite);
			return simpleSite.GetStepValue(preset);
		}

		public void SimpleAdjustProgressDlg(int pos)
		{
			// Throws if ProgressAdjustView has not run yet, because progressSite is still null.
			HanPhotoApp.Framework.ProgressDlg(progressSite.Id, HanPhotoApp.Framework.GetString("IDS_Processing"), "", pos, null, false);
		}

		public void SetfnLoadSignal(bool signal)
		{
			HanPhotoAppModule.HanPhotoSimpleAdjustSite simpleSite = new HanPhotoAppModule.HanPhotoSimpleAdjustSite(HanPhotoApp.Instance.PhotoEngineSite);
			simpleSite.SetfnLoadSignal(signal);
		}
	}
}

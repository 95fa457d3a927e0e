/*
 * Stores a preset, step and check flag, and applies that adjustment through its own simple-adjust
 * site when the progress dialog calls Run. One lock covers both Run and Dispose. After disposal,
 * Run only disposes the inner site. Cancelling is reported as unsupported.
 */
namespace HanPhoto
{
	using HanPhotoAppModule;
	using Talretec.Controls;
	using static Talretec.Controls.ProgressDlg;
	using System;

	class HanPhotoSimpleAdjustProgressSite : IProgressEngineSite, IDisposable
	{
		Engine engine;
		Engine Engine
		{
			get { return engine; }
			set { engine = value; }
		}

		private int preset;
		private int Preset
		{
			get
			{
				return preset;
			}
			set
			{
				preset = value;
			}
		}

		private int step;
		private int Step
		{
			get
			{
				return step;
			}
			set
			{
				step = value;
			}
		}

		private bool check;
		private bool Check
		{
			get
			{
				return check;
			}
			set
			{
				check = value;
			}
		}

		/// <summary>
		/// Built during construction from the app's engine site, so the shared PhotoEngineSite must
		/// be obtainable at that point.
		/// </summary>
		HanPhotoAppModule.HanPhotoSimpleAdjustSite simpleSite = new HanPhotoAppModule.HanPhotoSimpleAdjustSite(HanPhotoApp.Instance.PhotoEngineSite);

		/// <summary>
		/// With no arguments this means preset 0, step 0 and an unchecked flag.
		/// </summary>
		public HanPhotoSimpleAdjustProgressSite(Engine engine, int preset = 0, int step = 0, bool check = false)
		{
			Engine = engine;
			Preset = preset;
			Step = step;
			Check = check;
		}

		private object thisLock = new object();

		private bool disposed = false;
		public bool Disposed
		{
			get
			{
				lock (thisLock)
				{
					return disposed;
				}
			}
			set
			{
				lock (thisLock)
				{
					disposed = value;
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Clearing Engine means a later Cancel would throw.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (Disposed)
				return;

			lock (thisLock)
			{
				if (disposing)
				{
					Engine = null;
				}
			}

			Disposed = true;
		}

		private int id;
		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		bool IProgressEngineSite.IsSupportCancel()
		{
			return false;
		}
		void IProgressEngineSite.Cancel()
		{
			Engine.Framework.ProgressDlg(Id, "진행 취소중입니다.", "도움말", -2, null, false);
		}
		/// <summary>
		/// The adjustment runs entirely under the lock, so a concurrent Dispose waits until it
		/// completes.
		/// </summary>
		IntPtr IProgressEngineSite.Run()
		{
			lock (thisLock)
			{
				if (Disposed)
				{
					simpleSite.Dispose();
					return IntPtr.Zero;
				}

				simpleSite.Adjust(Preset, Step, Check);
			}
			return IntPtr.Zero;
		}
		void IProgressEngineSite.Complete(IntPtr param)
		{
		}
	}
}

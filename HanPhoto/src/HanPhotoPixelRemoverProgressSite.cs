/*
 * Stores the caller's pixel and alpha-mask pointers, the rectangle and the stride, then runs pixel
 * removal on them when the progress dialog calls Run. One lock covers both Run and Dispose. Once
 * disposed, Run only disposes the inner removal site and returns. Cancelling is reported as
 * unsupported.
 */
namespace HanPhoto
{
	using System;

	using Talretec.Controls;
	using static Talretec.Controls.ProgressDlg;

	class HanPhotoPixelRemoverProgressSite : IProgressEngineSite, IDisposable
	{
		Engine engine;
		Engine Engine
		{
			get { return engine; }
			set { engine = value; }
		}

		private IntPtr pBits;
		private IntPtr PBits
		{
			get
			{
				return pBits;
			}
			set
			{
				pBits = value;
			}
		}

		private IntPtr pAlphaMask;
		private IntPtr PAlphaMask
		{
			get
			{
				return pAlphaMask;
			}
			set
			{
				pAlphaMask = value;
			}
		}

		private int x;
		private int X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}

		private int y;
		private int Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}

		private int width;
		private int Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		private int height;
		private int Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		private int stride;
		private int Stride
		{
			get
			{
				return stride;
			}
			set
			{
				stride = value;
			}
		}

		/// <summary>
		/// Built during construction from the app's engine site, so the singleton's PhotoEngineSite
		/// is created here if it does not exist yet.
		/// </summary>
		HanPhotoAppModule.HanPhotoPixelRemoverSite pixelRemoverSite = new HanPhotoAppModule.HanPhotoPixelRemoverSite(HanPhotoApp.Instance.PhotoEngineSite);

		/// <summary>
		/// Only the pointer values are stored. The caller must keep both buffers alive until Run
		/// has finished.
		/// </summary>
		public HanPhotoPixelRemoverProgressSite(Engine engine, IntPtr p, IntPtr pAlphaMask, int x, int y, int width, int height, int stride)
		{
			Engine = engine;
			PBits = p;
			PAlphaMask = pAlphaMask;
			X = x;
			Y = y;
			Width = width;
			Height = height;
			Stride = stride;
		}

		/// <summary>
		/// Guards disposed and the whole of Run, so Dispose from another thread waits for a running
		/// removal to finish.
		/// </summary>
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
		/// The C# lock is re-entrant, so the Disposed accessors can lock again inside this block on
		/// the same thread.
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
		/// <summary>
		/// Read by Cancel and by HanPhotoPixelRemover.PixelRemoverProgressDlg to address the
		/// dialog. Nothing in this class sets it.
		/// </summary>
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
			// Updates the dialog with this Id, fixed texts and position -2.
			Engine.Framework.ProgressDlg(Id, "진행 취소중입니다.", "도움말", -2, null, false);
		}
		/// <summary>
		/// Returns IntPtr.Zero in both cases, so no result reaches Complete.
		/// </summary>
		IntPtr IProgressEngineSite.Run()
		{
			lock (thisLock)
			{
				if (Disposed)
				{
					pixelRemoverSite.Dispose();
					return IntPtr.Zero;
				}

				pixelRemoverSite.RemovePixel(PBits, PAlphaMask, X, Y, Width, Height, Stride);
			}
			return IntPtr.Zero;
		}
		void IProgressEngineSite.Complete(IntPtr param)
		{
		}
	}
}

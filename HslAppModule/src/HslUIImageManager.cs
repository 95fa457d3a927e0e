/*
 * Exposes bitmaps and picture settings from the native UI image manager that belongs to a frame
 * proxy. The manager is not cached. Every call goes through GetNative, which walks from the held
 * HslFrameProxy to its native frame and then to the manager through Module1.dki. If any link is
 * missing, the method returns IntPtr.Zero, false or -1 without calling into native code. Bitmap
 * methods return the raw native HBITMAP as an IntPtr.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
	public partial class HslUIImageManager : IDisposable
	{
		/// <summary>
		/// frame may be null, in which case every method returns its fallback value.
		/// </summary>
		public HslUIImageManager(HslFrameProxy frame)
		{
			this.m_Frame = frame;
		}

		/// <summary>
		/// Once the frame reference is dropped, GetNative returns null, so all later calls return
		/// fallbacks.
		/// </summary>
		private void ReleaseManagedResources()
		{
			this.m_Frame = null;
		}

		private void ReleaseNativeResources()
		{
		}

		public unsafe IntPtr GetPageThumbnail(int pageIndex, int width, int height, [MarshalAs(UnmanagedType.U1)] bool isFrame)
		{
			CHslUIImageManager* native = this.GetNative();
			if (native == null)
			{
				return IntPtr.Zero;
			}
			HBITMAP__* bitmap = Module1.dkp(native, pageIndex, width, height, isFrame);
			// A null bitmap maps to IntPtr.Zero, so callers test a single value for failure.
			return (bitmap != null) ? new IntPtr((void*)bitmap) : IntPtr.Zero;
		}

		public unsafe IntPtr GetHeaderFooterThumbnail(int activeIndex, int width, int height, [MarshalAs(UnmanagedType.U1)] bool isHeader, [MarshalAs(UnmanagedType.U1)] bool isFooter, [MarshalAs(UnmanagedType.U1)] bool isSlideNum, [MarshalAs(UnmanagedType.U1)] bool dateTime)
		{
			CHslUIImageManager* native = this.GetNative();
			if (native == null)
			{
				return IntPtr.Zero;
			}
			HBITMAP__* bitmap = Module1.dko(native, activeIndex, width, height, isHeader, isFooter, isSlideNum, dateTime);
			return (bitmap != null) ? new IntPtr((void*)bitmap) : IntPtr.Zero;
		}

		public unsafe IntPtr GetBulletImagePtr(int width, int height)
		{
			CHslUIImageManager* native = this.GetNative();
			if (native == null)
			{
				return IntPtr.Zero;
			}
			HBITMAP__* bitmap = Module1.dkm(native, width, height);
			return (bitmap != null) ? new IntPtr((void*)bitmap) : IntPtr.Zero;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool ContainsBackgroundImage()
		{
			CHslUIImageManager* native = this.GetNative();
			return native != null && Module1.dkk(native);
		}

		/// <summary>
		/// actionID is cast to uint, so a negative id reaches native code as a large value; for
		/// example, -1 becomes 4294967295.
		/// </summary>
		public unsafe int GetPictureEffectPresetIndex(int actionID)
		{
			CHslUIImageManager* native = this.GetNative();
			return (native != null) ? Module1.dkj(native, (uint)actionID) : -1;
		}

		/// <summary>
		/// Both links are resolved on every call, so a frame that gains or loses its native object
		/// is seen immediately.
		/// </summary>
		private unsafe CHslUIImageManager* GetNative()
		{
			HslFrameProxy frame = this.m_Frame;
			if (frame == null)
			{
				return null;
			}
			CHslFrame* nativeFrame = frame.GetNativeFrame();
			return (nativeFrame != null) ? Module1.dki(nativeFrame) : null;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseManagedResources();
			}
			else
			{
				this.ReleaseNativeResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private HslFrameProxy m_Frame;
	}
}

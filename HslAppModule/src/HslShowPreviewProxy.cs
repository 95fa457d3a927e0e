/*
 * Wraps a native show-page-preview frame pointer and forwards page queries and UI settings to
 * Module1 routines while that pointer is set. When it is null, each call returns a fallback
 * instead: false, 0 or -1. The constructor leaves every pointer null, so the frame must be
 * supplied through InitNative before queries return real values. On disposal the native site proxy
 * is freed first and the frame pointer is then passed to Module1.diw. Each release step nulls its
 * field, so a repeated Dispose does nothing further.
 */
using BrineVo;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
	public partial class HslShowPreviewProxy : IHslUpdateThumbnailSiteCli, IDisposable
	{
		public unsafe HslShowPreviewProxy()
		{
			this.m_Native = null;
			this.m_Site = null;
			this.m_NativeSite = null;
		}

		private void ReleaseAllResources()
		{
			this.m_Site = null;
			this.ReleaseNativeResources();
		}

		/// <summary>
		/// The site proxy is released before the frame. Each field is nulled after its release, so
		/// a second call skips both blocks.
		/// </summary>
		private unsafe void ReleaseNativeResources()
		{
			this.FreeUnManagedResource();
			CHslShowPagePreviewFrame* native = this.m_Native;
			if (native != null)
			{
				Module1.diw(native, 0);
				this.m_Native = null;
			}
		}

		/// <summary>
		/// Each Is* query returns false without a native frame, so false means either that the flag
		/// is clear or that no frame is set. pageIndex goes to native code without a range check.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool IsDelayLoad([MarshalAs(UnmanagedType.I4)] int pageIndex)
		{
			CHslShowPagePreviewFrame* native = this.m_Native;
			return native != null && Module1.diu(native, pageIndex);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool IsHideSlide([MarshalAs(UnmanagedType.I4)] int pageIndex)
		{
			CHslShowPagePreviewFrame* native = this.m_Native;
			return native != null && Module1.dit(native, pageIndex);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool IsAnimationTransition([MarshalAs(UnmanagedType.I4)] int pageIndex)
		{
			CHslShowPagePreviewFrame* native = this.m_Native;
			return native != null && Module1.dis(native, pageIndex);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool IsEditedSlide([MarshalAs(UnmanagedType.I4)] int pageIndex)
		{
			CHslShowPagePreviewFrame* native = this.m_Native;
			return native != null && Module1.diq(native, pageIndex);
		}

		/// <summary>
		/// These four return fixed values whatever pageIndex or pageGuid is given, with -1 as the
		/// no-page index. Being virtual, a subclass can override them.
		/// </summary>
		public virtual string GetAutoTransitionTime([MarshalAs(UnmanagedType.I4)] int pageIndex)
		{
			return "";
		}

		public virtual string GetThumbnailImagePath([MarshalAs(UnmanagedType.I4)] int pageIndex)
		{
			return "";
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsPreserveMaster([MarshalAs(UnmanagedType.I4)] int pageIndex)
		{
			return false;
		}

		public virtual int GetMasterPageIndex(string pageGuid)
		{
			return -1;
		}

		public unsafe CHslShowPagePreviewFrame* GetNativeShowPreview()
		{
			return this.m_Native;
		}

		/// <summary>
		/// The stored pointer is the one ReleaseNativeResources later passes to Module1.diw.
		/// </summary>
		public unsafe void InitNative(CHslShowPagePreviewFrame* native)
		{
			this.m_Native = native;
		}

		public IHslShowPreviewSiteCli GetShowPreviewSite()
		{
			return this.m_Site;
		}

		public void FreeManagedResource()
		{
			this.m_Site = null;
		}

		/// <summary>
		/// This is public and also runs inside ReleaseNativeResources. Nulling the field makes
		/// repeated calls no-ops, which avoids calling Module1.bzw and delete twice on the same
		/// site proxy.
		/// </summary>
		public unsafe void FreeUnManagedResource()
		{
			HslShowPreviewSiteProxy* nativeSite = this.m_NativeSite;
			if (nativeSite != null)
			{
				Module1.bzw(nativeSite);
				Module1.delete((void*)nativeSite, 8U);
				this.m_NativeSite = null;
			}
		}

		/// <summary>
		/// With no frame there are 0 pages and the current index is -1, so callers can read -1 as
		/// "no page".
		/// </summary>
		public unsafe int GetPageCount()
		{
			CHslShowPagePreviewFrame* native = this.m_Native;
			return (native != null) ? Module1.dik(native) : 0;
		}

		public unsafe int GetCurrentPageIndex()
		{
			CHslShowPagePreviewFrame* native = this.m_Native;
			return (native != null) ? Module1.dij(native) : -1;
		}

		public unsafe void SetUIFixedClick([MarshalAs(UnmanagedType.U1)] bool bFixed)
		{
			CHslShowPagePreviewFrame* native = this.m_Native;
			if (native != null)
			{
				Module1.dii(native, bFixed);
			}
		}

		/// <summary>
		/// Both a frame and a non-zero window handle are needed. If either is missing, the method
		/// returns false without calling Module1.dih.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetChildPreviewFrame([MarshalAs(UnmanagedType.SysInt)] IntPtr appPreview)
		{
			return this.m_Native != null && !(appPreview == IntPtr.Zero) && Module1.dih(this.m_Native, (HWND__*)appPreview.ToPointer());
		}

		/// <summary>
		/// Only the disposing path clears the managed site reference. The other path touches native
		/// pointers only, because other managed objects may no longer be usable then.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseAllResources();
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

		private unsafe CHslShowPagePreviewFrame* m_Native;

		private IHslShowPreviewSiteCli m_Site;

		private unsafe HslShowPreviewSiteProxy* m_NativeSite;

		private HslFrameProxy m_Frame;
	}
}

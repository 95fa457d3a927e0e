/*
 * Wraps a native workspace manager pointer handed in at construction and exposes four of its
 * workspace items. Each getter wraps its item in a new HslWSItem on every call. When the pointer
 * is null, including after disposal, the getters return null instead. Disposal passes the manager
 * to Module1.dtw and then releases the native UI site through cgv and delete, nulling each field
 * so a repeated Dispose changes nothing. The disposing path also drops the managed site reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
	public class HslWorkspaceManager : IDisposable
	{
		public unsafe HslWorkspaceManager(CHslWorkspaceManager* native)
		{
			this.m_Native = native;
			this.m_NativeSite = null;
			this.m_Site = null;
		}

		private void ReleaseAllResources()
		{
			this.m_Site = null;
			this.ReleaseNativeResources();
		}

		/// <summary>
		/// The manager is released before the UI site, and each field is nulled after its own
		/// release.
		/// </summary>
		private unsafe void ReleaseNativeResources()
		{
			CHslWorkspaceManager* native = this.m_Native;
			if (native != null)
			{
				Module1.dtw(native, 0);
				this.m_Native = null;
			}
			CHslWorkspaceUISite* nativeSite = this.m_NativeSite;
			if (nativeSite != null)
			{
				Module1.cgv(nativeSite);
				Module1.delete((void*)nativeSite, 8U);
				this.m_NativeSite = null;
			}
		}

		/// <summary>
		/// Because a new wrapper is built per call, two calls return distinct HslWSItem objects
		/// over whatever pointer Module1.dtv yields.
		/// </summary>
		public unsafe HslWSItem GetAnimationBase()
		{
			CHslWorkspaceManager* native = this.m_Native;
			return (native != null) ? new HslWSItem(Module1.dtv(native)) : null;
		}

		public unsafe HslWSItem GetUserCatalog()
		{
			CHslWorkspaceManager* native = this.m_Native;
			return (native != null) ? new HslWSItem(Module1.dtu(native)) : null;
		}

		public unsafe HslWSItem GetSelectObjectBase()
		{
			CHslWorkspaceManager* native = this.m_Native;
			return (native != null) ? new HslWSItem(Module1.dtt(native)) : null;
		}

		public unsafe HslWSItem GetCommentBase()
		{
			CHslWorkspaceManager* native = this.m_Native;
			return (native != null) ? new HslWSItem(Module1.dts(native)) : null;
		}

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

		private unsafe CHslWorkspaceManager* m_Native;

		private unsafe CHslWorkspaceUISite* m_NativeSite;

		private IHslWorkspaceSite m_Site;
	}
}

/*
 * Disposes a font helper that holds a native text font helper pointer and a marker. Disposing
 * clears the marker and then calls ReleaseNativeFontHelper, while the non-disposing path calls
 * only ReleaseNativeFontHelper.
 */
using BrineVo;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
	public partial class HslTextFontHelper : IDisposable
	{
		private void ReleaseAllResources()
		{
			this.m_Marker = null;
			this.ReleaseNativeFontHelper();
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
				this.ReleaseNativeFontHelper();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private unsafe CHslTextFontHelper* m_NativeTextFontHelper;

		private HslMarker m_Marker;
	}
}

/*
 * Carries a raw native shell item pointer between managed callers and the cloud service wrapper,
 * and returns it unchanged from GetNative. Disposing frees nothing: both helper methods are empty,
 * so the pointer is never deleted here.
 */
using System;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

namespace BrineVo
{
    public class VfsShellPidlProxy : IDisposable
    {
        unsafe ITalretecVfsShellPidl* m_Native;

        public unsafe VfsShellPidlProxy(ITalretecVfsShellPidl* native)
        {
            m_Native = native;
        }

        void DisposeManaged()
        {
        }

        void DisposeClass()
        {
        }

        public unsafe ITalretecVfsShellPidl* GetNative()
        {
            return m_Native;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeManaged();
            }
            else
            {
                DisposeClass();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

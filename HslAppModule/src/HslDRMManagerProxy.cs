/*
 * Provides a shared HslDRMManagerProxy through GetInstance, which creates it on the first call and
 * returns the same object afterwards. It holds no native state, so its disposal helpers do
 * nothing. Disposing does not reset the shared instance, so GetInstance keeps returning it.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public partial class HslDRMManagerProxy : IDisposable
    {
        public HslDRMManagerProxy() { }

        private void Destroy() { }
        static HslDRMManagerProxy s_instance = null;

        private void ReleaseNative() { }

        public static HslDRMManagerProxy GetInstance()
        {
            if (s_instance == null)
            {
                s_instance = new HslDRMManagerProxy();
            }
            return s_instance;
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                this.ReleaseNative();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

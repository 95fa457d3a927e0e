/*
 * Holds a pointer to a native object manager interface without exposing it publicly: the accessor
 * is private and the only public operation is Dispose. Disposing in either mode just clears the
 * pointer and never releases the native object, whose lifetime stays with its creator.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public class HslAxObjectManagerProxy : IDisposable
    {
        /// <summary>
        /// Stores the interface pointer as given; null is accepted.
        /// </summary>
        public unsafe HslAxObjectManagerProxy(IHslAxObjectManager* native) { m_Native = native; }

        private unsafe void Destroy()
        {    
            if (this.m_Native != null)
            {
                this.m_Native = null;
            }
        }

        private unsafe void ReleaseNative()
        {
            if (this.m_Native != null)
            {
                this.m_Native = null;
            }
        }
        
        /// <summary>
        /// Private, so the raw interface is reachable only from inside this class.
        /// </summary>
        private unsafe IHslAxObjectManager *GetNative()
        {
            return this.m_Native;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (this.m_Native != null)
                {
                    this.m_Native = null;
                }
            }
            else
            {
                if (this.m_Native != null)
                {
                    this.m_Native = null;
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe IHslAxObjectManager *m_Native;
    }
}

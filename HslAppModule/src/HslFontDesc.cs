/*
 * Owns a native font description. Disposal in either mode deletes it through Delete.Call and
 * clears the pointer, so later releases do nothing.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public class HslFontDesc : IDisposable
    {
        /// <summary>
        /// Takes ownership of the given pointer; null is allowed and makes release a no-op.
        /// </summary>
        public unsafe HslFontDesc(tagFONTDESC *native) { m_Native = native; }

        private void Destroy()
        {
            this.ReleaseNative();
        }
        private unsafe void ReleaseNative()
        {  
            tagFONTDESC *fontDesc = this.m_Native;
            if (fontDesc != null)
            {
                Delete.Call((byte *)fontDesc);
                this.m_Native = null;
            }
        }
        
        /// <summary>
        /// Returns the raw pointer without transferring ownership; it becomes invalid once this
        /// object is disposed.
        /// </summary>
        public unsafe tagFONTDESC *GetNative()
        {
            return this.m_Native;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseNative();
            }
            else
            {
                this.ReleaseNative();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private unsafe tagFONTDESC *m_Native;
    }
}

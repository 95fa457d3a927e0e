using System;

namespace HclAppModule
{
    /// <summary>
    /// The workbook of a frame: the document part of the native frame.
    /// </summary>
    public partial class HclDocProxy : IDisposable
    {
        HclFrameProxy m_Frame;

        public HclDocProxy(HclFrameProxy frame)
        {
            m_Frame = frame;
        }

        unsafe CHclFrame* GetNative()
        {
            HclFrameProxy frame = m_Frame;
            return frame == null ? null : frame.GetNativeFrame();
        }

        /// <summary>
        /// The native frame that holds the document, for calls that hand it to the engine.
        /// </summary>
        public unsafe IntPtr GetNativePointer()
        {
            return (IntPtr)GetNative();
        }

        public HclFrameProxy GetFrame()
        {
            return m_Frame;
        }

        protected virtual void Dispose(bool disposing)
        {
            m_Frame = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

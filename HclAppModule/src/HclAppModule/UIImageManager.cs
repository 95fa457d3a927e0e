/*
 * UIImageManager reaches the native image manager by walking from its HclFrameProxy to the native
 * frame. PaperInfo is a plain holder of a paper name, number and size. Both types dispose only by
 * clearing references, so after disposal GetNative finds no frame and returns null.
 */
using System;
using System.Windows;

namespace HclAppModule
{

    public partial class UIImageManager : IDisposable
    {
        HclFrameProxy m_Frame;

        public UIImageManager(HclFrameProxy frame)
        {
            m_Frame = frame;
        }

        #region Dispose Pattern..

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
            {
                DisposeUnmanaged();
            }
        }

        private void DisposeManaged()
        {
            m_Frame = null;
        }

        private void DisposeUnmanaged()
        {
            m_Frame = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        // --- --- ---
        unsafe HclUIImageManager* GetNative()
        {
            // Returns null when disposal has cleared the frame or the frame has no native object,
            // so callers must check the result before dereferencing it.
            CHclFrame* native = null;
            var frame = m_Frame;
            if (frame == null)
                return null;

            native = frame.GetNativeFrame();
            if (native == null)
                return null;

            return native->GetUIImageManager();
        }

    }


    public class PaperInfo : IDisposable
    {
        public string name;
        public int number;
        public Size size;

        #region Dispose Pattern..

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                DisposeManaged();
            else
            {
                DisposeUnmanaged();
            }
        }

        private void DisposeManaged()
        {
            // Only the name reference is cleared; number and size keep their values.
            name = null;
        }

        private void DisposeUnmanaged()
        {
            name = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

using System;

namespace HanPhotoAppModule
{
    /// <summary>
    /// The transparency part of the photo engine: makes the pixels like the picked one
    /// transparent, with the engine's tolerance, feather and contiguous settings.
    /// </summary>
    public unsafe class HanPhotoPixelRemoverSite : IDisposable
    {
        unsafe CHanPhotoPixelRemover* m_Native;

        public HanPhotoPixelRemoverSite(HanPhotoEngineSite engineSite)
        {
            m_Native = null;
            if (engineSite != null && engineSite.GetNative() != null)
                m_Native = CHanPhotoPixelRemover.Create(engineSite.GetNative());
        }

        #region Dispose Pattern..

        protected virtual void Dispose(bool disposing)
        {
            if (m_Native != null)
            {
                CHanPhotoPixelRemover.Destroy(m_Native);
                m_Native = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~HanPhotoPixelRemoverSite()
        {
            Dispose(false);
        }

        #endregion

        public void RemovePixel(IntPtr p, IntPtr pAlphaMask, int x, int y, int width, int height, int stride)
        {
            if (m_Native != null)
                m_Native->RemovePixel(p, pAlphaMask, x, y, width, height, stride);
        }
    }
}

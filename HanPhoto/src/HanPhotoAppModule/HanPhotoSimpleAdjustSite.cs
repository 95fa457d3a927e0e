/*
 * Wraps a native simple-adjust object that is created from the engine site's native pointer. Each
 * method forwards to that object. When there is no native object, because the site or its pointer
 * was null or the object was freed, a method does nothing or returns false or 0. Dispose or the
 * finalizer frees the object once.
 */
using System;

namespace HanPhotoAppModule
{
    /// <summary>
    /// The simple-adjust part of the photo engine: presets with steps, their thumbnails, and the
    /// signal that the thumbnails must be made again.
    /// </summary>
    public unsafe class HanPhotoSimpleAdjustSite : IDisposable
    {
        unsafe CHanPhotoSimpleAdjust* m_Native;

        public HanPhotoSimpleAdjustSite(HanPhotoEngineSite engineSite)
        {
            m_Native = null;
            if (engineSite != null && engineSite.GetNative() != null)
                m_Native = CHanPhotoSimpleAdjust.Create(engineSite.GetNative());
        }

        #region Dispose Pattern..

        protected virtual void Dispose(bool disposing)
        {
            if (m_Native != null)
            {
                CHanPhotoSimpleAdjust.Destroy(m_Native);
                // Clearing the pointer makes a repeated Dispose skip Destroy and turns later calls
                // into no-ops.
                m_Native = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The native object is already freed here, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        ~HanPhotoSimpleAdjustSite()
        {
            Dispose(false);
        }

        #endregion

        public void Init()
        {
            if (m_Native != null)
                m_Native->Init();
        }

        public bool GetfnLoadSignal()
        {
            return m_Native != null ? m_Native->GetfnLoadSignal() : false;
        }

        public void SetfnLoadSignal(bool signal)
        {
            if (m_Native != null)
                m_Native->SetfnLoadSignal(signal);
        }

        public void LoadSimpleAdjust()
        {
            if (m_Native != null)
                m_Native->LoadSimpleAdjust();
        }

        /// <summary>
        /// Fills a 56 x 46 32-bit ARGB buffer with the thumbnail of the preset at the step.
        /// </summary>
        public void GetThumbnail(IntPtr buffer, int preset, int step)
        {
            if (m_Native != null)
                m_Native->GetThumbnail(buffer, preset, step);
        }

        public void Adjust(int preset, int step, bool check)
        {
            if (m_Native != null)
                m_Native->Adjust(preset, step, check);
        }

        public int GetStepValue(int preset)
        {
            // With no native object this returns 0, which looks the same as a real step of 0.
            return m_Native != null ? m_Native->GetStepValue(preset) : 0;
        }
    }
}

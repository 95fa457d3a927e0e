/*
 * Owns a native frame-view site object for managed code and frees it at most once, whether Dispose
 * is called or the finalizer runs. Both branches of Dispose(bool) go to freeResource, which
 * disposes and deletes the native object and then clears the pointer. GetFrameNativeSite hands out
 * that raw pointer, which is null after release, so callers must not keep it past Dispose.
 */
using System;

using BriraTor;

namespace HwordAppModule
{
    public partial class HwordFrameViewProxy : IDisposable
    {
        private IHwordFrameViewSiteProxy m_Site = null;
        private unsafe HwordFrameViewSiteProxy* m_NativeSite = null;
       
        public HwordFrameViewProxy()
        {
        }

        ~HwordFrameViewProxy()
        {
            this.Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                freeResource();
            }
            else
            {
                freeResource();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        unsafe public HwordFrameViewSiteProxy* GetFrameNativeSite()
        {
            return m_NativeSite;
        }

        private unsafe void freeResource()
        {
            // The pointer is reset to null after delete, so a second call (Dispose followed by
            // Dispose, or by the finalizer) does nothing.
            if (m_NativeSite != null)
            {
                m_NativeSite->Dispose();
                delete(m_NativeSite);
                m_NativeSite = null;
            }
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// The print preview of the frame: the native preview draws the pages of the workbook in a
    /// child window and calls the managed host back through its site.
    /// </summary>
    public partial class HclPreviewProxy
    {
        /// <summary>Creates the native preview in the parent window; returns its window.</summary>
        public unsafe IntPtr InitNativeView(IntPtr hwndParent, int x, int y, IHclPreviewSiteCli site)
        {
            CHclFrame* frame = m_Frame != null ? m_Frame.GetNativeFrame() : null;
            if (frame == null)
                return IntPtr.Zero;
            if (m_NativeSite == null)
            {
                HclPreviewSiteProxy* nativeSite = (HclPreviewSiteProxy*)Module1.@new(16u);
                if (nativeSite != null)
                {
                    *nativeSite = default(HclPreviewSiteProxy);
                    nativeSite->site = ((IntPtr)GCHandle.Alloc(site)).ToInt32();
                }
                m_NativeSite = nativeSite;
            }
            m_Native = Module1.HclCreatePreview(frame, (void*)hwndParent, x, y, m_NativeSite);
            return m_Native != null ? (IntPtr)m_Native->GetWindow() : IntPtr.Zero;
        }

        public unsafe void Destroy()
        {
            if (m_Native != null)
            {
                Module1.HclDestroyPreview(m_Native);
                m_Native = null;
            }
        }

        public unsafe void SetFocus()
        {
            if (m_Native != null)
                m_Native->SetFocus();
        }

        public unsafe void SetViewScroll(IHclViewScrollSiteCli viewScroll)
        {
            if (m_NativeViewScrollSite != null)
            {
                Module1._HclFrameProxy_HclViewScrollSiteProxy_Finalizing(m_NativeViewScrollSite);
                Module1.delete(m_NativeViewScrollSite, 8u);
                m_NativeViewScrollSite = null;
            }
            if (viewScroll != null)
            {
                HclViewScrollSiteProxy* scroll = (HclViewScrollSiteProxy*)Module1.@new(8u);
                if (scroll != null)
                    scroll->site = ((IntPtr)GCHandle.Alloc(viewScroll)).ToInt32();
                m_NativeViewScrollSite = scroll;
            }
            if (m_Native != null)
                m_Native->SetViewScroll((IHclViewScroll*)m_NativeViewScrollSite);
        }

        /// <summary>Scrolls the pages: vertically or horizontally, to pos, by the scroll command.</summary>
        public unsafe void OnScroll(bool isVert, int pos, int commandType)
        {
            if (m_Native != null)
                m_Native->OnScroll(isVert, commandType, pos);
        }
    }
}

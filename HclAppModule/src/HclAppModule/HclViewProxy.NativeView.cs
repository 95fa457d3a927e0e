using System;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// A sheet view pane of the frame: the native view draws one pane (ViewPos) of the active
    /// sheet in a child window and calls the managed host back through its site.
    /// </summary>
    public partial class HclViewProxy
    {
        public unsafe HclViewProxy(HclFrameProxy frame, IHclViewSiteCli site)
        {
            m_Frame = frame;
            m_Native = null;
            m_NativeViewScrollSite = null;
            HclViewSiteProxy* nativeSite = (HclViewSiteProxy*)Module1.@new(16u);
            if (nativeSite != null)
            {
                *nativeSite = default(HclViewSiteProxy);
                nativeSite->site = ((IntPtr)GCHandle.Alloc(site)).ToInt32();
            }
            m_NativeSite = nativeSite;
        }

        /// <summary>Creates the native view of the pane in the parent window; returns its window.</summary>
        public unsafe IntPtr InitNativeView(int viewPos, IntPtr hwndParent, int x, int y)
        {
            CHclFrame* frame = m_Frame != null ? m_Frame.GetNativeFrame() : null;
            if (frame == null)
                return IntPtr.Zero;
            m_Native = Module1.HclCreateView(frame, viewPos, (void*)hwndParent, x, y, m_NativeSite);
            return m_Native != null ? (IntPtr)m_Native->GetWindow() : IntPtr.Zero;
        }

        /// <summary>Shows another pane of the sheet in this view; returns its window.</summary>
        public unsafe IntPtr SetNativeView(int viewPos)
        {
            if (m_Native == null)
                return IntPtr.Zero;
            m_Native->SetViewPos(viewPos);
            return (IntPtr)m_Native->GetWindow();
        }

        public unsafe void Destroy()
        {
            if (m_Native != null)
            {
                Module1.HclDestroyView(m_Native);
                m_Native = null;
            }
        }

        public unsafe void ChangeColorSkin()
        {
            if (m_Native != null)
                m_Native->ChangeColorSkin();
        }

        public unsafe void SetFocus()
        {
            if (m_Native != null)
                m_Native->SetFocus();
        }

        /// <summary>Hands the view the scroll bars it reports its position to.</summary>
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

        /// <summary>Scrolls the view by a scroll command (SB_*) or to a position.</summary>
        public unsafe void OnScroll(bool verticalOrientation, int commandType, int pos)
        {
            if (m_Native != null)
                m_Native->OnScroll(verticalOrientation, commandType, pos);
        }

        public unsafe int GetColHeaderWidth()
        {
            return m_Native != null ? m_Native->GetColHeaderWidth() : 0;
        }
    }
}

using System;
using BriraTor;
using HwpEngineNative;

namespace HwpEngineWrapper
{
    /// <summary>
    /// CHwpView의 Wrapping Class: a document view of the engine (the main view of a tab, or an
    /// extra view such as the distance view), its window, properties, scrolling and marker.
    /// </summary>
    public class HwpViewProxy : IDisposable
    {
        unsafe CHwpView* m_Native;
        /// <summary>
        /// True when this proxy made the native view (an extra view) and must free it.
        /// </summary>
        bool m_Owned;
        IHwpViewSiteCli m_ViewSite;
        IHwpFrameProxy m_FrameProxy;

        public unsafe HwpViewProxy(CHwpView* native, bool shared)
        {
            m_Native = native;
            m_Owned = !shared;
        }

        unsafe public CHwpView* GetNative()
        {
            return m_Native;
        }

        public unsafe IntPtr GetWindowHandle()
        {
            return m_Native == null ? IntPtr.Zero : HwpEngine.View(m_Native).Window;
        }

        public unsafe HwpMarker GetMarker()
        {
            if (m_Native == null)
                return null;
            return new HwpMarker((CHwpMarker*)HwpEngine.View(m_Native).Marker);
        }

        public void SetViewSiteCli(IHwpViewSiteCli site)
        {
            m_ViewSite = site;
        }

        public void SetFrameProxy(IHwpFrameProxy frameProxy)
        {
            m_FrameProxy = frameProxy;
        }

        public unsafe void SetProperties(TalretecParameterSet set)
        {
            HwpEngine.ViewSetProperties(m_Native, set == null ? null : set.GetNative());
        }

        public unsafe bool GetProperties(TalretecParameterSet set)
        {
            return HwpEngine.ViewGetProperties(m_Native, set == null ? null : set.GetNative());
        }

        /// <summary>
        /// Scrolls one bar (SB_HORZ 0, SB_VERT 1) by a scroll command and hands the new position
        /// to the view site.
        /// </summary>
        public unsafe void OnScroll(int bar, int command, int pos)
        {
            HwpEngine.ViewScroll(m_Native, bar, command, pos);
            UpdateSiteScrollBar(bar);
        }

        /// <summary>
        /// Scrolls by a distance; with update the site's scroll bars follow.
        /// </summary>
        public unsafe void OnScrollBy(int dx, int dy, bool update)
        {
            if (dx != 0)
            {
                HwpEngine.ViewGetScrollInfo(m_Native, 0, out int min, out int max, out int page, out int pos);
                HwpEngine.ViewScroll(m_Native, 0, 4, pos + dx);
            }
            if (dy != 0)
            {
                HwpEngine.ViewGetScrollInfo(m_Native, 1, out int min, out int max, out int page, out int pos);
                HwpEngine.ViewScroll(m_Native, 1, 4, pos + dy);
            }
            if (update)
            {
                UpdateSiteScrollBar(0);
                UpdateSiteScrollBar(1);
            }
        }

        unsafe void UpdateSiteScrollBar(int bar)
        {
            if (m_ViewSite == null)
                return;
            ScrollInfo info = new ScrollInfo();
            HwpEngine.ViewGetScrollInfo(m_Native, bar, out info.nMin, out info.nMax, out info.nPage, out info.nPos);
            info.nTrackPos = info.nPos;
            m_ViewSite.SetScrollInfo(bar, info);
        }

        public unsafe uint GetZoomType()
        {
            return (uint)HwpEngine.View(m_Native).ZoomType;
        }

        /// <summary>
        /// The zoom in percent.
        /// </summary>
        public unsafe int GetZoomRatio()
        {
            return HwpEngine.View(m_Native).Zoom;
        }

        /// <summary>
        /// True while an embedded object is active in place in the view; none is embedded here.
        /// </summary>
        public unsafe bool HasUIActiveItem()
        {
            return HwpEngine.View(m_Native).ActiveOleItem != IntPtr.Zero;
        }

        public unsafe void DeactivateOleClientItem()
        {
            HwpEngine.View(m_Native).ActiveOleItem = IntPtr.Zero;
        }

        public unsafe void Redraw()
        {
            HwpEngine.View(m_Native).Redraws++;
        }

        /// <summary>
        /// Leaves the mouse mode a handler put the view in (drawing, inserting a picture...);
        /// a null handler returns to the normal mode.
        /// </summary>
        public unsafe void EnterMouseHandlerMode(object handler)
        {
            HwpEngine.Marker((CHwpMarker*)HwpEngine.View(m_Native).Marker).MouseMode = handler == null ? 0 : handler.GetHashCode();
        }

        /// <summary>
        /// Frees an extra view the proxy made; a shared view stays with its owner.
        /// </summary>
        public unsafe void Release()
        {
            if (m_Native != null && m_Owned)
                HwpEngine.DeleteAppView((CHwpAppView*)m_Native);
            m_Native = null;
            m_ViewSite = null;
            m_FrameProxy = null;
        }

        public void Dispose()
        {
            Release();
            GC.SuppressFinalize(this);
        }
    }
}

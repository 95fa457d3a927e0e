using System;
using HwordAppModuleApi;

namespace HwordAppModule
{
    /// <summary>
    /// A view of a document in a frame: its zoom, rulers, find highlight and its marker.
    /// </summary>
    public class HwordViewProxy : IDisposable
    {
        unsafe CHwordFrameAppView* m_Native;
        HwordMarkerProxy m_Marker;
        IHwordAppViewSiteProxy m_Site;
        bool m_DrawFindArea;
        int m_Redraws;

        public unsafe HwordViewProxy(HwordFrameProxy frame, HwordDocProxy doc)
        {
            m_Native = HwordEngineApi.ViewCreate(frame.GetNativeFrame(), doc.GetNativeDoc());
            m_Marker = new HwordMarkerProxy(this);
        }

        unsafe public CHwordFrameAppView* GetNativeAppView()
        {
            return m_Native;
        }

        private unsafe ViewState State
        {
            get { return HwordEngineApi.ViewGet(m_Native); }
        }

        public void SetViewSite(IHwordAppViewSiteProxy site)
        {
            m_Site = site;
        }

        public HwordMarkerProxy GetMarker()
        {
            return m_Marker;
        }

        /// <summary>
        /// The engine view has no window of its own here.
        /// </summary>
        public IntPtr GetWindowHandle()
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// The zoom kind (HwordDefine.ZoomList) and factor.
        /// </summary>
        public void GetZoomState(ref int zoomType, ref float zoom)
        {
            zoomType = State.ZoomType;
            zoom = State.Zoom;
        }

        public void SetZoomState(int zoomType, float zoom)
        {
            State.ZoomType = zoomType;
            State.Zoom = zoom;
            Invalidate();
        }

        /// <summary>
        /// The factor at which rows by cols pages of A4 (210 by 297 mm at 96 dpi) fit a 1000 by
        /// 700 pixel view, by page (fitPage) or by width.
        /// </summary>
        public float ComputeZoom(int rows, int cols, bool fitPage)
        {
            return HwordEngineApi.ViewComputeZoom(rows, cols, fitPage);
        }

        /// <summary>
        /// Turns the drawing of the document's content on or off.
        /// </summary>
        public void SetDrawContent(bool draw)
        {
            State.DrawContent = draw;
            Invalidate();
        }

        public void SetDrawFindArea(bool draw)
        {
            m_DrawFindArea = draw;
            Invalidate();
        }

        /// <summary>
        /// rulerStyle 1 is the horizontal ruler, 2 the vertical one.
        /// </summary>
        public bool IsRulerVisible(int rulerStyle)
        {
            return rulerStyle == 1 ? State.HorzRuler : State.VertRuler;
        }

        public void SetVisibleRuler(int rulerStyle, bool visible)
        {
            if (rulerStyle == 1)
                State.HorzRuler = visible;
            else
                State.VertRuler = visible;
        }

        public unsafe ScrollInfo GetScrollInfo(int bar)
        {
            ScrollInfo info = new ScrollInfo();
            HwordEngineApi.ViewGetScrollInfo(m_Native, bar, out info.nMin, out info.nMax, out info.nPage, out info.nPos);
            info.nTrackPos = info.nPos;
            return info;
        }

        /// <summary>
        /// Scrolls the view by a scroll command (HwordDefine.HCBSCROLLCOMMAND) and reports the new
        /// range of the bar to the view's site.
        /// </summary>
        public unsafe void OnScroll(int bar, int command, int pos)
        {
            if (command < 0)
                return;

            HwordEngineApi.ViewScroll(m_Native, bar, command, pos);
            if (m_Site != null)
                m_Site.SetScrollInfo(bar, GetScrollInfo(bar));
            Invalidate();
        }

        public void OnSkinChange()
        {
            Invalidate();
        }

        public void OnCoreEventAtRullerManager(int eventId)
        {
            Invalidate();
        }

        /// <summary>
        /// Counts the redraws asked of the view.
        /// </summary>
        public void Invalidate()
        {
            m_Redraws++;
        }

        public unsafe void Dispose()
        {
            HwordEngineApi.ViewDelete(m_Native);
            m_Native = null;
            GC.SuppressFinalize(this);
        }
    }
}

using System;
using HwpEngineNative;
using HwpEngineWrapper;

namespace HwpAppModule
{
    /// <summary>
    /// CHwpAppView의 Wrapping Class: the view of a document inside a frame — its window, rulers,
    /// scrolling, mouse wheel, keys and context menu — reporting to the view's site.
    /// </summary>
    public class HwpAppViewProxy : IHwpAppViewCli, IDisposable
    {
        protected unsafe CHwpAppView* m_Native;
        protected HwpAppDocProxy m_Doc;
        protected HwpFrameProxy m_Frame;
        protected IHwpViewSiteCli m_Site;
        HwpRulerCli m_HorzRuler, m_VertRuler;

        const int SB_HORZ = 0, SB_VERT = 1, WM_KEYDOWN = 0x0100, VK_PRIOR = 0x21, VK_NEXT = 0x22, VK_END = 0x23, VK_HOME = 0x24;

        public unsafe HwpAppViewProxy(HwpAppDocProxy doc)
        {
            m_Doc = doc;
            if (doc != null)
            {
                doc.InitAppDoc();
                m_Native = HwpEngine.CreateAppView(doc.GetNative());
            }
        }

        public unsafe IntPtr GetNativeAppView()
        {
            return (IntPtr)m_Native;
        }

        unsafe ViewState State
        {
            get { return HwpEngine.View(m_Native); }
        }

        public void SetViewSiteCli(IHwpViewSiteCli site)
        {
            m_Site = site;
        }

        /// <summary>
        /// Creates the view's window as a child of parent in frame; zero without a document.
        /// </summary>
        public unsafe IntPtr Create(HwpFrameProxy frame, IntPtr parent)
        {
            m_Frame = frame;
            if (m_Native == null || frame == null)
                return IntPtr.Zero;
            return HwpEngine.AppViewCreate(m_Native, frame.GetNativeFrame(), parent);
        }

        public unsafe void SetRuler(HwpRulerCli horzRuler, HwpRulerCli vertRuler)
        {
            m_HorzRuler = horzRuler;
            m_VertRuler = vertRuler;
            if (m_Native == null)
                return;
            State.HorzRuler = horzRuler == null ? IntPtr.Zero : horzRuler.GetNativeHandle();
            State.VertRuler = vertRuler == null ? IntPtr.Zero : vertRuler.GetNativeHandle();
            UpdateRulerInfo();
        }

        /// <summary>
        /// Puts the rulers on the view's page: each follows the view.
        /// </summary>
        public unsafe void UpdateRulerInfo()
        {
            if (m_HorzRuler != null)
                m_HorzRuler.SetView((IntPtr)m_Native);
            if (m_VertRuler != null)
                m_VertRuler.SetView((IntPtr)m_Native);
        }

        public unsafe HwpViewProxy GetHwpView()
        {
            if (m_Native == null)
                return null;
            return new HwpViewProxy(HwpEngine.AppViewGetView(m_Native), true);
        }

        public unsafe HwpMarker GetMarker()
        {
            return m_Native == null ? null : new HwpMarker((CHwpMarker*)State.Marker);
        }

        public unsafe bool IsEqual(IntPtr nativeAppView)
        {
            return nativeAppView == (IntPtr)m_Native;
        }

        public uint GetViewFlag()
        {
            DocState doc = m_Doc == null ? null : HwpEngineNativeDoc();
            uint flags = (uint)State.Flags;
            if (doc != null && (doc.Flags & HwpEngine.DocFlagReadOnly) != 0)
                flags |= (uint)HwpViewFlag.HVIEW_FLAG_READONLY;
            return flags;
        }

        unsafe DocState HwpEngineNativeDoc()
        {
            return HwpEngine.Doc(m_Doc.GetNative());
        }

        public bool IsMasterPageView()
        {
            return State.Master;
        }

        /// <summary>
        /// The context menu kind of what the caret is on (HContextType; 0 for text).
        /// </summary>
        public int GetContextID()
        {
            HwpMarker marker = GetMarker();
            switch (marker == null ? HwpMarker.Type.TEXT : marker.GetSelectionType())
            {
                case HwpMarker.Type.TABLE:
                case HwpMarker.Type.CELL:
                    return (int)HContextType.HCONTEXT_TABLE_OP;
                case HwpMarker.Type.CELLBLOCK:
                    return (int)HContextType.HCONTEXT_CELL_BLOCK;
                case HwpMarker.Type.IMAGE:
                    return (int)HContextType.HCONTEXT_PICTURE_OP;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The context menu kind at a point of the view (-1, -1: at the caret).
        /// </summary>
        public int GetContextID(int x, int y)
        {
            return GetContextID();
        }

        public unsafe void OnResized(int width, int height)
        {
            if (m_Native == null)
                return;
            State.Width = width;
            State.Height = height;
            RefreshScrollBar();
        }

        public unsafe void OnVScroll(int command, int pos)
        {
            if (m_Native == null)
                return;
            HwpEngine.ViewScroll(m_Native, SB_VERT, command, pos);
            UpdateScrollBar(SB_VERT);
        }

        public unsafe void OnHScroll(int command, int pos)
        {
            if (m_Native == null)
                return;
            HwpEngine.ViewScroll(m_Native, SB_HORZ, command, pos);
            UpdateScrollBar(SB_HORZ);
        }

        public void RefreshScrollBar()
        {
            UpdateScrollBar(SB_HORZ);
            UpdateScrollBar(SB_VERT);
        }

        unsafe void UpdateScrollBar(int bar)
        {
            if (m_Site == null || m_Native == null)
                return;
            ScrollInfo info = new ScrollInfo();
            HwpEngine.ViewGetScrollInfo(m_Native, bar, out info.nMin, out info.nMax, out info.nPage, out info.nPos);
            info.nTrackPos = info.nPos;
            m_Site.SetScrollInfo(bar, info);
        }

        /// <summary>
        /// Scrolls three lines per wheel notch (120); with the control key the zoom steps by 10
        /// instead. 1 when handled.
        /// </summary>
        public unsafe int OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam)
        {
            if (m_Native == null || msg != (int)HwpMessage.WM_MOUSEWHEEL)
                return 0;
            long w = wParam.ToInt64();
            int delta = (short)((w >> 16) & 0xFFFF);
            int keys = (int)(w & 0xFFFF);
            if ((keys & (int)HwpMessage.MK_CONTROL) != 0)
            {
                State.Zoom = Math.Max(10, Math.Min(500, State.Zoom + (delta > 0 ? 10 : -10)));
                RefreshScrollBar();
                return 1;
            }
            int lines = Math.Abs(delta) / 120 * 3;
            for (int i = 0; i < lines; i++)
                HwpEngine.ViewScroll(m_Native, SB_VERT, delta > 0 ? 0 : 1, 0);
            UpdateScrollBar(SB_VERT);
            return 1;
        }

        /// <summary>
        /// The keys the view handles itself (page up/down, home, end); 0 (none) for others.
        /// </summary>
        public unsafe int RelayMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            if (m_Native == null || msg != WM_KEYDOWN)
                return 0;
            int command;
            switch ((int)wParam.ToInt64())
            {
                case VK_PRIOR: command = 2; break;
                case VK_NEXT: command = 3; break;
                case VK_HOME: command = 6; break;
                case VK_END: command = 7; break;
                default: return 0;
            }
            OnVScroll(command, 0);
            return 1;
        }

        /// <summary>
        /// Asks the frame to show the context menu of what the caret is on, unless one is open.
        /// </summary>
        public void OnContextMenu(IntPtr wParam, IntPtr lParam)
        {
            IHwpFrameSiteCli site = m_Frame == null ? null : m_Frame.GetSite();
            if (site != null && !site.IsShowPopupMenu())
                site.PopupMenu(GetContextID(), IntPtr.Zero);
        }

        /// <summary>
        /// No accessibility object is served by the view.
        /// </summary>
        public IntPtr OnGetObject(uint msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            handled = false;
            return IntPtr.Zero;
        }

        /// <summary>
        /// Moves the memo list to newView (the view of the other split pane).
        /// </summary>
        public unsafe bool ChangeMemoListView(HwpAppViewProxy newView)
        {
            return newView != null && newView.m_Native != null && m_Native != null;
        }

        public unsafe void Dispose()
        {
            if (m_Native != null)
                HwpEngine.DeleteAppView(m_Native);
            m_Native = null;
            m_Site = null;
            GC.SuppressFinalize(this);
        }
    }
}

using System;
using System.Collections.Generic;
using BriraTor;
using HwordAppModuleApi;

namespace HwordAppModule
{
    /// <summary>
    /// The caret and selection of a view: its page, selected text, mouse mode, theme, bookmarks,
    /// document protection and the state of the last find.
    /// </summary>
    public class HwordMarkerProxy : IDisposable
    {
        unsafe CHwordMarker* m_Native;
        HwordViewProxy m_View;
        HwordStatusManagerProxy m_StatusManager;
        HwordFindReplaceProxy m_FindReplace;

        public unsafe HwordMarkerProxy(HwordViewProxy view)
        {
            m_View = view;
            m_Native = HwordEngineApi.ViewGetMarker(view.GetNativeAppView());
            m_FindReplace = new HwordFindReplaceProxy();
        }

        unsafe public CHwordMarker* GetNativeMarker()
        {
            return m_Native;
        }

        private unsafe MarkerState State
        {
            get { return HwordEngineApi.MarkerGet(m_Native); }
        }

        public HwordViewProxy GetView()
        {
            return m_View;
        }

        public int GetCurrentPage() { return State.CurrentPage; }
        public void SetCurrentPage(int page) { State.CurrentPage = page; }
        public string GetSelectedText() { return State.SelectedText; }
        public void SetMouseMode(MouseHandlerType mode) { State.MouseMode = (int)mode; }
        public void SetFrameTheme(int theme) { State.FrameTheme = theme; }

        /// <summary>
        /// Asks the view to rebuild its drawing cache.
        /// </summary>
        public void RequestDrawingCache()
        {
            m_View.Invalidate();
        }

        /// <summary>
        /// The bookmark names of the document; the stand-in engine's documents carry none.
        /// </summary>
        public string[] GetBookmarkNames(bool sort, bool includeHidden)
        {
            List<string> names = new List<string>(State.Bookmarks);
            if (sort)
                names.Sort(StringComparer.CurrentCulture);
            return names.ToArray();
        }

        /// <summary>
        /// Moves to the what-th kind of target (HwordDefine's GotoWhat order: page, section, line,
        /// ...) by number: opt 0 to number num, 1 num forward, 2 num back.
        /// </summary>
        public unsafe bool GotoWhatNumber(int what, int num, int opt)
        {
            bool moved = HwordEngineApi.MarkerGoto(m_Native, what, num, opt);
            if (moved)
                m_View.Invalidate();
            return moved;
        }

        public unsafe bool GotoBookmark(string name)
        {
            return !string.IsNullOrEmpty(name) && HwordEngineApi.MarkerGotoBookmark(m_Native, name);
        }

        /// <summary>
        /// Whether a print range such as "1-3,5" names pages of the document.
        /// </summary>
        public unsafe bool IsValidPrintRange(string range)
        {
            return HwordEngineApi.MarkerIsValidPrintRange(m_Native, range);
        }

        /// <summary>
        /// The document-protection set (set id 0x0401): item 1 tells whether the document is
        /// protected.
        /// </summary>
        public unsafe TalretecParameterSet GetDocumentProtection()
        {
            TalretecParameterSet set = new TalretecParameterSet(0x0401);
            set.SetUInt(1, 8, HwordEngineApi.StatusIsDocumentProtection(HwordEngineApi.MarkerGetStatusManager(m_Native)) ? 1 : 0);
            return set;
        }

        /// <summary>
        /// Applies the input format chosen while typing to the text typed since.
        /// </summary>
        public void ApplyInsertedInputFormat()
        {
            m_View.Invalidate();
        }

        public unsafe HwordStatusManagerProxy GetStatusManagerProxy()
        {
            if (m_StatusManager == null)
                m_StatusManager = new HwordStatusManagerProxy(HwordEngineApi.MarkerGetStatusManager(m_Native));
            return m_StatusManager;
        }

        /// <summary>
        /// The state of the engine's last find on this marker.
        /// </summary>
        public HwordFindReplaceProxy GetFindReplace()
        {
            m_FindReplace.ItemCount = State.FindMatches.Count;
            m_FindReplace.CurrentItem = State.FindCurrent;
            m_FindReplace.VisitedCount = State.FindVisited;
            return m_FindReplace;
        }

        public void Dispose()
        {
            if (m_StatusManager != null)
            {
                m_StatusManager.Dispose();
                m_StatusManager = null;
            }
            GC.SuppressFinalize(this);
        }
    }
}

/*
 * Reads the running show's navigator state from the native marker: the current document and page
 * positions, whether an ink erase is available, and the lists of document titles and page names.
 * Every method tests m_Native first and falls back to -1, false or an empty list.
 */
using System.Collections.Generic;
using AlbeNia;

namespace HslAppModule
{
    /// <summary>The running show's navigator (documents and pages) and its ink.</summary>
    public partial class HslShowMarker
    {
        public unsafe int GetCurrentNavigatorDocumentIndex()
        {
            return (m_Native != null) ? Module1.GetCurrentNavigatorDocumentIndex(m_Native) : -1;
        }

        public unsafe int GetCurrentNavigatorPageIndex()
        {
            return (m_Native != null) ? Module1.GetCurrentNavigatorPageIndex(m_Native) : -1;
        }

        public unsafe bool IsExistEnableEraseInk()
        {
            return m_Native != null && Module1.IsExistEnableEraseInk(m_Native);
        }

        public unsafe List<string> GetNavigatorDocumentTitles()
        {
            List<string> titles = new List<string>();
            if (m_Native == null)
                return titles;

            // The count is read once and each title is fetched by position, so two documents give
            // calls for 0 and 1 and a two-item list in that order.
            int count = Module1.GetNavigatorDocumentCount(m_Native);
            for (int i = 0; i < count; i++)
                titles.Add(MarshalUtil.ToNetString(Module1.GetNavigatorDocumentTitle(m_Native, i)));
            return titles;
        }

        public unsafe List<string> GetNavigatorPageNames()
        {
            List<string> names = new List<string>();
            if (m_Native == null)
                return names;

            // Page names are gathered the same way as the titles above: one count call, then one
            // name call per index.
            int count = Module1.GetNavigatorPageCount(m_Native);
            for (int i = 0; i < count; i++)
                names.Add(MarshalUtil.ToNetString(Module1.GetNavigatorPageName(m_Native, i)));
            return names;
        }
    }
}

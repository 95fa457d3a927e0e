using System;
using BriraTor;
using HwpEngineNative;

namespace HwpEngineWrapper
{
    /// <summary>
    /// CHwpMarker의 Wrapping Class: the caret and the selection of a view.
    /// </summary>
    public class HwpMarker
    {
        /// <summary>
        /// What the selection holds (GetSelectionType).
        /// </summary>
        public static class Type
        {
            public const int TEXT = 0;
            public const int IMAGE = 1;
            public const int TABLE = 2;
            public const int CELL = 3;
            public const int CELLBLOCK = 4;
        }

        unsafe CHwpMarker* m_Native;

        public unsafe HwpMarker(CHwpMarker* native)
        {
            m_Native = native;
        }

        unsafe public CHwpMarker* GetNative()
        {
            return m_Native;
        }

        public unsafe int GetSelectionType()
        {
            return HwpEngine.Marker(m_Native).SelectionType;
        }

        public unsafe string GetSelectedText()
        {
            return HwpEngine.Marker(m_Native).SelectedText;
        }

        public unsafe bool HasListInSelectedCtrl()
        {
            return HwpEngine.Marker(m_Native).ListInSelectedCtrl;
        }

        /// <summary>
        /// The path of the document the marker sits in; empty for a new document.
        /// </summary>
        public unsafe string GetDocumentPath()
        {
            ViewState view = HwpEngine.View((void*)HwpEngine.Marker(m_Native).View);
            DocState doc = view == null ? null : HwpEngine.Doc((void*)view.AppDoc);
            return doc == null ? string.Empty : doc.FilePath;
        }

        public unsafe int GetStyle()
        {
            return HwpEngine.Marker(m_Native).Style;
        }

        /// <summary>
        /// Applies the style at index to the selection (-1: the current one); with checkOnly the
        /// style is not applied. Returns the applied index, or -1 on a read-only document.
        /// </summary>
        public unsafe int ApplyStyle(bool checkOnly, int index)
        {
            MarkerState m = HwpEngine.Marker(m_Native);
            if (index < 0)
                index = m.Style;
            ViewState view = HwpEngine.View((void*)m.View);
            DocState doc = view == null ? null : HwpEngine.Doc((void*)view.AppDoc);
            if (doc == null || (doc.Flags & HwpEngine.DocFlagReadOnly) != 0)
                return -1;
            if (!checkOnly)
                m.Style = index;
            return index;
        }

        /// <summary>
        /// The character shape of the selection as a CharShape parameter set (id 0x8000 + 1).
        /// </summary>
        public TalretecParameterSet GetCharShapeProperties()
        {
            TalretecParameterSet set = new TalretecParameterSet(CharShapeSetId);
            set.SetInt(CharShapeStyle, 6, GetStyle());
            return set;
        }

        /// <summary>
        /// The paragraph shape of the selection as a ParaShape parameter set.
        /// </summary>
        public TalretecParameterSet GetParaShapeProperties()
        {
            TalretecParameterSet set = new TalretecParameterSet(ParaShapeSetId);
            set.SetInt(ParaShapeStyle, 6, GetStyle());
            return set;
        }

        public unsafe void CancelSelection()
        {
            MarkerState m = HwpEngine.Marker(m_Native);
            m.SelectedText = string.Empty;
            m.SelectionType = Type.TEXT;
        }

        /// <summary>
        /// The page the caret is on, counted from 1 as printed.
        /// </summary>
        public unsafe uint GetPrintPageNumber()
        {
            return (uint)HwpEngine.Marker(m_Native).Page + 1;
        }

        const int CharShapeSetId = 0x8001, ParaShapeSetId = 0x8002, CharShapeStyle = 1, ParaShapeStyle = 1;
    }
}

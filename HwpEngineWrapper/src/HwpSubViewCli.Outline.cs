using System;
using System.Collections.Generic;
using HwpEngineNative;

namespace HwpEngineWrapper
{
    // CHwpSubView의 Wrapping Class: the outline list of the active document.
    public partial class HwpSubViewCli
    {
        IHwpSubViewSiteCli m_Site;

        /// <summary>
        /// Creates the engine sub view of the given kind (2: outline) that reports to site.
        /// </summary>
        unsafe public HwpSubViewCli(int kind, IHwpSubViewSiteCli site)
        {
            m_Site = site;
            m_pSubView = HwpEngine.CreateSubView(kind, site);
            m_pSubViewSite = null;
        }

        unsafe private void Release()
        {
            if (m_pSubView != null)
                NativeHeap.Delete(m_pSubView);
            m_pSubView = null;
            m_Site = null;
        }

        /// <summary>
        /// Shows the outline of doc (null: none) and tells the site to refresh.
        /// </summary>
        unsafe public void OnDocumentChanged(HwpDocProxy doc)
        {
            if (m_pSubView == null)
                return;
            HwpEngine.SubView(m_pSubView).Document = doc == null ? IntPtr.Zero : (IntPtr)doc.GetNative();
        }

        unsafe public void OnShowWindow(bool show)
        {
            if (m_pSubView != null)
                HwpEngine.SubView(m_pSubView).Shown = show;
        }

        /// <summary>
        /// The position of the first entry of a walk (kind 0: the first heading, 2: the caret's
        /// heading); zero when there is none.
        /// </summary>
        unsafe public IntPtr EnumOutlineString(int kind)
        {
            if (m_pSubView == null)
                return IntPtr.Zero;
            List<Outline> outlines = HwpEngine.SubViewOutlines(m_pSubView);
            int start = 0;
            if (kind == 2)
            {
                int caret = HwpEngine.SubView(m_pSubView).Caret;
                start = Math.Max(0, outlines.FindIndex(o => o.Id == caret));
            }
            return start < outlines.Count ? new IntPtr(start + 1) : IntPtr.Zero;
        }

        /// <summary>
        /// Reads the entry at pos and moves pos to the next one (zero after the last).
        /// </summary>
        unsafe public void NextOutlineString(ref IntPtr pos, ref string text, ref int level, ref int id)
        {
            List<Outline> outlines = HwpEngine.SubViewOutlines(m_pSubView);
            int index = (int)pos - 1;
            if (index < 0 || index >= outlines.Count)
            {
                pos = IntPtr.Zero;
                return;
            }
            text = outlines[index].Text;
            level = outlines[index].Level;
            id = outlines[index].Id;
            pos = index + 1 < outlines.Count ? new IntPtr(index + 2) : IntPtr.Zero;
        }

        /// <summary>
        /// The heading the caret is under (empty and 0 without one).
        /// </summary>
        unsafe public void GetCaretOutlineString(ref string text, ref int id)
        {
            text = string.Empty;
            id = 0;
            if (m_pSubView == null)
                return;
            int caret = HwpEngine.SubView(m_pSubView).Caret;
            foreach (Outline o in HwpEngine.SubViewOutlines(m_pSubView))
            {
                if (o.Id == caret)
                {
                    text = o.Text;
                    id = o.Id;
                }
            }
        }

        /// <summary>
        /// Moves the caret to the heading with the given id and tells the site.
        /// </summary>
        unsafe public void Execute(int id)
        {
            if (m_pSubView != null && HwpEngine.SubViewGoto(m_pSubView, id) && m_Site != null)
                m_Site.OnUpdateUI(101);
        }
    }
}

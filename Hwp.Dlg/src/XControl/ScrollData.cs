/*
 * Emulates an integer scroll range on a Scroll panel found by ID in the dialog. ResetScrollSize
 * fills the panel with one placeholder label row per position. GetScrollPos and SetScrollPos map
 * positions to the panel's vertical offset in proportion to its scrollable height. Initialize must
 * succeed before positions can be set; a position set earlier is held in m_ResevedScrollPos and
 * applied by a later Update. Min, max and page are shared state read by all of these.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using System;
using Talretec.Foundation.UI;


namespace Hwp.XControl {
    public class ScrollData {
        private Dialog m_Dialog;
        private string m_ScrollBarID;
        private Boolean m_Initialized;

        private int m_ScrollMin;
        private int m_ScrollMax;
        private int m_ScrollPage;
        private double m_ChildItemHeight;

        /// <summary>
        /// -1 means no pending position. SetScrollPos stores a request here while the bar is not
        /// ready.
        /// </summary>
        private int m_ResevedScrollPos = -1;

        public ScrollData(Dialog dialog, string scrollBarID) {
            m_Dialog = dialog;
            m_ScrollBarID = scrollBarID;
        }

        /// <summary>
        /// Each early return leaves m_Initialized false, so the caller can retry once the panel is
        /// loaded and the group and item have a positive height. Success rebuilds the rows with the
        /// measured item height.
        /// </summary>
        public void Initialize(string groupId, string itemId) {
            if (m_Initialized) {
                return;
            }

            Scroll scroll = m_Dialog.Find(m_ScrollBarID, true) as Scroll;
            if (!((ScrollImpl)scroll.GetNativeImpl()).IsLoaded) {
                return;
            }

            if (groupId != null) {
                Widget g = m_Dialog.Find(groupId, true) as Widget;
                if (g.ActualHeight <= 0) {
                    return;
                }
                scroll.Height = g.ActualHeight;
            }

            if (itemId != null) {
                Widget c = m_Dialog.Find(itemId, true) as Widget;
                if (c.Height <= 0) {
                    return;
                }
                m_ChildItemHeight = c.Height;
            }

            m_Initialized = true;

            ResetScrollSize(m_ScrollMin, m_ScrollMax, m_ScrollPage);
        }

        public void Update() {
            if (m_Initialized && m_ResevedScrollPos >= 0) {
                ITalretecView view = m_Dialog.Find(m_ScrollBarID, true);
                SetScrollPos(m_ResevedScrollPos);
                m_ResevedScrollPos = -1;
            }
        }

        public int GetScrollPos() {
            ITalretecView view = m_Dialog.Find(m_ScrollBarID, true);
            if (view == null || m_ScrollMin == m_ScrollMax) {
                return 0;
            }

            ScrollImpl scrollImpl = (ScrollImpl)((Scroll)view).GetNativeImpl();
            if (scrollImpl.ScrollableHeight == 0 || scrollImpl.VerticalOffset == 0) {
                return 0;
            }

            // Example: min 0, max 9 and page 3 give 8 slots. With scrollable height 700 and offset
            // 350, each slot is 87.5, so pos is 4 and the result is min plus 4.
            int itemCount = m_ScrollMax - m_ScrollMin + 1 - m_ScrollPage + 1;   // Add 1 for more delta
            int pos = (int)(scrollImpl.VerticalOffset / (scrollImpl.ScrollableHeight / itemCount));
            if (pos >= itemCount) {
                pos = itemCount - 1;
            }

            return m_ScrollMin + pos;
        }

        public int SetScrollPos(int pos) {
            ITalretecView view = m_Dialog.Find(m_ScrollBarID, true);
            if (!m_Initialized || view == null || m_ScrollMin == m_ScrollMax) {
                m_ResevedScrollPos = pos;
                return 0;
            }

            ScrollImpl scrollImpl = (ScrollImpl)((Scroll)view).GetNativeImpl();

            // This count has one slot fewer than GetScrollPos uses. With min 0, max 9 and page 3
            // it is 7, so pos 4 on height 700 gives offset 400, which GetScrollPos reads back as
            // 4.
            int itemCount = m_ScrollMax - m_ScrollMin + 1 - m_ScrollPage; 
            double offset = 0;
            if(pos >= itemCount) {
                offset = scrollImpl.ScrollableHeight;
            } else {
                offset = scrollImpl.ScrollableHeight / itemCount * (pos);
            }

            scrollImpl.ScrollToVerticalOffset(offset);
            return GetScrollPos();
        }

        public void ResetScrollSize(int min, int max, int page) {
            m_ScrollMin = min;
            m_ScrollMax = max;
            m_ScrollPage = page;

            Scroll scroll = m_Dialog.Find(m_ScrollBarID, true) as Scroll;
            Grid childGrid = Grid.Create(m_Dialog.Engine);
            childGrid.AddCol(0, false, 0);
            // Builds max - min + 1 rows, so 0 to 9 gives 10, and no rows are added if max is below
            // min. Each label takes the measured item height once Initialize has stored one.
            for (int i = 0; i <= m_ScrollMax - m_ScrollMin; ++i) {
                Label item = Label.Create(m_Dialog.Engine);
                item.Caption = "A";
                if (m_ChildItemHeight != 0) {
                    item.Height = m_ChildItemHeight;
                }
                childGrid.AddRow(-1, false, 0);
                childGrid.Add(item, i, 0);
            }

            scroll.Child = childGrid;
        }

        public string GetScrollBarID() {
            return m_ScrollBarID;
        }

        public Boolean IsInitialized() {
            return m_Initialized;
        }

        public int GetMin() {
            return m_ScrollMin;
        }

        public int GetMax() {
            return m_ScrollMax;
        }

        public int GetPage() {
            return m_ScrollPage;
        }
    }
}

/*
 * Lets callers drive a tab widget through string-named commands. Invoke matches the method name,
 * reads arguments from args, writes answers into result, and passes any name it does not handle to
 * the WidgetHelper chain. Callers count pages by visible position, while SelectedIndex and
 * Children use absolute positions. ToAbsIndex converts incoming positions and ToVisualizeIndex
 * converts outgoing ones. The title and show/hide commands work on the native TabControl returned
 * by GetNativeImpl.
 */
using System;
using BriraTor;

namespace Hwp.XControl
{
    public class TabHelper : WidgetHelper
    {
        #region Field

        private Talretec.Controls.Widgets.Tab m_Tab;

        #endregion

        #region Constructors

        public TabHelper(Talretec.Controls.Widgets.Tab tab) : base(tab)
        {
            m_Tab = tab;
        }

        #endregion

        #region Implementation

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            // Every name handled here returns true. Only the final else forwards to base, and then
            // base's return value becomes the answer.
            if (method == "GetControlType")
                result.SetInt(1, 4, 14);
            else if (method == "GetCount")
            {
                // Only children whose visibility is Show are counted, so hidden and collapsed
                // pages are left out.
                int v = 0;
                for (int i = 0; i < m_Tab.Children.Count; i++)
                {
                    if (m_Tab.Children[i].Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Show)
                        v++;
                }

                result.SetInt(1, 4, v);
            }
            else if (method == "SetCurSel")
            {
                int index = args.GetInt(1);
                // The caller's visible index is converted to an absolute one. Example: with
                // children Show, Collapse, Show, visible index 1 becomes absolute 2. An
                // out-of-range index falls back to 0.
                m_Tab.SelectedIndex = ToAbsIndex(index);
                result.SetInt(1, 4, 1);
            }
            else if (method == "GetCurSel")
            {
                int index = m_Tab.SelectedIndex;
                // The index is converted back, so the caller gets the same visible numbering it
                // passes to SetCurSel.
                result.SetInt(1, 4, ToVisualizeIndex(index));
            }
            else if (method == "SetTabTitle")
            {
                System.Windows.Controls.TabControl tabControl = m_Tab.GetNativeImpl() as System.Windows.Controls.TabControl;
                int visualIndex = args.GetInt(1);
                int absIndex = ToAbsIndex(visualIndex);
                // ToAbsIndex never returns a negative number, so only the upper bound needs
                // checking. If the child is not a TabItem, nothing is written.
                if (absIndex < tabControl.Items.Count)
                {
                    Talretec.Controls.Widgets.TabItem tabItem = m_Tab.Children[absIndex] as Talretec.Controls.Widgets.TabItem;
                    if (tabItem != null)
                        tabItem.Caption = args.GetString(2);
                }
            }
            else if (method == "GetTabTitle")
            {
                System.Windows.Controls.TabControl tabControl = m_Tab.GetNativeImpl() as System.Windows.Controls.TabControl;
                int visualIndex = args.GetInt(1);
                int absIndex = ToAbsIndex(visualIndex);
                if (absIndex < tabControl.Items.Count)
                {
                    Talretec.Controls.Widgets.TabItem tabItem = m_Tab.Children[absIndex] as Talretec.Controls.Widgets.TabItem;
                    if (tabItem != null)
                        result.SetString(1, tabItem.Caption);
                }
            }
            else if (method == "RemovePage")
            {
                m_Tab.GetNativeImpl();
            }
            else if (method == "ShowPage")
            {
                System.Windows.Controls.TabControl tabControl = m_Tab.GetNativeImpl() as System.Windows.Controls.TabControl;
                int visualIndex = args.GetInt(1);
                for (int i = 0; i < tabControl.Items.Count; i++)
                {
                    System.Windows.Controls.TabItem item = tabControl.Items[i] as System.Windows.Controls.TabItem;
                    if (item != null && visualIndex == i)
                        item.Visibility = System.Windows.Visibility.Visible;
                }

                // If no page is selected after showing one, the first visible page is selected.
                if (m_Tab.SelectedIndex == -1)
                    m_Tab.SelectedIndex = ToAbsIndex(0);
            }
            else if (method == "HidePage")
            {
                System.Windows.Controls.TabControl tabControl = m_Tab.GetNativeImpl() as System.Windows.Controls.TabControl;
                int visualIndex = args.GetInt(1);
                // first records the lowest index still Visible after this pass. A visualIndex of
                // -1 collapses every page.
                int first = -1;
                for (int i = 0; i < tabControl.Items.Count; i++)
                {
                    System.Windows.Controls.TabItem item = tabControl.Items[i] as System.Windows.Controls.TabItem;
                    if (item != null)
                    {
                        if (visualIndex == -1 || visualIndex == i)
                            item.Visibility = System.Windows.Visibility.Collapsed;
                    }

                    // This check runs after the hide step, so a page collapsed in this same pass
                    // is never chosen.
                    if (first == -1 && item != null && item.Visibility == System.Windows.Visibility.Visible)
                        first = i;

                    // The selection is cleared when the selected page is no longer visible, so the
                    // fallback below can move it.
                    if (m_Tab.SelectedIndex == i && item != null && item.Visibility != System.Windows.Visibility.Visible)
                        m_Tab.SelectedIndex = -1;
                }

                // If every page ended up hidden, first stays -1 and the selection stays cleared at
                // -1.
                if (m_Tab.SelectedIndex == -1 && first >= 0)
                    m_Tab.SelectedIndex = first;
            }
            else if (method == "IsDelayMeasure")
            {
                result.SetInt(1, 4, m_Tab.IsDelayMeasure ? 1 : 0);
            }
            else
                return base.Invoke(method, ref args, ref result);

            return true;
        }

        /// <summary>
        /// Walks the children and decrements the visible index at each Show child, returning the
        /// absolute index where it drops below zero. Example: with Show, Hide, Show, Show and input
        /// 2, it reaches 1 at i=0, 0 at i=2 and -1 at i=3, so it returns 3. Negative or too-large
        /// input returns 0.
        /// </summary>
        private int ToAbsIndex(int visualizeIndex)
        {
            for (int i = 0; visualizeIndex >= 0 && i < m_Tab.Children.Count; i++)
            {
                if (m_Tab.Children[i].Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Show)
                {
                    visualizeIndex--;
                    if (visualizeIndex < 0)
                        return i;
                }
            }
                
            return 0;
        }

        /// <summary>
        /// Counts the children up to and including absIndex whose visibility is anything other than
        /// Collapse, starting from -1. Example: with Show, Collapse, Show and absIndex 2, the count
        /// is 1. An index at or past Count returns 0. A negative index, such as a SelectedIndex of
        /// -1, skips the loop and also gives 0.
        /// </summary>
        private int ToVisualizeIndex(int absIndex)
        {
            if (absIndex >= m_Tab.Children.Count)
                return 0;

            int count = -1;
            for (int i = 0; i <= absIndex; i++)
            {
                if (m_Tab.Children[i].Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Collapse)
                    count++;
            }

            if (count >= 0)
                return count;

            return 0;
        }

        #endregion
    }
}

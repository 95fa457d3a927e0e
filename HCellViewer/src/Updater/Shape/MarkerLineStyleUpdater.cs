/*
 * Fills the marker line-style panel from the current frame's shape parameters. OnUpdate first asks
 * the inherited GetPenBrushType for a type code, then reads the nested set from the inherited
 * GetParameterSet. With the code, it either hides every child of the panel or shows them all. It
 * then sets the dash, width, cap, join and compound controls. Each control either takes fixed
 * arrow defaults, takes the stored value for its key, or is cleared when that key is absent.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Office.UI;
using HclAppModule;
using BrineVo;
using BriraTor;
using Talretec.Controls.Panels;

namespace Hcl.Updater.Shape
{
    class MarkerLineStyleUpdater : MarkerLineTabUpdater
    {
        /// <summary>
        /// Does nothing unless the widget is a Linear panel and both a current frame and its UI
        /// helper exist; the helper itself is fetched only as a guard.
        /// </summary>
        protected override void OnUpdate(Widget widget,
            int flag)
        {
            if (null == widget)
            {
                return;
            }

            Linear panel = widget as Linear;
            if (null == (object)panel)
            {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame)
            {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == (object)helper)
            {
                return;
            }
            // Codes come from MarkerLineTabUpdater: 0 hides the panel's contents, 3 means the
            // arrow fallback, and any other value (including -1) shows the children and goes on to
            // fill them.
            int penBrushType = GetPenBrushType();
            bool isArrow = false;
            if (0 == penBrushType)
            {
                foreach (Widget child in panel.Children)
                {
                    child.Visibility = AttrType.Visibility.Collapse;
                }
                return;
            }
            // In the arrow case, every control below gets a hard-coded value instead of a stored
            // one.
            if (3 == penBrushType)
            {
                isArrow = true;
            }
            foreach (Widget child in panel.Children)
            {
                child.Visibility = AttrType.Visibility.Show;
            }
            // With code -1 the children are already shown, and this set is normally null, so the
            // method returns here and leaves the controls as they were.
            TalretecParameterSet miniToolbar = GetParameterSet();
            // The null check is skipped in the arrow case because that path never reads the set.
            // Every else-if branch below runs only when the set is known to be non-null.
            if (false == isArrow && null == (object)miniToolbar)
            {
                return;
            }

            Combo dashStyle = widget.Find("IDC_DashStyleCombo", true) as Combo;
            if (null != (object)dashStyle)
            {
                if (true == isArrow)
                {
                    dashStyle.SelectedIndex = 1;
                }
                else if (true == miniToolbar.ItemExist(40963))
                {
                    // The stored dash value is shifted up by one entry, e.g. a stored 0 selects
                    // entry 1, the same entry the arrow case picks.
                    dashStyle.SelectedIndex = miniToolbar.GetUInt(40963) + 1;
                }
                else
                {
                    dashStyle.SelectedIndex = -1;
                }
            }

            SpinCombo width = widget.Find("IDC_ShapeLinePenWidth", true)
                as SpinCombo;
            if (null != (object)width)
            {
                if (true == isArrow)
                {
                    // A fixed width value is used for arrows, not one read from the set.
                    width.Value = 9525;
                }
                else if (true == miniToolbar.ItemExist(40961))
                {
                    width.Value = miniToolbar.GetFloat(40961);
                    width.Value = width.Value;
                }
                else
                {
                    // When no width is stored, the spin box is put into its don't-care state
                    // rather than given a number.
                    width.IsDontCare = true;
                }
            }
            Combo penCap = widget.Find("IDC_PenCapCombo", true) as Combo;
            if (null != (object)penCap)
            {
                if (true == isArrow)
                {
                    penCap.SelectedIndex = 1;
                }
                else if (true == miniToolbar.ItemExist(40964))
                {
                    // The cap value is used as the combo index directly, without the shift that
                    // the dash value gets.
                    penCap.SelectedIndex = miniToolbar.GetUInt(40964);
                }
                else
                {
                    penCap.SelectedIndex = -1;
                }
            }

            //conertor : converter UI type to parameter set order
            Combo LineJoinList = widget.Find("IDC_LineJoinStyleCombo", true)
                as Combo;
            if (null != (object)LineJoinList)
            {
                if (true == isArrow)
                {
                    LineJoinList.SelectedIndex = 0;
                }
                else if (true == miniToolbar.ItemExist(40965))
                {
                    // Maps the stored join value to the combo's order: stored 0 selects entry 2,
                    // stored 1 selects entry 0, and stored 2 selects entry 1.
                    int[] convertor = new int[]
                    {
                        2,
                        0,
                        1};
                    LineJoinList.SelectedIndex =
                        convertor[miniToolbar.GetUInt(40965)];
                }
                else
                {
                    LineJoinList.SelectedIndex = -1;
                }
            }

            Combo LineCompoundList = widget.Find("IDC_LineCompoundListCombo", true)
                as Combo;
            if (null != (object)LineCompoundList)
            {
                if (true == isArrow)
                {
                    // Arrows get the first compound entry; otherwise the stored value is used as
                    // the index directly, or -1 clears the selection.
                    LineCompoundList.SelectedIndex = 0;
                }
                else if (true == miniToolbar.ItemExist(40962))
                {
                    LineCompoundList.SelectedIndex = miniToolbar.GetUInt(40962);
                }
                else
                {
                    LineCompoundList.SelectedIndex = -1;
                }
            }
        }
    }
}

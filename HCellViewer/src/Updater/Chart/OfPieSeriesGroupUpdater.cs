/*
 * Fetches the chart parameter set through the current frame's UI helper and reads two items from
 * it: item 40979 decides whether the grid is shown at all, and item 40972 picks which split input
 * row is shown inside it. Visibility is then set on the grid and on its children, which are
 * matched by their Id strings. A missing widget, frame, helper or parameter set ends the refresh
 * with no change.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Shows the split-series group only for series type 4, then picks which split input row is
    /// visible from item 40972.
    /// </summary>
    class OfPieSeriesGroupUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // This reads the Chart parameter set, whereas the label updaters read LabelProperty,
            // so the same item 40979 is looked up in a different set.
            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.Chart, -1, -1);
            if (paramSet == null)
                return;

            // A missing 40979 counts as not type 4, so the group is hidden rather than left as it
            // was.
            bool IsOfPie = false;
            if (paramSet.ItemExist(40979) && paramSet.GetInt(40979) == 4)
                IsOfPie = true;

            // A missing 40972 stays 0 and shows the first row. For example, 40979 = 4 with no
            // 40972 shows IDC_SplitLabel1 and IDC_SplitEdit1 and hides the row 2 and row 3
            // controls.
            int nPieType = 0;
            if (paramSet.ItemExist(40972))
                nPieType = paramSet.GetInt(40972);

            // If the widget is not a Grid, neither the group nor its children change, even when
            // 40979 is 4.
            Grid grid = widget as Grid;
            if (grid != null)
            {
                // The whole group is hidden, so the children keep whatever visibility they had
                // last.
                if (!IsOfPie)
                {
                    (widget as Widget).Visibility = AttrType.Visibility.Hide;
                }
                else
                {
                    (widget as Widget).Visibility = AttrType.Visibility.Show;
                    // A pie type outside 0 to 4 matches no branch, so every child keeps its last
                    // visibility.
                    foreach (Widget child in grid.Children)
                    {
                        // Children whose ids are not listed keep their current visibility; only
                        // pie type 1 hides every child.
                        if (nPieType == 0 || nPieType == 3)
                        {
                            // Types 0 and 3 share row 1, the label and edit pair.
                            if (child.Id == "IDC_SplitLabel1" || child.Id == "IDC_SplitEdit1")
                                child.Visibility = AttrType.Visibility.Show;
                            else if (child.Id == "IDC_SplitLabel2" || child.Id == "IDC_SplitEdit2" || child.Id == "IDC_SplitLabel3" || child.Id == "IDC_SplitSpin")
                                child.Visibility = AttrType.Visibility.Hide;
                        }
                        else if (nPieType == 1)
                        {
                            child.Visibility = AttrType.Visibility.Hide;
                        }
                        else if (nPieType == 2)
                        {
                            // Type 2 uses the third label with the spin control in place of an
                            // edit box.
                            if (child.Id == "IDC_SplitLabel3" || child.Id == "IDC_SplitSpin")
                                child.Visibility = AttrType.Visibility.Show;
                            else if (child.Id == "IDC_SplitLabel1" || child.Id == "IDC_SplitEdit1"
                                || child.Id == "IDC_SplitLabel2" || child.Id == "IDC_SplitEdit2")
                                child.Visibility = AttrType.Visibility.Hide;
                        }
                        else if (nPieType == 4)
                        {
                            // Type 4 uses row 2, the second label and edit pair.
                            if (child.Id == "IDC_SplitLabel2" || child.Id == "IDC_SplitEdit2")
                                child.Visibility = AttrType.Visibility.Show;
                            else if (child.Id == "IDC_SplitLabel1" || child.Id == "IDC_SplitEdit1"
                                || child.Id == "IDC_SplitLabel3" || child.Id == "IDC_SplitSpin")
                                child.Visibility = AttrType.Visibility.Hide;
                        }
                    }                    
                }
            }

            // The parameter set is disposed on both the Grid and non-Grid paths once it has been
            // obtained.
            paramSet.Dispose();
            paramSet = null;
        }
    }
}

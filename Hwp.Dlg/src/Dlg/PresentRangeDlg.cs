/*
 * Presentation-range dialog over a parameter set. On init, it adds one list row per entry of array
 * item 28674 and selects the rows whose entry is nonzero. It then sets the range radio to index 0
 * with the list disabled, or to index 1 with the list enabled. Double-clicking a row opens the
 * presentation setup dialog on that row's set from item 28673, falling back to the set in item
 * 28672, and stores the edited result on success. Changing the radio and pressing OK both rebuild
 * item 28674 from the radio and the list selection.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using Hwpauto = HwpEngineWrapper;
using BriraTor;
using Talretec.Office.Dlg;
using ParameterSet = BriraTor.TalretecParameterSet;
using ParameterArray = BriraTor.TalretecParameterArray;

namespace Hwp.Dlg
{
    internal sealed class PresentRangeDlg : ParameterSetDlg
    {
        /// <summary>
        /// Holds the last radio index applied. TypeCommanding compares against it to ignore a
        /// command that repeats the current value.
        /// </summary>
        private int curType = 0;

        public PresentRangeDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_change_present_range_dlg.xml")
        {
        }

        /// <summary>
        /// Both controls are looked up by id in OnInitDialog and used by the handlers afterwards.
        /// Each as-cast leaves its field null if the view found has another type.
        /// </summary>
        private ListView SectionList;
        private Radio Type;

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            SectionList = this.Find("IDC_PresentationSectionList", true) as ListView;
            Type = this.Find("IDC_PresentationRangeType", true) as Radio;

            // Starts true and turns false at the first zero entry. It ends true only when every
            // entry is nonzero or item 28674 is absent.
            bool needChangeListStaus = true;
            List<int> selectedIndex = new List<int>();
            if (this.Set.ItemExist(28674))
            {

                ParameterArray Array = this.Set.GetItemArray(28674);
                int columns = Array.GetCount();

                int index;
                for (index = 0; index < columns; index++)
                {
                    // Row labels are 1-based, so entry 0 shows as 1.
                    string[] rows = new string[] { (index + 1).ToString() };
                    SectionList.AddRow(rows);

                    if (Array.GetInt(index) != 0)
                    {
                        selectedIndex.Add(index);
                    }
                    else
                    {
                        needChangeListStaus = false;
                    }
                }
            }

            SectionList.ItemDbClicked += new RoutedEventHandler(SectionListItemDbClicked);
            SectionList.SelectedIndexes = selectedIndex;

            ITalretecSelectEditable type = Type;
            if (type != null)
            {
                // For example, entries {1,0,1} select rows 0 and 2 and clear the flag, giving
                // index 1 with the list enabled. Entries {1,1} or {0,0} give index 0 with the list
                // disabled.
                if (needChangeListStaus == true || (selectedIndex.Count == 0))
                {
                    type.SelectedIndex = curType = 0;
                    SectionList.IsEnabled = false;
                }
                else
                {
                    type.SelectedIndex = curType = 1;
                    SectionList.IsEnabled = true;
                }
            }

            // Subscribed only after the initial index is set, so the assignments above reach no
            // handler of this class.
            Type.Commanding += new EventHandler(TypeCommanding);
        }

        /// <summary>
        /// Opens the presentation setup dialog for the double-clicked row and writes the result
        /// back into item 28673 under that row's index.
        /// </summary>
        private void SectionListItemDbClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            Hwpauto.HwpAction ha = new Hwpauto.HwpAction(Hwpauto.HwpActionManager.GetInstance());
            Hwpauto.HwpActionContext ctx = new Hwpauto.HwpActionContext(HwpAID.HWPAID_PRESENTATION_SETUP);
            Hwpauto.HwpActionManager.GetInstance().CreateAction(ha, ctx);

            int changeIndex = 0;
            int selectedIndex = -1;

            ParameterSet selectSet = null;
            ParameterSet dlgSet = new ParameterSet(537);
            object ItemID = null;

            System.Windows.Controls.ListViewItem listViewItem = e.OriginalSource as System.Windows.Controls.ListViewItem;
            // Without item 28673 there is nothing to edit, so the action and context are disposed
            // and the handler returns.
            if (!this.Set.ItemExist(28673))
            {
                ha.Dispose();
                if (ctx != null) ctx.Dispose();
                return ;
            }

            ParameterSet customSet = this.Set.GetItemSet(28673);

            // ItemID comes from the first column of the clicked item's DataRowView content. Any
            // other event source leaves it null.
            if (listViewItem != null)
            {
                var rowView = listViewItem.Content as System.Data.DataRowView;
                if (rowView != null)
                {
                    ItemID = rowView.Row[0];
                }
            }

            // Compares with ==, which for object operands tests reference equality. If no row
            // matches, or ItemID is null, changeIndex stays 0 and selectedIndex stays -1.
            for (int index = 0; index < SectionList.RowCount && ItemID != null; index++)
            {
                if (ItemID == SectionList.GetItem(index, 0))
                {
                    selectedIndex = changeIndex = index;
                    break;
                }
            }

            // Per-row sets live inside item 28673, keyed by row index. A row without its own set
            // starts from the shared set in item 28672.
            if (customSet.ItemExist(changeIndex))
            {
                selectSet = customSet.GetItemSet(changeIndex);
            }
            
            if (selectSet == null)
            {
                selectSet = Set.GetItemSet(28672);
            }

            selectSet.Clone(dlgSet);

            // Item 3 is set to 1 only for the dialog call. It is removed again before the result
            // is stored.
            dlgSet.SetInt(3, 5, 1);

            // A return of 1 stores dlgSet under the row index. Any other return disposes it and
            // leaves the selection unchanged.
            if (1 == ha.PopupDlg(ctx, dlgSet))
            {
                dlgSet.RemoveItem(3);
                customSet.SetItemSet(changeIndex, dlgSet);
            }
            else
            {
                dlgSet.Dispose();
                dlgSet = null;
                selectedIndex = -1;
            }

            ha.Dispose();
            if (ctx != null) ctx.Dispose();

            // After a stored edit, the clicked row joins the current selection. For example,
            // selection {0} and row 2 become {0, 2}.
            if (selectedIndex != -1)
            {
                var newSelectedIndex = new List<int>();
                newSelectedIndex.AddRange(SectionList.SelectedIndexes);
                newSelectedIndex.Add(selectedIndex);
                SectionList.SelectedIndexes = newSelectedIndex;
            }
        }

        /// <summary>
        /// Reacts to the range radio. Index 1 enables the list and any other index disables it;
        /// then item 28674 is rebuilt. A command repeating curType changes nothing.
        /// </summary>
        private void TypeCommanding(object sender, EventArgs e)
        {
            int type = GetRangeType();
            if (curType == type)
                return;

            if (type == 1)
            {
                SectionList.IsEnabled = true;
            }
            else
            {
                SectionList.IsEnabled = false;
            }
            curType = type;
            UpdateData();
        }

        /// <summary>
        /// A missing radio counts as index 0.
        /// </summary>
        private int GetRangeType()
        {
            ITalretecSelectEditable type = Type;
            return type == null ? 0 : type.SelectedIndex;
        }

        /// <summary>
        /// Radio index 0 writes 1 for every row. Otherwise it walks SelectedIndexes in the order
        /// given, writing 0 for each skipped row and 1 at each selected row. For example, 5 rows
        /// with selection {1,3} give 0,1,0,1, and entry 4 is not written here.
        /// </summary>
        private void UpdateData()
        {
            int index = 0;
            ParameterArray array = new ParameterArray(SectionList.RowCount);
            if (GetRangeType() == 0)
            {
                for (; index < SectionList.RowCount; index++)
                {
                    array.SetInt(index, 6, 1);
                }
            }
            else
            {
                foreach (int selectedIndex in SectionList.SelectedIndexes)
                {
                    for (; selectedIndex > index; index++)
                    {
                        array.SetInt(index, 6, 0);
                    }
                    array.SetInt(index++, 6, 1);
                }
            }
            Set.SetItemArray(28674, array);
        }

        /// <summary>
        /// The array is rebuilt before the base OK handling, so Set holds the final radio and
        /// selection state at that point.
        /// </summary>
        protected override void OnOK()
        {
            UpdateData();
            base.OnOK();
        }
    }
}

/*
 * Turns named method calls, with arguments and answers carried in parameter sets, into operations
 * on a ListView widget and on the DataTable behind its native ListViewImpl. Each cell's form
 * depends on its column's DataType: a horizontal Linear layout holding an optional check box and a
 * label, a Data object, or a plain string. SetItem builds cells in that form, and GetCaption and
 * GetItemImage read them back the same way. The check-box bit in m_StyleEx is consulted when a row
 * is inserted or a cell is built, so SetExtendedStyle has to run before InsertItem for check boxes
 * to appear. Text and image indexes for cells outside the table go into dictionaries kept in
 * Properties.Data1 and Data2, keyed "row:col". Unknown method names are passed to
 * WidgetHelper.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using BriraTor;

namespace Hwp.XControl
{
    /// <summary>
    /// Wraps one ListView, which the constructor also hands to WidgetHelper, so methods passed down
    /// to the base act on the same widget.
    /// </summary>
    public class ListViewHelper : WidgetHelper
    {
        private ListView m_ListView;
        /// <summary>
        /// Extended style bits as last given to SetExtendedStyle, starting at zero. Within this
        /// class only the check-box bit is tested, by HasCheckBox.
        /// </summary>
        private int m_StyleEx;

        public ListViewHelper(ListView listView) : base(listView)
        {
            m_ListView = listView;
        }

        /// <summary>
        /// Handled branches write any answer into the result set, mostly as item 1, and the method
        /// then returns true. Names it does not know return whatever WidgetHelper.Invoke returns.
        /// Some branches, such as SetNoListText, SetCurSel and UnselectAll, write no result at all.
        /// </summary>
        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
            {
                result.SetInt(1, 4, 8);
            }
            else if (method == "GetCount")
            {
                result.SetInt(1, 4, m_ListView.RowCount);
            }
            else if (method == "SetExtendedStyle")
            {
                // With one argument, that argument becomes the whole style. With two, the second
                // one becomes the style. With any other count the style is unchanged, and the
                // current style is returned in every case.
                if (args.GetItemCount() == 1)
                {
                    m_StyleEx = args.GetInt(1);
                }
                else if (args.GetItemCount() == 2)
                {
                    var nOld = args.GetInt(1);
                    m_StyleEx = args.GetInt(2);
                }
                result.SetInt(1, 4, m_StyleEx);
            }
            else if (method == "GetExtendedStyle")
            {
                result.SetInt(1, 4, m_StyleEx);
            }
            else if (method == "SetNoListText")
            {
                string text = args.GetString(1);
                m_ListView.SetNoList(text);
            }
            else if (method == "EnsureVisible")
            {
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                int nIndex = args.GetInt(1);
                int nPartialOk = args.GetInt(2);
                // The index is checked against the native Items. A valid index scrolls that item
                // into view and returns 1, and anything else returns 0.
                if (nIndex >= 0 && nIndex < listViewImpl.Items.Count)
                {
                    listViewImpl.ScrollIntoView(listViewImpl.Items.GetItemAt(nIndex));
                    result.SetInt(1, 4, 1);
                }
                else
                {
                    result.SetInt(1, 4, 0);
                }
            }
            else if (method == "SetItemText")
            {
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                int nRows = m_ListView.RowCount;
                // A list without a header is treated as having a single column. For example, a
                // header with 3 entries allows columns 0 to 2.
                int nColumns = (listViewImpl.Header != null) ? listViewImpl.Header.Count : 1;
                int nRow = args.GetInt(1);
                int nColumn = args.GetInt(2);
                string sText = args.GetString(3);
                // If the row or column is past the end, the table is left untouched and 0 is
                // returned.
                if (nRow < nRows && nColumn < nColumns)
                {
                    // Writing column 0 replaces the cell object, so its item data is read before
                    // the write and attached to the new cell afterwards. Other columns carry no
                    // item data here.
                    int nData = (nColumn == 0) ? GetItemData(listViewImpl.DataTable, nRow, 0) : 0;
                    SetItem(listViewImpl.DataTable, nRow, nColumn, sText);
                    if (nColumn == 0)
                        SetItemData(listViewImpl.DataTable, nRow, 0, nData);
                    result.SetInt(1, 4, 1);
                }
                else
                {
                    result.SetInt(1, 4, 0);
                }
            }
            else if (method == "GetItemText")
            {
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                int nRows = m_ListView.RowCount;
                int nColumns = (listViewImpl.Header != null) ? listViewImpl.Header.Count : 1;
                int nRow = args.GetInt(1);
                int nColumn = args.GetInt(2);
                // If the row or column is out of range, no string is placed in the result.
                if (nRow < nRows && nColumn < nColumns)
                {
                    result.SetString(1, GetCaption(listViewImpl.DataTable, nRow, nColumn));
                }
            }
            else if (method == "GetNextItem")
            {
                // The search starts one past the given index, so -1 starts at row 0, and any lower
                // start is raised to 0. Example: a start of 2 with LVNI_ALL returns 3 when there
                // are at least 4 rows, and -1 when there are 3 or fewer.
                int nStart = args.GetInt(1) + 1;
                int nFlags = args.GetInt(2);
                if (nStart < 0)
                {
                    nStart = 0;
                }
                if (nStart >= m_ListView.RowCount)
                {
                    result.SetInt(1, 4, -1);
                }
                else
                {
                    // LVNI_ALL returns the start index itself. With the selected bit set, the
                    // answer is the first entry of SelectedIndexes at or after the start, or -1 if
                    // there is none. Flags with neither of these set leave the result unset.
                    if (nFlags == Native.LVNI_ALL)
                    {
                        result.SetInt(1, 4, nStart);
                    }
                    else
                    {
                        if ((nFlags & Native.LVNI_SELECTED) != 0)
                        {
                            result.SetInt(1, 4, -1);
                            foreach (var i in m_ListView.SelectedIndexes)
                            {
                                if (i >= nStart)
                                {
                                    result.SetInt(1, 4, i);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else if (method == "InsertColumn")
            {
                var eventLock = new ListViewEventLock(m_ListView);
                int nCol = args.GetInt(1);
                string text = args.GetString(2);
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;

                // The column index becomes the column's name, unless that name is taken, when an
                // unused number is chosen instead.
                string name = nCol.ToString();
                // The new header entry and table column are always appended at the end; nCol only
                // supplies the name. Example: inserting column 0 when columns "0" and "1" already
                // exist tries "0", then "2" (the current count). If "2" is also taken it moves on
                // to "3".
                for (int n = listViewImpl.DataTable.Columns.Count; listViewImpl.DataTable.Columns.Contains(name); n++)
                    name = n.ToString();
                listViewImpl.Header.Add(new Talretec.Controls.Native.ListViewHeaderData(text, name));
                listViewImpl.DataTable.Columns.Add(name);
                // The answer is the column count after the insert.
                result.SetInt(1, 4, listViewImpl.DataTable.Columns.Count);

                eventLock.Release();
            }
            else if (method == "InsertItem")
            {
                var eventLock = new ListViewEventLock(m_ListView);
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                int nRows = m_ListView.RowCount;
                int nColumns = (listViewImpl.Header != null) ? listViewImpl.Header.Count : 1;
                int nRow = args.GetInt(1);
                int nColumn = args.GetInt(2);
                string sText = args.GetString(3);
                int nImage = args.GetInt(4);
                // A nonzero item 1000 asks for an image built from a bitmap. Items 1001 and 1002
                // give that bitmap's width and height.
                int nBitmap = args.GetInt(1000);
                Image image = null;
                // A row of -1 is refused and the answer is 0.
                if (nRow == -1)
                {
                    result.SetInt(1, 4, 0);
                }
                else if (nColumn < nColumns)
                {
                    // A row past the end is clamped to RowCount, which appends it. For example,
                    // with 3 rows, row 10 becomes row 3.
                    nRow = (nRow > nRows) ? nRows : nRow;
                    if (nBitmap != 0)
                    {
                        int nWidth = args.GetInt(1001);
                        int nHeight = args.GetInt(1002);

                        var paramSet = new TalretecParameterSet(1);
                        var result1 = new TalretecParameterSet(2);
                        IntPtr hBitmap = IntPtr.Zero;
                        // A zero width falls back to the column's actual width. Both sizes are
                        // converted from DIPs to pixels for the CreateItemBitmap request, while
                        // the image itself is built from nWidth and nHeight as they stand.
                        if (nWidth == 0)
                            nWidth = (int)listViewImpl.ColumnCollection[nColumn].ActualWidth;
                        paramSet.SetInt(1, 5, nRow);
                        paramSet.SetInt(2, 5, nColumn);
                        paramSet.SetInt(3, 5,
                            (int)CoordinateUtil.DipToPixel(nWidth, true));
                        paramSet.SetInt(4, 5,
                            (int)CoordinateUtil.DipToPixel(nHeight, false));
                        // The reply carries the bitmap handle in item 1, and a zero handle means
                        // no image is made. If the height asked for was 0, reply item 2, when
                        // present, supplies it.
                        if (XControlImpl.Invoke(m_ListView.Id, "CreateItemBitmap", paramSet, result1) == true)
                        {
                            hBitmap = (IntPtr)result1.GetInt(1);
                            if (hBitmap != IntPtr.Zero)
                            {
                                if (nHeight == 0)
                                {
                                    if (result1.ItemExist(2))
                                        nHeight = result1.GetInt(2);
                                }
                                image = Talretec.Controls.Image.CreateFromHBitmap(m_ListView.Engine, hBitmap, nWidth, nHeight);
                            }
                        }
                        // Both parameter sets are disposed whether or not the call succeeded or
                        // returned a handle.
                        paramSet.Dispose();
                        paramSet = null;
                        result1.Dispose();
                        result1 = null;
                    }
                    else if (nImage >= 0)
                    {
                        image = GetImage(nImage);
                        SetExtraImageItem(nRow, nColumn, nImage);
                    }
                    // A subitem only fills a row that already exists. After clamping, the only row
                    // that fails is one equal to RowCount, and that gives -1.
                    if (nColumn > 0) // SubItem
                    {
                        if (nRow < nRows)
                        {
                            SetItem(listViewImpl.DataTable, nRow, nColumn, sText, image);
                        }
                        else
                        {
                            result.SetInt(1, 4, -1);
                        }
                    }
                    else // Item
                    {
                        // With check boxes on, column 0 is switched to View, so SetItem builds a
                        // layout with a check box and a label for it.
                        if (HasCheckBox() == true)
                        {
                            if (listViewImpl.DataTable.Columns[0].DataType != typeof(View))
                                listViewImpl.DataTable.Columns[0].DataType = typeof(View);
                        }
                        // In an empty table the row is appended. Otherwise it is inserted at nRow,
                        // which after clamping can equal the row count and then adds the row at
                        // the end.
                        if (nRows == 0)
                        {
                            listViewImpl.DataTable.Rows.Add(listViewImpl.DataTable.NewRow());
                        }
                        else
                        {
                            listViewImpl.DataTable.Rows.InsertAt(listViewImpl.DataTable.NewRow(), nRow);
                        }
                        SetItem(listViewImpl.DataTable, nRow, nColumn, sText, image);
                        // Item 5, when present, becomes the new row's item data. It is attached
                        // only after SetItem, because SetItem is what creates the cell object.
                        if (args.ItemExist(5) == true)
                        {
                            int nData = args.GetInt(5);
                            SetItemData(listViewImpl.DataTable, nRow, 0, nData);
                        }
                    }
                    // A success reports the index of the inserted row, after clamping.
                    if (!result.ItemExist(1))
                        result.SetInt(1, 4, nRow);
                }
                else
                {
                    // A column past the header count gives -1.
                    result.SetInt(1, 4, -1);
                }

                eventLock.Release();
            }
            else if (method == "InsertItemEx")
            {
                result.SetInt(1, 4, 0);
            }
            else if (method == "SetItemState")
            {
                // Only the selected bit, when it appears in both the state and the mask, has an
                // effect. It adds the row to the selection, keeping other selected rows in
                // multi-select mode. Any valid index returns 1, even when nothing changes.
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                int nIndex = args.GetInt(1);
                if (nIndex >= 0 && nIndex < listViewImpl.Items.Count)
                {
                    int nState = args.GetInt(2);
                    uint nStateMask = (uint)args.GetInt(3);
                    if (((uint)(nState & nStateMask) & Native.LVIS_SELECTED) != 0)
                    {
                        SelectItem(nIndex, true);
                    }
                    result.SetInt(1, 4, 1);
                }
                else
                {
                    result.SetInt(1, 4, 0);
                }
            }
            else if (method == "GetItemState")
            {
                // The answer starts at 0. It becomes 1 only when the list is enabled, the mask
                // includes the selected bit, and SelectedIndexes contains the index. No other
                // state bit is ever reported.
                int nIndex = args.GetInt(1);
                result.SetInt(1, 4, 0);
                if (nIndex < m_ListView.RowCount)
                {
                    if (m_ListView.IsEnabled == true)
                    {
                        uint nStateMask = (uint)args.GetInt(2);
                        if ((uint)(nStateMask & Native.LVIS_SELECTED) != 0)
                        {
                            if (m_ListView.SelectedIndexes.Contains(nIndex) == true)
                            {
                                result.SetInt(1, 4, 1);
                            }
                        }
                    }
                }
            }
            else if (method == "SetItemData")
            {
                int nIndex = args.GetInt(1);
                int nData = args.GetInt(2);
                // Item data is always kept on the column 0 cell of the row.
                if (nIndex >= 0 && nIndex < m_ListView.RowCount)
                {
                    var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                    SetItemData(listViewImpl.DataTable, nIndex, 0, nData);
                    result.SetInt(1, 4, 1);
                }
                else
                {
                    result.SetInt(1, 4, 0);
                }
            }
            else if (method == "GetItemData")
            {
                int nIndex = args.GetInt(1);
                // An out-of-range index returns 0, the same value a row with stored data 0 gives.
                if (nIndex >= 0 && nIndex < m_ListView.RowCount)
                {
                    var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                    result.SetInt(1, 4, GetItemData(listViewImpl.DataTable, nIndex, 0));
                }
                else
                {
                    result.SetInt(1, 4, 0);
                }
            }
            else if (method == "SetItem")
            {
                var eventLock = new ListViewEventLock(m_ListView);
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                int nRows = m_ListView.RowCount;
                int nColumns = (listViewImpl.Header != null) ? listViewImpl.Header.Count : 1;
                int nRow = args.GetInt(1);
                int nColumn = args.GetInt(2);
                string sText = args.GetString(3);
                // A row or column outside the table is not refused. The text is stored in the
                // "row:col" dictionary and 1 is returned. A negative row inside the column range
                // returns 0.
                if (nRow >= nRows || nColumn >= nColumns)
                {
                    SetExtraItem(nRow, nColumn, sText);
                    result.SetInt(1, 4, 1);
                }
                else if (nRow < 0)
                {
                    result.SetInt(1, 4, 0);
                }
                else
                {
                    // Column 0 item data is carried over to the replacement cell, just as in
                    // SetItemText.
                    int nData = (nColumn == 0) ? GetItemData(listViewImpl.DataTable, nRow, 0) : 0;
                    SetItem(listViewImpl.DataTable, nRow, nColumn, sText);
                    if (nColumn == 0)
                        SetItemData(listViewImpl.DataTable, nRow, 0, nData);
                    result.SetInt(1, 4, 1);
                }

                eventLock.Release();
            }
            else if (method == "GetItem")
            {
                var eventLock = new ListViewEventLock(m_ListView);
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                int nResult = 0;
                // Only an image query that has row, column and mask is answered. In that case item
                // 2 is 1 when the table cell holds an image, and otherwise the index InsertItem
                // recorded for that cell, or 0. Item 1 is 1 when the query was answered and 0
                // otherwise.
                if (args.ItemExist(1) && args.ItemExist(2))
                {
                    int nRow = args.GetInt(1);
                    int nCol = args.GetInt(2);
                    if (args.ItemExist(3))
                    {
                        int nMask = args.GetInt(3);
                        if ((nMask & Native.LVIF_IMAGE) != 0)
                        {
                            if (GetItemImage(listViewImpl.DataTable, nRow, nCol) == null)
                            {
                                result.SetInt(2, 4, GetExtraImageItem(nRow, nCol));
                            }
                            else
                            {
                                result.SetInt(2, 4, 1);
                            }
                            nResult = 1;
                        }
                    }
                }
                result.SetInt(1, 4, nResult);

                eventLock.Release();
            }
            else if (method == "DeleteItem")
            {
                int nItem = args.GetInt(1);
                // The row count is the only bound checked before the row is removed.
                if (nItem < m_ListView.RowCount)
                {
                    m_ListView.RemoveRow(nItem);
                    result.SetInt(1, 4, 1);
                }
                else
                {
                    result.SetInt(1, 4, 0);
                }
            }
            else if (method == "DeleteAllItems")
            {
                m_ListView.Clear();
                result.SetInt(1, 4, 1);
            }
            else if (method == "GetSelectedCount")
            {
                result.SetInt(1, 4, m_ListView.SelectedIndexes.Count);
            }
            else if (method == "SetCurSel")
            {
                // Selects only this row, clearing any earlier selection in multi-select mode. An
                // index out of range is ignored, and no result is written either way.
                int nIndex = args.GetInt(1);
                SelectItem(nIndex);
            }
            else if (method == "FindItem")
            {
                // Only LVFI_STRING searches, comparing the column 0 caption of each row in order
                // and returning the first match or -1. LVFI_PARTIAL matches a substring anywhere
                // in the caption; without it, equality is required. Both comparisons are
                // case-sensitive. Example: with captions "Apple" and "Pineapple", a partial search
                // for "apple" returns 1.
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                uint nFlags = (uint)args.GetUInt(2);
                string sText = args.GetString(3);
                result.SetInt(1, 4, -1);
                if ((nFlags & Native.LVFI_STRING) != 0)
                {
                    for (int i = 0; i < m_ListView.RowCount; i++)
                    {
                        // Rows whose caption comes back null, such as a layout without a label,
                        // are skipped.
                        var text = GetCaption(listViewImpl.DataTable, i, 0);
                        if (text != null)
                        {
                            if ((nFlags & Native.LVFI_PARTIAL) != 0)
                            {
                                if (text.Contains(sText) == false)
                                    continue;
                                result.SetInt(1, 4, i);
                                break;
                            }
                            else if (text.Equals(sText))
                            {
                                result.SetInt(1, 4, i);
                                break;
                            }
                        }
                    }
                }
            }
            else if (method == "SelectITSItem")
            {
                // Behaves exactly like SetCurSel.
                int nIndex = args.GetInt(1);
                SelectItem(nIndex);
            }
            else if (method == "GetCurSel")
            {
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                result.SetInt(1, 4, listViewImpl.SelectedIndex);
            }
            else if (method == "SetColumnWidth")
            {
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                int col = args.GetInt(1);
                int width = args.GetInt(2);
                // The width is stored as given, with no DIP-to-pixel conversion. The answer is 1
                // if the column exists and 0 otherwise.
                if (col < listViewImpl.ColumnCollection.Count)
                    listViewImpl.ColumnCollection[col].Width = width;
                result.SetInt(1, 4, (col < listViewImpl.ColumnCollection.Count) ? 1 : 0);
            }
            else if (method == "GetColumnWidth")
            {
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                int col = args.GetInt(1);
                // Returns -1 for a column that does not exist. A negative stored Width falls back
                // to the rendered ActualWidth.
                int nResult = -1;
                if (col >= 0 && col < listViewImpl.ColumnCollection.Count)
                    nResult = (int)listViewImpl.ColumnCollection[col].Width;
                if (col >= 0 && col < listViewImpl.ColumnCollection.Count && nResult < 0)
                    nResult = (int)listViewImpl.ColumnCollection[col].ActualWidth;
                result.SetInt(1, 4, nResult);
            }
            else if (method == "SetCheck")
            {
                int riIndex = args.GetInt(1);
                int rIsChecked = args.GetInt(2);
                // The answer is 1 only when the row has a check box that was set, whatever the
                // requested state.
                bool isChecked = SetCheck(riIndex, rIsChecked != 0);
                result.SetInt(1, 4, (isChecked == true) ? 1 : 0);
            }
            else if (method == "GetCheck")
            {
                int row = args.GetInt(1);
                // The answer is 1 for a checked box, and 0 for an unchecked one or a row without a
                // box.
                int isChecked = GetCheck(row);
                result.SetInt(1, 4, isChecked);
            }
            else if (method == "UnselectAll")
            {
                var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
                listViewImpl.UnselectAll();
            }
            else
            {
                return base.Invoke(method, ref args, ref result);
            }
            return true;
        }

        /// <summary>
        /// Returns false, and leaves the selection unchanged, for an index outside the native
        /// Items. In single mode only SelectedIndex is set. Otherwise the selection is cleared
        /// first unless multiSelect is true, and then the item is added.
        /// </summary>
        private bool SelectItem(int index, bool multiSelect = false)
        {
            var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
            if (index < 0 || index >= listViewImpl.Items.Count)
                return false;
            if (m_ListView.SelectionMode == ListSelectionMode.Single)
            {
                listViewImpl.SelectedIndex = index;
            }
            else
            {
                if (multiSelect == false)
                    listViewImpl.SelectedItems.Clear();
                listViewImpl.SelectedItems.Add(listViewImpl.Items.GetItemAt(index));
            }
            return true;
        }

        /// <summary>
        /// Only Data cells can report an image. Layout and string cells give null, which makes
        /// GetItem fall back to the recorded image index.
        /// </summary>
        private Image GetItemImage(DataTable table, int row, int col)
        {
            if (table.Columns[col].DataType == typeof(Data))
            {
                var data = (table.Rows[row][col]) as Data;
                return data.Image;
            }
            return null;
        }

        /// <summary>
        /// Always puts a new cell object in place of the old one, in the form the column's DataType
        /// asks for. Columns of any other type are left as they were. For a string column the image
        /// is dropped.
        /// </summary>
        private void SetItem(DataTable table, int row, int col, string caption, Image image = null)
        {
            if (table.Columns[col].DataType == typeof(View))
            {
                Linear layout = Linear.Create(m_ListView.Engine);
                layout.Vert = false;
                if (col == 0 && HasCheckBox() == true)
                {
                    Check check = Check.Create(m_ListView.Engine);
                    // The Ids CHECK and LABEL are what GetCheckBox and GetCaption later search the
                    // layout for.
                    check.Id = "CHECK";
                    check.VertAlign = Talretec.Foundation.Interface.AttrType.VertAlign.Middle;
                    // Every check box built here reports to OnCheckChanged.
                    check.Commanding += OnCheckChanged;
                    layout.Add(check);
                }
                Label label = Label.Create(m_ListView.Engine);
                label.Id = "LABEL";
                label.Caption = caption;
                label.Image = image;
                label.Width = -2;
                layout.Add(label);
                table.Rows[row][col] = layout;
            }
            else if (table.Columns[col].DataType == typeof(Data))
            {
                table.Rows[row][col] = new Data(caption, image);
            }
            else if (table.Columns[col].DataType == typeof(string))
            {
                table.Rows[row][col] = caption;
            }
        }

        private void SetItemData(DataTable table, int row, int col, int data)
        {
            // Item data hangs on the cell object itself, so a caller replacing the cell through
            // SetItem sets it again on the new cell.
            Properties.SetObjectData(table.Rows[row][col], data);
        }

        private int GetItemData(DataTable table, int row, int col)
        {
            return Properties.GetObjectData(table.Rows[row][col]);
        }

        /// <summary>
        /// Reads the caption back in the same form SetItem wrote it. It returns null for a layout
        /// without a LABEL child or for a column of any other type.
        /// </summary>
        private string GetCaption(DataTable table, int row, int col)
        {
            if (table.Columns[col].DataType == typeof(View))
            {
                if (table.Rows[row][col] is Linear layout)
                {
                    if (layout.Find("LABEL", false) is Label label)
                    {
                        return label.Caption;
                    }
                }
            }
            else if (table.Columns[col].DataType == typeof(Data))
            {
                var data = (table.Rows[row][col]) as Data;
                return data.Caption;
            }
            else if (table.Columns[col].DataType == typeof(string))
            {
                return table.Rows[row][col] as string;
            }
            return null;
        }

        private void SetExtraItem(int row, int col, string text)
        {
            // Remove runs before Add so that a repeated key replaces the old text instead of
            // making Add throw. Example: row 12, column 3 gives the key "12:3".
            string key = row.ToString() + ":" + col.ToString();
            GetExtraItems().Remove(key);
            GetExtraItems().Add(key, text);
        }

        private string GetExtraItem(int row, int col)
        {
            string key = row.ToString() + ":" + col.ToString();
            if (GetExtraItems().TryGetValue(key, out string text))
                return text;
            return null;
        }

        /// <summary>
        /// The dictionary is created on first use and kept in Properties.Data1, so later calls
        /// share the same instance.
        /// </summary>
        private Dictionary<string, string> GetExtraItems()
        {
            if (Properties.Data1 == null)
            {
                Properties.Data1 = new Dictionary<string, string>();
            }
            return Properties.Data1 as Dictionary<string, string>;
        }

        private void SetExtraImageItem(int row, int col, int iImage)
        {
            string key = row.ToString() + ":" + col.ToString();
            GetExtraImageItems().Remove(key);
            GetExtraImageItems().Add(key, iImage);
        }

        /// <summary>
        /// Returns 0 when no index has been recorded for the cell.
        /// </summary>
        private int GetExtraImageItem(int row, int col)
        {
            string key = row.ToString() + ":" + col.ToString();
            if (GetExtraImageItems().TryGetValue(key, out int text))
                return text;
            return 0;
        }

        /// <summary>
        /// Created on first use in Properties.Data2, separate from the text dictionary.
        /// </summary>
        private Dictionary<string, int> GetExtraImageItems()
        {
            if (Properties.Data2 == null)
            {
                Properties.Data2 = new Dictionary<string, int>();
            }
            return Properties.Data2 as Dictionary<string, int>;
        }

        /// <summary>
        /// Returns whether a check box was found and set, so rows without one report false.
        /// </summary>
        private bool SetCheck(int row, bool isChecked)
        {
            var check = GetCheckBox(row);
            if (check != null)
            {
                check.IsChecked = isChecked;
                return true;
            }
            return false;
        }

        private int GetCheck(int row)
        {
            var check = GetCheckBox(row);
            if (check != null)
            {
                return (check.IsChecked == true) ? 1 : 0;
            }
            return 0;
        }

        private bool HasCheckBox()
        {
            return ((m_StyleEx & Native.LVS_EX_CHECKBOXES) != 0);
        }

        /// <summary>
        /// Returns null unless check boxes are on, column 0 holds View cells and the row is within
        /// the table. In that case it returns the CHECK child of that row's layout.
        /// </summary>
        private Check GetCheckBox(int row)
        {
            var listViewImpl = m_ListView.GetNativeImpl() as Talretec.Controls.Native.ListViewImpl;
            if (HasCheckBox() == true &&
                listViewImpl.DataTable.Columns[0].DataType == typeof(View)
                && (row >= 0) && (row < listViewImpl.DataTable.Rows.Count))
            {
                if ((listViewImpl.DataTable.Rows[row][0] as Linear).Find("CHECK", false) is Check check)
                    return check;
            }
            return null;
        }

        private void OnCheckChanged(object sender, EventArgs e)
        {
            var paramSet = new TalretecParameterSet(1);
            // The index sent is the first entry of SelectedIndexes, or -1 when nothing is
            // selected; the sender is not consulted. No reply set is passed with the event.
            paramSet.SetInt(1, 5,
                (m_ListView.SelectedIndexes.Count > 0) ? m_ListView.SelectedIndexes[0] : -1);
            XControlImpl.Invoke(m_ListView.Id, "EventListViewItemClicked", paramSet, null);
            paramSet.Dispose();
        }
    }
}

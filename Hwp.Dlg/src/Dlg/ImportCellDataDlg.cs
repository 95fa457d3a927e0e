using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwpEngineWrapper;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using System.Windows.Threading;
using CheckBox = System.Windows.Controls.CheckBox;
using DataGrid = Talretec.Controls.Widgets.DataGrid;
using ListView = Talretec.Controls.Widgets.ListView;

namespace Hwp.Dlg
{
    /// <summary>
    /// Dialog built from an XML layout name passed to the base class; the host fills it through
    /// OnUserDefinedMethod and reads the result from Set after OnOK.
    /// </summary>
    public class ImportCellDataDlg : Hwp.XControl.Dialog
    {
        //<<RowIndex,Colindex>, cellstring>
        Dictionary<KeyValuePair<int, int>, string> CellStrings;
        /// <summary>
        /// Highest row and column indices seen so far in CellStrings, which maps (row, column)
        /// pairs to cell text. Both are reset to zero together with CellStrings once a table is
        /// built, so each table spans 0..maxRow by 0..maxCol.
        /// </summary>
        int maxRow;
        int maxCol;
        /// <summary>
        /// Tag list: column 0 holds the tag name, column 1 the native control of a Combo whose item
        /// 0 is the undesignated entry.
        /// </summary>
        ListView tagHeaderView;
        DataGrid cellGrid;

        /// <summary>
        /// Fixed column width and row header width in device-independent units, applied in
        /// InitCellGrid.
        /// </summary>
        const double gridColWidth = 72;
        const double gridRowHeaderWidth = 50;

        /// <summary>
        /// Set when a new ItemsSource is assigned; the next LayoutUpdated uses it once to create
        /// header templates, after row containers exist.
        /// </summary>
        bool isNeedUpdateLayout_CellGrid;

        /// <summary>
        /// Name of the header checkbox last chosen, such as rowCheckBoxName plus a one-based row
        /// number; null until the user or CreateHeaderTemplate chooses one, and
        /// CreateArray_SelecedCells returns false while it is null.
        /// </summary>
        string curCheckedCheckboxName;
        /// <summary>
        /// Zero-based index of the chosen header row or column; CretaeCellDataTable uses -1 as a
        /// marker for no non-empty cell found yet.
        /// </summary>
        int curCheckboxheaderIndex;

        /// <summary>
        /// Set by UDM_OnCancel and read when the window source is initialized, to cancel the
        /// dialog.
        /// </summary>
        bool bCloseDialog = false;

        /// <summary>
        /// Prefixes of header checkbox names; the number after the prefix is one-based, so
        /// GetHeaderIndexInCellGridCheckBox subtracts one. A column checkbox carries the column
        /// number from getColumnIndex, not its letters.
        /// </summary>
        const string rowCheckBoxName = "CheckBoxSelectRow_";
        const string colCheckBoxName = "CheckBoxSelectCol_";

        //////////////////////////////////////////////////////////////////////////
        // 다이얼로그 불러오기 문서 설정 파라미터 인덱스
        private const int HWPITID_IMPORTCELLDATA_ROWINDEX = 1;
        /// <summary>
        /// Item ids read from args by UDM_ImportCellData for the row index, the column index and
        /// the cell text.
        /// </summary>
        private const int HWPITID_IMPORTCELLDATA_COLINDEX = 2;
        private const int HWPITID_IMPORTCELLDATA_CELLSTR = 3;

        /// <summary>
        /// Index of the undesignated entry that CreateHeaderListComboBox always adds first; a
        /// selection at or below it counts as no header in CreateArray_SelecedCells.
        /// </summary>
        private const int COMBO_UNDESIGNATED		= 0;

        //////////////////////////////////////////////////////////////////////////
        private enum ErrorCode
        {
            /// <summary>
            /// Outcomes of header matching; the two failure values choose the warning text in
            /// ShowErrorMessage.
            /// </summary>
            SUCESS = 1,
            FAIL_NOT_HEADERSELECTED = 2,
            FAIL_NOTMATCH_CELLDATA = 3
        }

        /// <summary>
        /// CellStrings is created here so that OnUserDefinedMethod and ImportCellData always find
        /// an existing dictionary.
        /// </summary>
        public ImportCellDataDlg(Engine engine)
            : base(engine, "hwp_createform_importcelldata_dlg.xml", "ImportCellDataDlg")
        {
            if (CellStrings == null)
            {
                CellStrings = new Dictionary<KeyValuePair<int, int>, string>();
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // The grid and the tag list must exist before ImportCellData assigns the grid's
            // ItemsSource.
            InitCellGrid();
            InitTag_Header_View();

            // Loads any cells already stored (with none, ImportCellData returns false and leaves
            // the grid empty), then subscribes to the native window's SourceInitialized, where the
            // dialog may confirm or cancel itself.
            ImportCellData();
            ((DialogImpl)this.GetNativeImpl()).SourceInitialized += ImportCellDataDlg_SourceInitialized;
        }

        /// <summary>
        /// 셀을 보여주는 CellGrid 관련 함수
        /// </summary>
        private void InitCellGrid()
        {
            // Configures the grid as read-only with cell or row-header selection. Column
            // virtualization is off while row virtualization stays on, so row containers can be
            // missing; LoadingRow and GetCell deal with that.
            cellGrid = Find("IDC_CellGrid", true) as DataGrid;

            System.Windows.Media.Brush lineColor = new SolidColorBrush(Color.FromArgb(255, 180, 180, 180));
            cellGrid.GetImpl().HeadersVisibility = DataGridHeadersVisibility.All;
            cellGrid.GetImpl().HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            cellGrid.GetImpl().VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            cellGrid.GetImpl().RowHeaderWidth = gridRowHeaderWidth;
            cellGrid.GetImpl().ColumnWidth = gridColWidth;
            cellGrid.GetImpl().SelectionMode = DataGridSelectionMode.Extended;
            cellGrid.GetImpl().SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            cellGrid.GetImpl().HorizontalGridLinesBrush = lineColor;
            cellGrid.GetImpl().VerticalGridLinesBrush = lineColor;
            cellGrid.GetImpl().CanUserAddRows = false;
            cellGrid.GetImpl().CanUserResizeRows = false;
            cellGrid.GetImpl().CanUserSortColumns = false;
            cellGrid.GetImpl().CanUserReorderColumns = false;
            cellGrid.GetImpl().EnableColumnVirtualization = false;
            cellGrid.GetImpl().EnableRowVirtualization = true;
            // LoadingRow redraws generated rows, BeginningEdit blocks editing, and LayoutUpdated
            // creates header templates once after a new table.
            cellGrid.GetImpl().LoadingRow += ImportCellDataDlg_LoadingRow;
            cellGrid.GetImpl().BeginningEdit += ImportCellDataDlg_BeginningEdit;
            cellGrid.GetImpl().LayoutUpdated += ImportCellDataDlg_LayoutUpdated;
        }

        /// <summary>
        /// Runs each time a row container is generated, including when virtualized rows scroll back
        /// into view. Once a header is chosen, it repaints the highlight and gives the row a fresh
        /// checkbox header that is checked only if this row is the chosen row header.
        /// </summary>
        private void ImportCellDataDlg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (curCheckedCheckboxName != null && curCheckedCheckboxName != string.Empty)
            {
                bool isRowHeader = true;
                int CheckedHeaderIndex = GetHeaderIndexInCellGridCheckBox(curCheckedCheckboxName, ref isRowHeader);
                // Repaints the highlight over all realized cells for the current header kind.
                SetCellBackground(isRowHeader);
                e.Row.HeaderTemplate = CreateRowHeaderTemplate((e.Row.GetIndex() + 1).ToString(), isRowHeader ? CheckedHeaderIndex == e.Row.GetIndex() : false);
            }
        }

        /// <summary>
        /// Builds a checkbox header for a row, named rowCheckBoxName plus HeaderName. Unlike
        /// CreateHeaderTemplate, it never calls OnCheckBoxCheckedChange, so reloading a row does
        /// not rebuild the combos.
        /// </summary>
        private DataTemplate CreateRowHeaderTemplate(string HeaderName, bool isChecked)
        {
            DataTemplate headerTemplate = new DataTemplate();
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(CheckBox));
            string checkBoxName = rowCheckBoxName + HeaderName;
            if (isChecked)
            {
                factory.SetValue(CheckBox.IsCheckedProperty, true);
            }
            factory.SetValue(CheckBox.NameProperty, checkBoxName);
            factory.AddHandler(CheckBox.ClickEvent, new RoutedEventHandler(CheckBoxSelectAll_Click));
            factory.SetValue(CheckBox.ContentProperty, HeaderName);
            headerTemplate.VisualTree = factory;
            return headerTemplate;
        }

        private void ImportCellDataDlg_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Cancelling every edit keeps the grid read-only while still allowing selection.
            e.Cancel = true;
        }

        private void ImportCellDataDlg_LayoutUpdated(object sender, EventArgs e)
        {
            // The flag makes this run once per imported table, although LayoutUpdated fires on
            // every layout pass.
            if (isNeedUpdateLayout_CellGrid)
            {
                CretaeHeaderTemplateInCellGrid();

                isNeedUpdateLayout_CellGrid = false;
            }
        }

        /// <summary>
        /// Gives every column a header template with its letter name and every realized row one
        /// with its one-based number; rows without a container are skipped here. If a header
        /// matches the default, CreateHeaderTemplate selects it at once.
        /// </summary>
        private void CretaeHeaderTemplateInCellGrid()
        {
            for (int i = 0; i < cellGrid.GetImpl().Columns.Count; i++)
            {
                cellGrid.GetImpl().Columns[i].HeaderTemplate = CreateHeaderTemplate(getColumnHeaderString(i), false);
            }

            for (Int32 i = 0; i < cellGrid.GetImpl().Items.Count; i++)
            {
                DataGridRow itemRow = (DataGridRow)cellGrid.GetImpl().ItemContainerGenerator.ContainerFromIndex(i);
                if (itemRow != null)
                {
                    itemRow.HeaderTemplate = CreateHeaderTemplate((itemRow.GetIndex() + 1).ToString(), true);
                }
            }
        }

        /// <summary>
        /// Turns a zero-based column index into one or two letters: 0 gives "A" and 25 gives "Z".
        /// For 27, getIntToChar(27 / 26 - 1) gives 'A' and getIntToChar(27 % 26) gives 'B', so the
        /// result is "AB".
        /// </summary>
        private string getColumnHeaderString(int index)
        {
            string str = "";

            if (index > 25)
            {
                str += getIntToChar(index / 26 - 1);
            }

            str += getIntToChar(index % 26);

            return str;
        }

        /// <summary>
        /// Offsets value from 'A', so 0 gives 'A' and 2 gives 'C'.
        /// </summary>
        private char getIntToChar(int value)
        {
            return Convert.ToChar((value + Convert.ToInt16('A')));
        }

        /// <summary>
        /// Builds a checkbox header for a row (HeaderName is its one-based number) or a column
        /// (HeaderName is its letters). The box starts checked when the registry header mode
        /// matches isRow and the header sits at curCheckboxheaderIndex. In that case
        /// OnCheckBoxCheckedChange runs at once, so the default header is highlighted and the
        /// combos are filled without a click.
        /// </summary>
        private DataTemplate CreateHeaderTemplate(string HeaderName, bool isRow)
        {
            DataTemplate headerTemplate = new DataTemplate();

            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(CheckBox));
            bool isChecked = false;

            string checkBoxName;
            if (isRow)
            {
                checkBoxName = rowCheckBoxName + HeaderName;
                if (IsRowHeader() == isRow)
                {
                    // Row names are one-based and curCheckboxheaderIndex is zero-based: with index
                    // 2, only the row named "3" is checked.
                    if (HeaderName == (curCheckboxheaderIndex + 1).ToString())
                    {
                        isChecked = true;
                    }
                }

            }
            else
            {
                // Column checkboxes carry the one-based number, so column "B" is named
                // colCheckBoxName + "2", which matches index 1.
                checkBoxName = colCheckBoxName + getColumnIndex(HeaderName);
                if ((IsRowHeader() == isRow) && (getColumnIndex(HeaderName) == curCheckboxheaderIndex + 1))
                {
                    isChecked = true;
                }
            }

            if (isChecked)
            {
                factory.SetValue(CheckBox.IsCheckedProperty, true);
                OnCheckBoxCheckedChange(checkBoxName);
            }
            factory.SetValue(CheckBox.NameProperty, checkBoxName);
            factory.AddHandler(CheckBox.ClickEvent, new RoutedEventHandler(CheckBoxSelectAll_Click));
            factory.SetValue(CheckBox.ContentProperty, HeaderName);
            headerTemplate.VisualTree = factory;
            return headerTemplate;
        }

        /// <summary>
        /// Reads RowHeader, defaulting to 1, from an ImportCellData key under the current user's
        /// Software registry hive, and returns true when it is 1. The key path puts a dot before
        /// the last character of VersionName, so "XY" becomes "X.Y". CreateSubKey opens the key, or
        /// creates it when it is absent.
        /// </summary>
        private bool IsRowHeader()
        {
            string VersionName = base.Engine.PathManager.VersionName;
            VersionName = VersionName.Insert(VersionName.Length - 1, ".").ToString();
            return (Int32)Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("TALRETEC").CreateSubKey("Hwp").CreateSubKey(VersionName).CreateSubKey("ImportCellData").GetValue("RowHeader", 1) == 1;
        }

        /// <summary>
        /// Reads column letters as a one-based base-26 number: "A" gives 1, "Z" gives 26, and "AB"
        /// gives (0*26+1)*26+2 = 28. That is one more than the zero-based index passed to
        /// getColumnHeaderString.
        /// </summary>
        private int getColumnIndex(string columnHeader)
        {
            int result = 0;
            int length = columnHeader.Length;
            for (int i = 0; i < length; i++)
            {
                char c = columnHeader[i];
                result *= 26;
                result += (c - 'A' + 1);
            }
            return result;
        }

        /// <summary>
        /// Runs after a header changes: it records the header's index and name, repaints the
        /// highlight, rebuilds each tag's combo from the header's cells, then preselects matching
        /// entries. The order matters, because the combos are filled from curCheckboxheaderIndex
        /// and can be matched only after they are replaced.
        /// </summary>
        private void OnCheckBoxCheckedChange(string checkBoxName)
        {
            bool isRow = false;
            curCheckboxheaderIndex = GetHeaderIndexInCellGridCheckBox(checkBoxName, ref isRow);
            curCheckedCheckboxName = checkBoxName;

            SetCellBackground(isRow);
            UpdateComboBoxStringInTagHeaderView(isRow);

            AutoTagAndHeaderMatching();
        }

        /// <summary>
        /// Parses a header checkbox name into a zero-based index and sets isRowHeader:
        /// "CheckBoxSelectRow_3" gives 2 and true, and "CheckBoxSelectCol_1" gives 0 and false. A
        /// name with neither prefix returns -1 and leaves isRowHeader as passed in.
        /// </summary>
        private int GetHeaderIndexInCellGridCheckBox(string Name, ref bool isRowHeader)
        {
            int HeaderIndex = -1;
            if (Name.IndexOf(rowCheckBoxName) >= 0)
            {
                Name = Name.Remove(0, rowCheckBoxName.Length);
                HeaderIndex = Int32.Parse(Name) - 1;
                isRowHeader = true;
            }
            else if (Name.IndexOf(colCheckBoxName) >= 0)
            {
                Name = Name.Remove(0, colCheckBoxName.Length);
                HeaderIndex = Int32.Parse(Name) - 1;
                isRowHeader = false;
            }

            return HeaderIndex;
        }

        /// <summary>
        /// Paints every realized cell white, then paints the chosen header row or column yellow;
        /// cells without a container are skipped.
        /// </summary>
        private void SetCellBackground(bool isRow)
        {
            for (int rowIndex = 0; rowIndex < cellGrid.GetImpl().Items.Count; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < cellGrid.GetImpl().Columns.Count; columnIndex++)
                {
                    DataGridCell cell = GetCell(rowIndex, columnIndex);
                    if (cell != null)
                    {
                        cell.Background = System.Windows.Media.Brushes.White;
                    }
                }
            }

            if (isRow == true)
            {
                for (int columnIndex = 0; columnIndex < cellGrid.GetImpl().Columns.Count; columnIndex++)
                {
                    DataGridCell cell = GetCell(curCheckboxheaderIndex, columnIndex);
                    if (cell != null)
                    {
                        cell.Background = System.Windows.Media.Brushes.Yellow;
                    }
                }
            }
            else
            {
                for (int rowIndex = 0; rowIndex < cellGrid.GetImpl().Items.Count; rowIndex++)
                {
                    DataGridCell cell = GetCell(rowIndex, curCheckboxheaderIndex);
                    if (cell != null)
                    {
                        cell.Background = System.Windows.Media.Brushes.Yellow;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cell container at the given indices, or null when the row has no container.
        /// If the row exists but its cells presenter is not yet in the visual tree, the row is
        /// scrolled into view and the lookup is tried once more.
        /// </summary>
        private DataGridCell GetCell(int rowIndex, int columnIndex)
        {
            DataGridRow row = (DataGridRow)cellGrid.GetImpl().ItemContainerGenerator.ContainerFromIndex(rowIndex);
            if (row != null)
            {
                System.Windows.Controls.Primitives.DataGridCellsPresenter presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(row);

                if (presenter == null)
                {
                    cellGrid.GetImpl().ScrollIntoView(row, cellGrid.GetImpl().Columns[columnIndex]);//try bringing it into view
                    presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(row);//try getting the presenter again
                }

                if (presenter != null)
                {
                    return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first descendant of type
        /// childItem, or null if there is none.
        /// </summary>
        private childItem GetVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                {
                    return (childItem)child;
                }
                else
                {
                    childItem childOfChild = GetVisualChild<childItem>(child);
                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the combo in every tag row with a fresh one. It lists the undesignated entry,
        /// then each non-empty text of the chosen header row or column in grid order, and its
        /// native control is stored in column 1 of the data table. Only realized cells are read,
        /// since GetCell returns null for the rest.
        /// </summary>
        private void UpdateComboBoxStringInTagHeaderView(bool isRow)
        {
            for (int RowIndex = 0; RowIndex < tagHeaderView.RowCount; RowIndex++)
            {
                Combo ListComboBox = CreateHeaderListComboBox(RowIndex);

                if (isRow)
                {
                    for (int columnIndex = 0; columnIndex < cellGrid.GetImpl().Columns.Count; columnIndex++)
                    {
                        DataGridCell cell = GetCell(curCheckboxheaderIndex, columnIndex);
                        if (cell != null)
                        {
                            DataGridCellInfo cellInfo = new DataGridCellInfo(cell);
                            int cellIndex = cellInfo.Column.DisplayIndex;
                            //Get Item (Row)
                            DataRowView itemRow = cellInfo.Item as DataRowView;
                            if (itemRow != null)
                            {
                                string s = itemRow[cellIndex].ToString();
                                if (s != string.Empty)
                                {
                                    ListComboBox.Add(new Data(s));
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int rowIndex = 0; rowIndex < cellGrid.GetImpl().Items.Count; rowIndex++)
                    {
                        DataGridCell cell = GetCell(rowIndex, curCheckboxheaderIndex);
                        if (cell != null)
                        {
                            DataGridCellInfo cellInfo = new DataGridCellInfo(cell);
                            int cellIndex = cellInfo.Column.DisplayIndex;
                            //Get Item (Row)
                            DataRowView itemRow = cellInfo.Item as DataRowView;
                            if (itemRow != null)
                            {
                                string s = itemRow[cellIndex].ToString();
                                if (s != string.Empty)
                                {
                                    ListComboBox.Add(new Data(s));
                                }
                            }
                        }
                    }
                }

                tagHeaderView.dataTable.Rows[RowIndex][1] = ListComboBox.GetNativeImpl();
            }
        }

        /// <summary>
        /// Disposes the native combo currently in the given tag row, if any, and returns a new
        /// Combo with the undesignated string as item 0, selected, and its Id set to the row index.
        /// During AddRows_TagHeaderView tagHeaderView is still null, so nothing is disposed.
        /// </summary>
        private Combo CreateHeaderListComboBox(int ListViewIndex)
        {
            if (tagHeaderView != null)
            {
                if (tagHeaderView.RowCount > ListViewIndex)
                {
                    ComboImpl selectItem = tagHeaderView.GetItem(ListViewIndex, 1) as ComboImpl;
                    if (selectItem != null)
                    {
                        selectItem.Dispose();
                    }
                }
            }

            Combo ListComboBox = Combo.Create(base.Engine);
            ListComboBox.Add(new Data(Engine.StringManager.GetString("IDS_ImportCellData_Undesignated", false)));
            ListComboBox.SelectedIndex = COMBO_UNDESIGNATED;
            ListComboBox.Id = ListViewIndex.ToString();

            return ListComboBox;
        }

        /// <summary>
        /// For each tag row, splits the tag text on '#'. For every non-empty part, it selects the
        /// first combo entry from index 1 whose caption equals that part, and later parts override
        /// earlier ones. With parts "Name" then "Title" and entries [undesignated, "Title",
        /// "Name"], "Name" selects 2 and then "Title" selects 1, leaving 1.
        /// </summary>
        private void AutoTagAndHeaderMatching()
        {
            for (var i = 0; i < tagHeaderView.dataTable.Rows.Count; i++)
            {
                var tagStr = tagHeaderView.dataTable.Rows[i][0] as string;

                if (tagStr == null)
                {
                    // A row without tag text or without a combo ends the whole pass, so later rows
                    // are left unmatched.
                    return;
                }

                ComboImpl combo = tagHeaderView.GetItem(i, 1) as ComboImpl;

                if (combo == null)
                {
                    return;
                }

                foreach (var tag in tagStr.Split('#'))
                {
                    if (tag.Equals(""))
                    {
                        continue;
                    }

                    for (var j = 1; j < combo.Items.Count; ++j)
                    {
                        Data d = combo.Items[j] as Data;

                        if (d != null && d.Caption.Equals(tag))
                        {
                            combo.SelectedIndex = j;
                            break;
                        }
                    }
                }
            }
        }

        private void CheckBoxSelectAll_Click(object sender, RoutedEventArgs e)
        {
            SelectAll_Click(sender as CheckBox);
        }

        /// <summary>
        /// Makes the header checkboxes act as a single choice: every checkbox in the grid's visual
        /// tree is cleared, the clicked one is set, and its name drives OnCheckBoxCheckedChange.
        /// </summary>
        private void SelectAll_Click(CheckBox checkBox)
        {
            if (checkBox == null)
            {
                return;
            }

            UnCheckAll(cellGrid.GetImpl());

            checkBox.IsChecked = true;

            OnCheckBoxCheckedChange(checkBox.Name);
        }

        /// <summary>
        /// Recursively clears every CheckBox under obj; it does not look inside a CheckBox it has
        /// found.
        /// </summary>
        private void UnCheckAll(DependencyObject obj)
        {
            if (obj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                    if (child != null && child is CheckBox)
                    {
                        (child as CheckBox).IsChecked = false;
                    }
                    else
                    {
                        UnCheckAll(child);
                    }
                }
            }
        }

        /// <summary>
        /// 태그 이름 목록과 한셀 헤더 이름 목록을 보여주는 ListView 관련 함수
        /// </summary>
        private void InitTag_Header_View()
        {
            // The table and its combos are built before the list view is looked up, so
            // CreateHeaderListComboBox sees no list view yet.
            DataTable data = CreateDataTable();
            AddRows_TagHeaderView(data);

            tagHeaderView = Find("IDC_TAG_HEADER_LIST", true) as ListView;
            tagHeaderView.IsEventLock = false;
            tagHeaderView.ItemHeight = 35;
            tagHeaderView.Clear();
            tagHeaderView.dataTable = data;
            tagHeaderView.MinHeight = 333;
            tagHeaderView.MinWidth = 250;
        }

        /// <summary>
        /// Column 0 holds the tag text; column 1 holds a FrameworkElement, the native control of
        /// the tag's combo.
        /// </summary>
        private DataTable CreateDataTable()
        {
            DataTable data = new DataTable()
            {
                Columns = {
                    new DataColumn("{IDS_ImportCellData_TagName}"),
                    new DataColumn("{IDS_ImportCellData_ExcelHeader}",typeof(FrameworkElement))
                    },
            };
            return data;
        }

        /// <summary>
        /// Adds one row per distinct tag, each with a new combo whose Id is the row position.
        /// </summary>
        private void AddRows_TagHeaderView(DataTable data)
        {
            HashSet<string> setTag = new HashSet<string>();
            GetTags(ref setTag);

            int index = 0;
            foreach (var tag in setTag)
            {
                Combo ListComboBox = CreateHeaderListComboBox(index++);

                data.Rows.Add(new object[]
                {
                    tag,
                    ListComboBox.GetNativeImpl()
                });
            }
        }

        /// <summary>
        /// Collects every non-empty metatag string from the engine's metatag enumerator, and the
        /// HashSet drops duplicates. If InitMetaTag fails, setTag stays empty and the tag list has
        /// no rows.
        /// </summary>
        private void GetTags(ref HashSet<string> setTag)
        {
            HwpMetatagCli metaTag = new HwpMetatagCli();

            if (metaTag.InitMetaTag() == false)
            {
                return;
            }

            string metatagString = string.Empty;
            MetaTagInfoCli MetaInfo = new MetaTagInfoCli();
            while (metaTag.NextMetaTagString(ref metatagString, MetaInfo) == true)
            {
                if (metatagString != string.Empty)
                {
                    setTag.Add(metatagString);
                }
            }

            metaTag.Dispose();
        }

        /// <summary>
        /// 한셀 파일 또는 문서 불러오기 관련 함수
        /// </summary>
        private bool ImportCellData()
        {
            // Builds a DataTable from CellStrings and binds it to the grid; with no stored cells,
            // nothing changes. After binding, the flag requests header templates on the next
            // layout pass. CellStrings, maxRow and maxCol are then reset, so the next batch of
            // UDM_ImportCellData calls starts from an empty store.
            if (IsExistImportCellData() == false)
            {
                return false;
            }
            DataTable cellDataTable = new DataTable();
            if (CretaeCellDataTable(ref cellDataTable) == false)
            {
                return false;
            }
            cellGrid.GetImpl().ItemsSource = cellDataTable.DefaultView;
            isNeedUpdateLayout_CellGrid = true;

            CellStrings.Clear();
            maxCol = maxRow = 0;

            return true;
        }

        /// <summary>
        /// True when at least one cell has been added since the last import.
        /// </summary>
        private bool IsExistImportCellData()
        {
            if (CellStrings.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates maxCol + 1 lettered columns and maxRow + 1 rows filled from CellStrings. Every
        /// (row, column) pair in that range must have been added, since the dictionary indexer
        /// throws on a missing key. It also picks the default header: the first row with a
        /// non-empty cell, or 0 when every cell is empty. With rows 0 and 1 empty and row 2 holding
        /// text, the header is 2.
        /// </summary>
        private bool CretaeCellDataTable(ref DataTable cellDataTable)
        {
            for (int ColumnIndex = 0; ColumnIndex <= maxCol; ColumnIndex++)
            {
                DataColumn column = new DataColumn(getColumnHeaderString(ColumnIndex));
                cellDataTable.Columns.Add(column);
            }

            // -1 means no non-empty cell has been found yet; IsChangedCheckboxHeaderIndex reads
            // it.
            curCheckboxheaderIndex = -1;
            for (int RowIndex = 0; RowIndex <= maxRow; RowIndex++)
            {
                DataRow row = cellDataTable.NewRow();
                
                for (int ColIndex = 0; ColIndex <= maxCol; ColIndex++)
                {
                    string stringCell = CellStrings[new KeyValuePair<int, int>(RowIndex, ColIndex)];
                    row[ColIndex] = stringCell;
                    if((stringCell.Length != 0) && (IsChangedCheckboxHeaderIndex() == false))
                    {
                        curCheckboxheaderIndex = RowIndex;
                    }
                }
                
                cellDataTable.Rows.Add(row);
            }

            if (IsChangedCheckboxHeaderIndex() == false)
            {
                curCheckboxheaderIndex = 0;
            }

            return true;
        }

        /// <summary>
        /// True once curCheckboxheaderIndex holds a real index, that is, zero or more.
        /// </summary>
        private bool IsChangedCheckboxHeaderIndex()
        {
            if(curCheckboxheaderIndex < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs when the native window gets its source. With AutoCreateDocument on, OnOK is tried
        /// at once; otherwise an earlier UDM_OnCancel closes the dialog through OnCancel.
        /// </summary>
        private void ImportCellDataDlg_SourceInitialized(object sender, EventArgs e)
        {
            if (IsAutoCreate() == true)
            {
                OnOK();
                return;
            }

            if (bCloseDialog)
            {
                OnCancel();

                return;
            }
        }

        /// <summary>
        /// Reads AutoCreateDocument from the same registry key as IsRowHeader, defaulting to 1, so
        /// the dialog confirms itself unless the value holds something else.
        /// </summary>
        private bool IsAutoCreate()
        {
            string VersionName = base.Engine.PathManager.VersionName;
            VersionName = VersionName.Insert(VersionName.Length - 1, ".").ToString();
            if ((Int32)Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("TALRETEC").CreateSubKey("Hwp").CreateSubKey(VersionName).CreateSubKey("ImportCellData").GetValue("AutoCreateDocument", 1) == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Host entry point. UDM_ImportCellData stores one cell and widens maxRow and maxCol.
        /// UDM_ImportCellData_End builds and shows the table. UDM_ShowFileDialog opens the file
        /// dialog owned by the active view's window, and UDM_OnCancel requests closing. Any other
        /// name returns false.
        /// </summary>
        protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "UDM_ImportCellData")
            {
                int RowIndex = args.GetInt(HWPITID_IMPORTCELLDATA_ROWINDEX);
                int ColIndex = args.GetInt(HWPITID_IMPORTCELLDATA_COLINDEX);
                string cellStr = args.GetString(HWPITID_IMPORTCELLDATA_CELLSTR);

                // Dictionary.Add throws ArgumentException when the same row and column arrive
                // twice before the table is built.
                CellStrings.Add(new KeyValuePair<int, int>(RowIndex, ColIndex), cellStr);

                if (RowIndex > maxRow)
                {
                    maxRow = RowIndex;
                }

                if (ColIndex > maxCol)
                {
                    maxCol = ColIndex;
                }

                return true;
            }
            else if (method == "UDM_ImportCellData_End")
            {
                ImportCellData();
                return true;
            }
            else if (method == "UDM_ShowFileDialog")
            {
                HwpCellFileDlg dlg = new HwpCellFileDlg();

                // args is passed by ref so that the file dialog can write its result back to the
                // caller.
                dlg.ShowFileDialog(ref args, base.Engine,HwpEngineSiteCli.GetInstance().GetActiveView().GetWindowHandle());

                return true;
            }
            else if (method == "UDM_OnCancel")
            {
                bCloseDialog = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sizes the array for one set per tag row and closes the dialog only when
        /// CreateArray_SelecedCells succeeds. On failure the dialog stays open, and a warning is
        /// shown unless no header was chosen.
        /// </summary>
        protected override void OnOK()
        {
            TalretecParameterArray selecedHeaderList = new TalretecParameterArray(tagHeaderView.RowCount);

            if (CreateArray_SelecedCells(ref selecedHeaderList) == false)
            {
                return;
            }

            // The trimmed array of per-tag sets is stored under HWPITID_IMPORTCELLDATA before the
            // base OK handling runs.
            Set.SetItemArray((int)BriraTor.Parameteritem.HWPITID_IMPORTCELLDATA,selecedHeaderList);
            
            base.OnOK();
        }

        /// <summary>
        /// Fills selecedHeaderList with one set per tag whose combo names a header caption with
        /// selected data cells after the header. Reports failure when no tag was assigned or when
        /// no assigned tag yielded cells.
        /// </summary>
        private bool CreateArray_SelecedCells(ref TalretecParameterArray selecedHeaderList)
        {
            if (curCheckedCheckboxName == null)
            {
                return false;
            }

            // An empty selection means all cells are used.
            if(cellGrid.GetImpl().SelectedCells.Count == 0)
            {
                cellGrid.GetImpl().SelectAll();
            }

            bool isRow = true;
            int curCheckedHeaderIndex = GetHeaderIndexInCellGridCheckBox(curCheckedCheckboxName, ref isRow);

            // Groups the selected data cells by the header position they belong to; each tag then
            // looks up its group by index.
            Dictionary<int, List<string>> tagHeaderCellList = MakeHeaderCellList(isRow, curCheckedHeaderIndex);
            
            int selectedHeaderIndex = 0;
            bool isSuceessHeaderSelect = false;
            for (int i = 0; i < tagHeaderView.RowCount; i++)
            {
                //Get Tag Name
                string tagName = tagHeaderView.GetItem(i, 0) as string;
                if (tagName == null)
                {
                    continue;
                }

                //Get SelectedComboIndex
                ComboImpl listComboboxImpl = tagHeaderView.GetItem(i, 1) as ComboImpl;
                if (listComboboxImpl == null || listComboboxImpl.SelectedIndex <= 0)
                {
                    continue;
                }

                // FindHeaderIndex returns 0 when the caption is not found, so an unmatched caption
                // falls back to the first column or row.
                int headerIndex = FindHeaderIndex(((Data)listComboboxImpl.SelectedItem).Caption, isRow, curCheckedHeaderIndex);
                isSuceessHeaderSelect = true;

                TalretecParameterSet setSelectedCells = CreateSelectedSet(ref tagHeaderCellList, headerIndex, tagName);
                if (setSelectedCells == null)
                {
                    continue;
                }

                // Sets are packed from position 0 in tag order, skipping tags whose header has no
                // selected cells.
                selecedHeaderList.SetItemSet(selectedHeaderIndex++, setSelectedCells);
            }

            if(isSuceessHeaderSelect == false)
            {
                ShowErrorMessage(ErrorCode.FAIL_NOT_HEADERSELECTED);
                return false;
            }

            if (selectedHeaderIndex == 0)
            {
                ShowErrorMessage(ErrorCode.FAIL_NOTMATCH_CELLDATA);
                return false;
            }

            // Shrinks the array from the number of tag rows to the number of sets written.
            selecedHeaderList.SetCount(selectedHeaderIndex);

            return true;
        }

        /// <summary>
        /// Finds the column (for a row header) or the row (for a column header) whose header cell
        /// at curHeaderIndex equals strHeaderName. The first equal caption wins, and 0 is returned
        /// when none matches.
        /// </summary>
        private int FindHeaderIndex(string strHeaderName, bool isRowHeader, int curHeaderIndex)
        {
            if (isRowHeader)
            {
                DataRowView itemRow = cellGrid.GetImpl().Items[curHeaderIndex] as DataRowView;
                for (int i = 0; i < itemRow.Row.Table.Columns.Count; i++)
                {
                    if (strHeaderName == itemRow.Row[i].ToString())
                    {
                        return i;
                    }
                }
            }
            else
            {
                for (int i = 0; i < cellGrid.GetImpl().Items.Count; i++)
                {
                    DataRowView itemRow = cellGrid.GetImpl().Items[i] as DataRowView;
                    if (strHeaderName == itemRow.Row[curHeaderIndex].ToString())
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Maps each column (for a row header) or row (for a column header) to the texts of its
        /// selected cells in selection order, skipping cells at or before the header. With header
        /// row 0 and selected cells at (0,1), (1,1) and (2,1), row 0 is skipped and key 1 gets the
        /// texts of (1,1) and (2,1).
        /// </summary>
        private Dictionary<int, List<string>> MakeHeaderCellList(bool isRowHeader, int headerIndex)
        {
            Dictionary<int, List<string>> Header_CellList = new Dictionary<int, List<string>>();
            int ColumnIndex = 0;
            int RowIndex = 0;
            foreach(DataGridCellInfo SelectedCell in cellGrid.GetImpl().SelectedCells)
            {
                ColumnIndex = SelectedCell.Column.DisplayIndex;
                RowIndex = cellGrid.GetImpl().Items.IndexOf(SelectedCell.Item);

                string cellString = (SelectedCell.Item as DataRowView)[ColumnIndex].ToString();

                if (isRowHeader)
                {
                    if(RowIndex <= headerIndex)
                    {
                        continue;
                    }

                    if (!Header_CellList.ContainsKey(ColumnIndex))
                    {
                        Header_CellList.Add(ColumnIndex, new List<string>());
                    }
                    Header_CellList[ColumnIndex].Add(cellString);
                }
                else
                {
                    if(ColumnIndex <= headerIndex)
                    {
                        continue;
                    }
                    if (!Header_CellList.ContainsKey(RowIndex))
                    {
                        Header_CellList.Add(RowIndex, new List<string>());
                    }
                    Header_CellList[RowIndex].Add(cellString);
                }
            }
            return Header_CellList;
        }

        /// <summary>
        /// Returns null when the header position has no selected cells; otherwise returns a set
        /// holding the tag name and a string array of those cells.
        /// </summary>
        private TalretecParameterSet CreateSelectedSet(ref Dictionary<int, List<string>> HeaderCellList, int curHeaderIndex, string TagName)
        {
            if (!HeaderCellList.ContainsKey(curHeaderIndex))
            {
                return null;
            }
            if (HeaderCellList[curHeaderIndex].Count <= 0)
            { 
                return null;
            }

            TalretecParameterSet talretecParameterSet = new TalretecParameterSet((int)Parameterset.HWPPSID_IMPORTCELLDATA);

            talretecParameterSet.SetString((int)BriraTor.Parameteritem.HWPITID_IMPORTCELLDATA_TAGNAME, TagName);

            TalretecParameterArray cellList = new TalretecParameterArray(HeaderCellList[curHeaderIndex].Count);
            for (int i = 0; i < HeaderCellList[curHeaderIndex].Count; i++)
            {
                cellList.SetString(i, HeaderCellList[curHeaderIndex][i]);
            }
            talretecParameterSet.SetItemArray((int)BriraTor.Parameteritem.HWPITID_IMPORTCELLDATA_CELLARRAY, cellList);
            return talretecParameterSet;
        }

        /// <summary>
        /// By default, posts itself back to the dispatcher at Loaded priority and shows the message
        /// box only on that second, synchronous call, so it appears after the current handler
        /// returns.
        /// </summary>
        private void ShowErrorMessage(ErrorCode errorCode, bool async = true)
        {
            if (true == async)
            {
                Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    ShowErrorMessage(errorCode, false);
                }), DispatcherPriority.Loaded);

                return;
            }

            var titleString = Engine.StringManager.GetString("IDS_ImportCellData", false);

            if (errorCode == ErrorCode.FAIL_NOT_HEADERSELECTED)
            {
                var errorString = Engine.StringManager.GetString("IDS_ImportCellData_ERROR_NOT_HEADERSELECTED", false);
                Engine.Framework.ShowMessageBox(errorString, titleString, 0x30 /** MB_ICONWARNING */);
            }
            else if(errorCode == ErrorCode.FAIL_NOTMATCH_CELLDATA)
            {
                var errorString = Engine.StringManager.GetString("IDS_ImportCellData_ERROR_NOTMATCH_CELLDATA", false);
                Engine.Framework.ShowMessageBox(errorString, titleString, 0x30 /** MB_ICONWARNING */);
            }
        }

        private bool disposed = false;
        /// <summary>
        /// Guarded so that repeated calls do nothing; event handlers are detached only when
        /// disposing is true, before the base Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (true == disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Detaches the window and grid handlers added in OnInitDialog and InitCellGrid and drops
        /// the grid reference; the null check makes a second call skip the grid.
        /// </summary>
        protected void UnregisterEvent()
        {
            ((DialogImpl)this.GetNativeImpl()).SourceInitialized -= ImportCellDataDlg_SourceInitialized;

            if (cellGrid != null)
            {
                cellGrid.GetImpl().LoadingRow -= ImportCellDataDlg_LoadingRow;
                cellGrid.GetImpl().LayoutUpdated -= ImportCellDataDlg_LayoutUpdated;
                cellGrid.GetImpl().BeginningEdit -= ImportCellDataDlg_BeginningEdit;
                cellGrid = null;
            }
        }
    }
}

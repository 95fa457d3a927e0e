/*
 * Wraps a lazily built WPF list view in a GridView layout, whose columns come from header data and
 * whose rows are bound to a DataTable's default view. Row methods edit only the table, and the
 * control follows through the binding. Table change events repaint a placeholder background while
 * the table is empty. Selection changes made by the user run the command and raise Commanding.
 * Changes made through the selection properties are muted by the event lock. Header clicks are
 * told apart into single and double clicks by comparing the header caption and the time since the
 * last click.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A table of rows: its columns come from the header data, its rows live in a DataTable.
    /// A change of selection runs the command and raises Commanding.
    /// </summary>
    public class ListView : Widget, ITalretecListView
    {
        /// <summary>
        /// Created on first use by GetImpl; stays null until any property, event or method needs
        /// the control.
        /// </summary>
        private ListViewImpl impl;
        /// <summary>
        /// Columns are built from this list once, when the control is created; entries added later
        /// get no column.
        /// </summary>
        private readonly List<ListViewHeaderData> headers;
        private DataTable table;
        private ListSelectionMode selectionMode = ListSelectionMode.Single;
        private EventHandler commanding;
        /// <summary>
        /// Column index mapped to the width it had before HideColumn set it to zero.
        /// </summary>
        private readonly Dictionary<int, double> hiddenWidths = new Dictionary<int, double>();
        /// <summary>
        /// Environment.TickCount value at the last header click, compared with the next click to
        /// detect a double click.
        /// </summary>
        private int lastHeaderClick;
        /// <summary>
        /// NaN until ItemHeight is set, meaning rows size themselves.
        /// </summary>
        private double itemHeight = double.NaN;
        private string noListText;
        private Image noListImage;
        private bool disposed;

        public ListView(Engine engine, List<ListViewHeaderData> headers, DataTable table)
            : base(engine)
        {
            // Null arguments become empty collections, so later code never checks for null.
            this.headers = headers ?? new List<ListViewHeaderData>();
            this.table = table ?? new DataTable();
        }

        #region Properties

        public int RowCount
        {
            get { return this.table.Rows.Count; }
        }

        public int SelectedIndex
        {
            get { return GetImpl().SelectedIndex; }
            // The lock keeps impl_SelectionChanged from running the command or raising Commanding
            // for a selection set in code.
            set { IsEventLock = true; GetImpl().SelectedIndex = value; IsEventLock = false; }
        }

        public IList<int> SelectedIndexes
        {
            get { return ListBoxSelection.GetIndexes(GetImpl()); }
            set
            {
                IsEventLock = true;
                // Indexes out of range are skipped, and null only clears the selection.
                ListBoxSelection.SetIndexes(GetImpl(), value);
                IsEventLock = false;
            }
        }

        /// <summary>
        /// Disable makes the rows read-only for the mouse; the others map onto WPF selection modes.
        /// </summary>
        public ListSelectionMode SelectionMode
        {
            get { return this.selectionMode; }
            set
            {
                this.selectionMode = value;
                // Disable has no WPF counterpart, so it becomes Single here and is then made
                // unclickable on the next line.
                GetImpl().SelectionMode = value == ListSelectionMode.Multiple ? System.Windows.Controls.SelectionMode.Multiple
                    : value == ListSelectionMode.Extended ? System.Windows.Controls.SelectionMode.Extended
                    : System.Windows.Controls.SelectionMode.Single;
                GetImpl().IsHitTestVisible = value != ListSelectionMode.Disable;
            }
        }

        public bool HeaderVisibility
        {
            // Reads true whenever no header container style is set. A style set by
            // SetHeaderContextMenu therefore also reads as false.
            get { return GetHeaderStyle() == null; }
            set
            {
                GridView view = GetImpl().View as GridView;
                if (view == null) return;
                if (value)
                {
                    // Removing the style restores the default header, undoing the collapse setter
                    // below.
                    view.ColumnHeaderContainerStyle = null;
                }
                else
                {
                    Style hidden = new Style(typeof(GridViewColumnHeader));
                    hidden.Setters.Add(new Setter(UIElement.VisibilityProperty, System.Windows.Visibility.Collapsed));
                    view.ColumnHeaderContainerStyle = hidden;
                }
            }
        }

        /// <summary>
        /// Whether the column headers can be resized by their grippers.
        /// </summary>
        public bool GripperVisibility
        {
            // Reads false whenever the control's view is not a GridView.
            get { return GetImpl().View is GridView && ((GridView)GetImpl().View).AllowsColumnReorder; }
            set { GridView view = GetImpl().View as GridView; if (view != null) view.AllowsColumnReorder = value; }
        }

        public double? DefaultWidth
        {
            // WPF reports an unset size as NaN, which this getter maps to null; a null passed to
            // the setter leaves the size unchanged.
            get { return double.IsNaN(GetImpl().Width) ? (double?)null : GetImpl().Width; }
            set { if (value.HasValue) GetImpl().Width = value.Value; }
        }

        public double? DefaultHeight
        {
            get { return double.IsNaN(GetImpl().Height) ? (double?)null : GetImpl().Height; }
            set { if (value.HasValue) GetImpl().Height = value.Value; }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return ScrollViewer.GetVerticalScrollBarVisibility(GetImpl()); }
            set { ScrollViewer.SetVerticalScrollBarVisibility(GetImpl(), value); }
        }

        /// <summary>
        /// Tab moves the keyboard focus into the rows rather than past the list.
        /// </summary>
        public bool IsKeyboardFocusInItem
        {
            // Continue lets Tab walk through the rows; Once gives the list a single tab stop.
            get { return System.Windows.Input.KeyboardNavigation.GetTabNavigation(GetImpl()) == System.Windows.Input.KeyboardNavigationMode.Continue; }
            set { System.Windows.Input.KeyboardNavigation.SetTabNavigation(GetImpl(), value ? System.Windows.Input.KeyboardNavigationMode.Continue : System.Windows.Input.KeyboardNavigationMode.Once); }
        }

        #endregion

        #region Events

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        /// <summary>
        /// Raised by impl_MouseDoubleClick only while some row is selected.
        /// </summary>
        public event RoutedEventHandler ItemDbClicked;

        /// <summary>
        /// A row was clicked.
        /// </summary>
        public event RoutedEventHandler ItemClicked;

        /// <summary>
        /// A column header was clicked; ClickedHeaderColumnText names it.
        /// </summary>
        public event RoutedEventHandler HeaderClicked;

        public event RoutedEventHandler HeaderDbClicked;

        public event System.Windows.Input.KeyEventHandler KeyDown
        {
            // These events forward straight to the native control, so subscribing creates it if it
            // does not exist yet.
            add { GetImpl().KeyDown += value; }
            remove { GetImpl().KeyDown -= value; }
        }

        public event System.Windows.Input.MouseButtonEventHandler MouseRightButtonUp
        {
            add { GetImpl().MouseRightButtonUp += value; }
            remove { GetImpl().MouseRightButtonUp -= value; }
        }

        public event RoutedEventHandler GotFocus
        {
            add { GetImpl().GotFocus += value; }
            remove { GetImpl().GotFocus -= value; }
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { GetImpl().SelectionChanged += value; }
            remove { GetImpl().SelectionChanged -= value; }
        }

        #endregion

        /// <summary>
        /// The table holding the rows; a new table replaces the rows shown.
        /// </summary>
        public DataTable dataTable
        {
            get { return this.table; }
            set
            {
                // Null becomes an empty table, so RowCount and the row methods keep working.
                DataTable table = value ?? new DataTable();
                if (this.impl != null)
                {
                    // The three handlers move from the old table to the new one, so edits to the
                    // old table no longer trigger ShowNoList.
                    this.table.RowChanged -= table_RowsChanged;
                    this.table.RowDeleted -= table_RowsChanged;
                    this.table.TableCleared -= table_Cleared;
                    table.RowChanged += table_RowsChanged;
                    table.RowDeleted += table_RowsChanged;
                    table.TableCleared += table_Cleared;
                    this.impl.DataTable = table;
                    this.impl.ItemsSource = table.DefaultView;
                }
                // Before the control exists, only the field changes; GetImpl later subscribes to
                // whatever table is current.
                this.table = table;
                // Runs after the field is replaced, because ShowNoList counts the rows of
                // this.table.
                if (this.impl != null) ShowNoList();
            }
        }

        /// <summary>
        /// The header data of the columns.
        /// </summary>
        public List<ListViewHeaderData> Header
        {
            get { return this.headers; }
        }

        /// <summary>
        /// The caption of the column header clicked last.
        /// </summary>
        public string ClickedHeaderColumnText { get; private set; }

        /// <summary>
        /// A hidden column keeps its place but takes no width.
        /// </summary>
        public void HideColumn(int index, bool hide)
        {
            GridView view = GetImpl().View as GridView;
            // Indexes outside the columns are ignored.
            if (view == null || index < 0 || index >= view.Columns.Count) return;
            GridViewColumn column = view.Columns[index];
            if (hide)
            {
                // The width is saved only when positive, so hiding an already hidden column keeps
                // the earlier width. For example, a column of width 120 saves 120, and a second
                // hide leaves the 120 in place.
                if (column.Width > 0) this.hiddenWidths[index] = column.Width;
                column.Width = 0;
            }
            else
            {
                double width;
                // Order of choice: the saved width, then the header's DefaultWidth, then NaN,
                // which lets the column size itself.
                column.Width = this.hiddenWidths.TryGetValue(index, out width) ? width : (index < this.headers.Count ? this.headers[index].DefaultWidth : double.NaN);
                this.hiddenWidths.Remove(index);
            }
        }

        public bool IsHiddenColumn(int index)
        {
            GridView view = GetImpl().View as GridView;
            // Any column of width zero counts as hidden, including one not hidden through
            // HideColumn.
            return view != null && index >= 0 && index < view.Columns.Count && view.Columns[index].Width == 0;
        }

        /// <summary>
        /// The menu shown on a right click on the column headers.
        /// </summary>
        public void SetHeaderContextMenu(ITalretecContextMenu contextMenu)
        {
            GridView view = GetImpl().View as GridView;
            if (view == null) return;
            // The new style is based on the current one, so a collapse setter from
            // HeaderVisibility still applies. Each call adds another layer on top.
            Style style = new Style(typeof(GridViewColumnHeader), view.ColumnHeaderContainerStyle);
            style.Setters.Add(new Setter(FrameworkElement.ContextMenuProperty, contextMenu != null ? contextMenu.GetNativeImpl() as System.Windows.Controls.ContextMenu : null));
            view.ColumnHeaderContainerStyle = style;
        }

        #region Rows

        public object[] GetRow(int index)
        {
            // Throws if the index is outside the rows of the table.
            return this.table.Rows[index].ItemArray;
        }

        public void AddRow(params object[] row)
        {
            // Adding to the table raises RowChanged, which makes ShowNoList remove the
            // placeholder.
            this.table.Rows.Add(row);
        }

        public void InsertRow(object[] row, int index)
        {
            // NewRow gives the row this table's columns before the values are copied in.
            DataRow newRow = this.table.NewRow();
            newRow.ItemArray = row;
            this.table.Rows.InsertAt(newRow, index);
        }

        public void ReplaceRow(object[] row, int index)
        {
            // The values are written into the existing DataRow, so the binding shows them in
            // place.
            this.table.Rows[index].ItemArray = row;
        }

        /// <summary>
        /// The height of every row.
        /// </summary>
        public double ItemHeight
        {
            get { return this.itemHeight; }
            set
            {
                this.itemHeight = value;
                // The style is based on the current container style, so earlier row setters are
                // kept; each call adds one more layer.
                Style style = new Style(typeof(ListViewItem), GetImpl().ItemContainerStyle);
                style.Setters.Add(new Setter(FrameworkElement.HeightProperty, value));
                GetImpl().ItemContainerStyle = style;
            }
        }

        /// <summary>
        /// Shows the text (and image) instead of the rows while there is none.
        /// </summary>
        public void SetNoList(string text, Image image = null)
        {
            this.noListText = text;
            this.noListImage = image;
            // Applies at once, so a call on an empty table shows the placeholder without waiting
            // for a change to the table.
            ShowNoList();
        }

        public void RemoveRow(int index)
        {
            // Removing a row raises RowDeleted, which runs ShowNoList.
            this.table.Rows.RemoveAt(index);
        }

        public void Clear()
        {
            this.table.Rows.Clear();
        }

        public object GetItem(int rowIndex, int colIndex)
        {
            return this.table.Rows[rowIndex][colIndex];
        }

        public void SetItem(object item, int rowIndex, int colIndex)
        {
            // Setting a value raises RowChanged on the table.
            this.table.Rows[rowIndex][colIndex] = item;
        }

        #endregion

        #region Methods

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            // Handlers exist only if GetImpl ran, so there is nothing to detach otherwise.
            // Clearing ItemsSource stops the control from reading the table.
            if (disposing && this.impl != null)
            {
                this.impl.SelectionChanged -= impl_SelectionChanged;
                this.table.RowChanged -= table_RowsChanged;
                this.table.RowDeleted -= table_RowsChanged;
                this.table.TableCleared -= table_Cleared;
                this.impl.MouseDoubleClick -= impl_MouseDoubleClick;
                this.impl.ItemsSource = null;
                this.commanding = null;
                this.ItemDbClicked = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        #region Private

        private Style GetHeaderStyle()
        {
            GridView view = GetImpl().View as GridView;
            return view != null ? view.ColumnHeaderContainerStyle : null;
        }

        private void impl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Set while the selection is being changed through SelectedIndex or SelectedIndexes.
            if (this.IsEventLock) return;
            // The command runs first, and Commanding is raised after it.
            RunCommand();
            if (this.commanding != null)
            {
                this.commanding(this, EventArgs.Empty);
            }
        }

        private void impl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The condition tests the current selection, not the position of the click.
            if (this.ItemDbClicked != null && GetImpl().SelectedIndex >= 0)
            {
                this.ItemDbClicked(this, e);
            }
        }

        private void impl_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DependencyObject hit = e.OriginalSource as DependencyObject;
            // Walks up the visual tree from the element under the pointer and stops at the first
            // row or header. A header stop or the top of the tree raises nothing.
            while (hit != null && !(hit is ListViewItem) && !(hit is GridViewColumnHeader))
            {
                hit = System.Windows.Media.VisualTreeHelper.GetParent(hit);
            }
            if (hit is ListViewItem && this.ItemClicked != null)
            {
                this.ItemClicked(this, e);
            }
        }

        /// <summary>
        /// A second click on the same header within the double-click time counts as a double click.
        /// </summary>
        private void header_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            if (header == null || header.Column == null) return;
            // The caption is null for a header that is not a string, and two such headers then
            // match each other.
            string text = header.Column.Header as string;
            int now = Environment.TickCount;
            // Integer subtraction keeps working when TickCount wraps. With clicks at 1000 and 1300
            // and a double-click time of 500, the difference is 300, so the second click counts as
            // a double click.
            bool isDouble = text == this.ClickedHeaderColumnText && now - this.lastHeaderClick <= System.Windows.Forms.SystemInformation.DoubleClickTime;
            // Recorded on every click, so a third quick click on the same header counts as a
            // double click again.
            this.lastHeaderClick = now;
            this.ClickedHeaderColumnText = text;

            if (isDouble && this.HeaderDbClicked != null) this.HeaderDbClicked(this, e);
            else if (this.HeaderClicked != null) this.HeaderClicked(this, e);
        }

        private void ShowNoList()
        {
            // The && binds tighter than the ||: the placeholder is dropped when the table has
            // rows, or when neither text nor image is set.
            if (string.IsNullOrEmpty(this.noListText) && this.noListImage == null || this.table.Rows.Count > 0)
            {
                GetImpl().ClearValue(Control.BackgroundProperty);
                return;
            }
            StackPanel content = new StackPanel() { Margin = new Thickness(4) };
            if (this.noListImage != null && this.noListImage.Source != null)
            {
                // An Image with no Source adds nothing, and only the text is shown.
                content.Children.Add(new System.Windows.Controls.Image() { Source = this.noListImage.Source, Stretch = System.Windows.Media.Stretch.None });
            }
            content.Children.Add(new TextBlock() { Text = this.noListText ?? string.Empty, Foreground = System.Windows.Media.Brushes.Gray, TextWrapping = TextWrapping.Wrap });
            // The placeholder is painted as an unstretched, centred background brush, so it needs
            // no item in the list.
            GetImpl().Background = new System.Windows.Media.VisualBrush(content) { Stretch = System.Windows.Media.Stretch.None, AlignmentX = System.Windows.Media.AlignmentX.Center, AlignmentY = System.Windows.Media.AlignmentY.Center };
        }

        private void table_RowsChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            ShowNoList();
        }

        private void table_Cleared(object sender, System.Data.DataTableClearEventArgs e)
        {
            ShowNoList();
        }

        private ListViewImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ListViewImpl();
                GridView view = new GridView();
                foreach (ListViewHeaderData header in this.headers)
                {
                    // Each column takes its caption and starting width from its header entry.
                    GridViewColumn column = new GridViewColumn() { Header = header.Caption, Width = header.DefaultWidth };
                    if (string.IsNullOrEmpty(header.BindingName) == false)
                    {
                        // The indexer path reads the DataRowView by column name: a BindingName of
                        // Name binds to the path [Name]. Columns without a name show nothing.
                        column.DisplayMemberBinding = new Binding("[" + header.BindingName + "]");
                    }
                    view.Columns.Add(column);
                }
                this.impl.View = view;
                // Also hands the header data and the table to the native control.
                this.impl.Header.AddRange(this.headers);
                this.impl.DataTable = this.table;
                this.impl.ItemsSource = this.table.DefaultView;
                this.impl.SelectionChanged += impl_SelectionChanged;
                this.impl.MouseDoubleClick += impl_MouseDoubleClick;
                this.table.RowChanged += table_RowsChanged;
                this.table.RowDeleted += table_RowsChanged;
                this.table.TableCleared += table_Cleared;
                this.impl.PreviewMouseLeftButtonUp += impl_PreviewMouseLeftButtonUp;
                // A header click bubbles up to the list, so one handler serves every column.
                this.impl.AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(header_Click));
            }
            return this.impl;
        }

        #endregion
    }
}

/*
 * Shows the Data items of a DataSource as ListBoxItem containers inside a ListImpl, one container
 * per item, with each container's Tag holding its Data. The source and the containers are kept in
 * the same order, so an index means the same item in both. AddItem, Insert, RemoveItemAt and
 * RemoveAll change both lists, and Refill rebuilds every container whenever the source, style or
 * item size changes. ApplyPanel picks the items panel, ApplyRowCount caps the height, and
 * ApplyFilter only hides containers. User selection changes reach OnCommanding, while changes made
 * through the properties are muted with IsEventLock.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A list of Data items from a DataSource, in one column or wrapped in rows. A change of
    /// selection by the user runs the command and raises Commanding.
    /// </summary>
    public class List : CommandingWidget, ISelectEditable, ITalretecMultiSelectEditable
    {
        private ListImpl impl;
        private DataSource itemsSource;
        /// <summary>
        /// CreateItem reads the style, the size style and the item size, so a change to any of them
        /// needs a Refill to reach existing items.
        /// </summary>
        private ListItemStyle style = ListItemStyle.TextOnly;
        private ListSelectionMode selectionMode = ListSelectionMode.Single;
        private ItemSizeStyle itemSizeStyle = ItemSizeStyle.Normal;
        private string filteringText;
        /// <summary>
        /// Wrapping is on by default, so a new list lays its items out in a WrapPanel.
        /// </summary>
        private bool isWrap = true;
        private int colCount;
        /// <summary>
        /// Text for the placeholder that ShowNoList draws while the list is empty; null or empty
        /// means no placeholder.
        /// </summary>
        private string noListText;
        private int rowCount;
        private Size itemSize;
        private bool disposed;

        public List(Engine engine, DataSource dataSource = null)
            : base(engine)
        {
            // Setting the property rather than the field runs Refill, which builds the native
            // control right away.
            this.ItemsSource = dataSource;
        }

        public static List Create(Engine engine, DataSource dataSource = null)
        {
            List list = new List(engine, dataSource);
            list.Init();
            return list;
        }

        #region Properties

        public DataSource ItemsSource
        {
            get { return this.itemsSource; }
            // The source is held by reference, not copied; null empties the list.
            set { this.itemsSource = value; Refill(); }
        }

        public int Count
        {
            get { return this.itemsSource != null ? this.itemsSource.Count : 0; }
        }

        public int ItemsCount
        {
            get { return this.Count; }
        }

        public int GetCount()
        {
            return this.Count;
        }

        public IList<int> SelectedIndexes
        {
            get { return ListBoxSelection.GetIndexes(GetImpl()); }
            set
            {
                IsEventLock = true;
                // The lock keeps this change from reaching OnCommanding.
                ListBoxSelection.SetIndexes(GetImpl(), value);
                IsEventLock = false;
            }
        }

        /// <summary>
        /// The index of the item the last context menu or double click was on.
        /// </summary>
        public int ExecuteIndex { get; set; }

        /// <summary>
        /// The number of columns the items are laid out in now.
        /// </summary>
        public int CurrentColCount
        {
            get
            {
                // Gives one column when not wrapping and the fixed count when ColCount is set;
                // otherwise it measures. Example: a 250-pixel list whose first item is 80 pixels
                // wide gives 3 columns. With no items, or before layout gives the first item a
                // width, the answer is 1.
                if (this.isWrap == false) return 1;
                if (this.colCount > 0) return this.colCount;
                ListBoxItem first = GetImpl().Items.Count > 0 ? GetImpl().Items[0] as ListBoxItem : null;
                if (first == null || first.ActualWidth <= 0) return 1;
                return Math.Max(1, (int)(GetImpl().ActualWidth / first.ActualWidth));
            }
        }

        public int SelectedIndex
        {
            get
            {
                Data selected = this.SelectedItem;
                // Compares by reference, so an item present twice reports its first index.
                for (int i = 0; selected != null && i < Count; i++)
                {
                    if (GetItemAt(i) == selected) return i;
                }
                return -1;
            }
            set
            {
                IsEventLock = true;
                // An out-of-range index yields null, which clears the selection.
                Data data = GetItemAt(value);
                GetImpl().SelectedItem = data != null ? FindContainer(data) : null;
                IsEventLock = false;
            }
        }

        /// <summary>
        /// The selected items in the order of their indexes.
        /// </summary>
        public IList<Data> SelectedItems
        {
            get
            {
                List<Data> items = new List<Data>();
                foreach (int index in this.SelectedIndexes)
                {
                    items.Add(GetItemAt(index));
                }
                return items;
            }
        }

        public Data SelectedItem
        {
            get
            {
                ListBoxItem item = GetImpl().SelectedItem as ListBoxItem;
                // The Data comes from the container's Tag, which CreateItem sets.
                return item != null ? item.Tag as Data : null;
            }
        }

        public ListItemStyle Style
        {
            get { return this.style; }
            set { this.style = value; Refill(); }
        }

        public ItemSizeStyle ItemSizeStyle
        {
            get { return this.itemSizeStyle; }
            set { this.itemSizeStyle = value; Refill(); }
        }

        public ListSelectionMode SelectionMode
        {
            get { return this.selectionMode; }
            set
            {
                this.selectionMode = value;
                GetImpl().SelectionMode = value == ListSelectionMode.Multiple ? System.Windows.Controls.SelectionMode.Multiple
                    : value == ListSelectionMode.Extended ? System.Windows.Controls.SelectionMode.Extended
                    : System.Windows.Controls.SelectionMode.Single;
                // Disable keeps the native mode Single but turns off hit testing, so the mouse can
                // neither select nor click items.
                GetImpl().IsHitTestVisible = value != ListSelectionMode.Disable;
            }
        }

        /// <summary>
        /// Items flow into rows (true) or stay in one column (false).
        /// </summary>
        public bool IsWrap
        {
            get { return this.isWrap; }
            set { this.isWrap = value; ApplyPanel(); }
        }

        /// <summary>
        /// The number of columns of a wrapped list; 0 lets the width decide.
        /// </summary>
        public int ColCount
        {
            get { return this.colCount; }
            set { this.colCount = value; ApplyPanel(); }
        }

        public bool IsFixColCount { get; set; }

        /// <summary>
        /// The number of rows shown before the list scrolls; 0 lets the height decide.
        /// </summary>
        public int RowCount
        {
            get { return this.rowCount; }
            set { this.rowCount = value; ApplyRowCount(); }
        }

        /// <summary>
        /// The size of every item; an empty side follows ItemSizeStyle.
        /// </summary>
        public Size ItemSize
        {
            get { return this.itemSize; }
            // ListImpl gets the size too. Refill rebuilds the containers because CreateItem fixes
            // each side above 0 on every item.
            set { this.itemSize = value; GetImpl().ItemSize = value; Refill(); }
        }

        /// <summary>
        /// How launcher images fill their item.
        /// </summary>
        public Stretch LauncherImageStretch { get; set; }

        /// <summary>
        /// Keeps items virtual (built when scrolled into view) even in a submenu.
        /// </summary>
        public bool IsForcedVirtual
        {
            // Reads true only when both virtualizing and item-by-item scrolling are on; the setter
            // switches both together.
            get { return VirtualizingStackPanel.GetIsVirtualizing(GetImpl()) && ScrollViewer.GetCanContentScroll(GetImpl()); }
            set { VirtualizingStackPanel.SetIsVirtualizing(GetImpl(), value); ScrollViewer.SetCanContentScroll(GetImpl(), value); }
        }

        /// <summary>
        /// The item that gets the keyboard focus becomes the selected one.
        /// </summary>
        public bool ChangeSelectAsFocus { get; set; }

        public Color Background
        {
            // Backgrounds that are not solid colours, including the placeholder brush from
            // ShowNoList, read back as transparent.
            get { SolidColorBrush brush = GetImpl().Background as SolidColorBrush; return brush != null ? brush.Color : Colors.Transparent; }
            set { GetImpl().Background = new SolidColorBrush(value); }
        }

        public bool ToolTipVisibility
        {
            get { return ToolTipService.GetIsEnabled(GetImpl()); }
            set { ToolTipService.SetIsEnabled(GetImpl(), value); }
        }

        public bool ItemBorderVisibility
        {
            // Any left border counts as shown; the setter uses 1 on every side, or none.
            get { return GetImpl().BorderThickness.Left > 0; }
            set { GetImpl().BorderThickness = new Thickness(value ? 1 : 0); }
        }

        public AttrType.HorizAlign IconOnlyImageHorizAlign { get; set; }

        public ItemsAlignType ItemsAlign { get; set; }

        public bool IsStretchImage { get; set; }

        /// <summary>
        /// Items are built only when shown.
        /// </summary>
        public bool IsDelayRender
        {
            get { return VirtualizingStackPanel.GetIsVirtualizing(GetImpl()); }
            set { VirtualizingStackPanel.SetIsVirtualizing(GetImpl(), value); }
        }

        public double? DefaultWidth
        {
            get { return double.IsNaN(GetImpl().Width) ? (double?)null : GetImpl().Width; }
            // Null leaves the current size in place rather than returning to automatic;
            // DefaultHeight below works the same way.
            set { if (value.HasValue) GetImpl().Width = value.Value; }
        }

        public double? DefaultHeight
        {
            get { return double.IsNaN(GetImpl().Height) ? (double?)null : GetImpl().Height; }
            set { if (value.HasValue) GetImpl().Height = value.Value; }
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return ScrollViewer.GetHorizontalScrollBarVisibility(GetImpl()); }
            set { ScrollViewer.SetHorizontalScrollBarVisibility(GetImpl(), value); }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return ScrollViewer.GetVerticalScrollBarVisibility(GetImpl()); }
            set { ScrollViewer.SetVerticalScrollBarVisibility(GetImpl(), value); }
        }

        /// <summary>
        /// Only items whose caption contains this text are shown; null shows all.
        /// </summary>
        public string FilteringText
        {
            get { return this.filteringText; }
            set { this.filteringText = value; ApplyFilter(); }
        }

        public bool IsIgnoreCaseFilteringText { get; set; }

        #endregion

        /// <summary>
        /// An item was clicked.
        /// </summary>
        public event EventHandler ItemClick;

        public event MouseButtonEventHandler ItemDoubleClick;

        /// <summary>
        /// The right button was released on an item; ExecuteIndex names it. The event data is a
        /// ViewEventArgs whose AddedDatas[0] is the list.
        /// </summary>
        public event EventHandler ExecuteContextMenu;

        /// <summary>
        /// The check box of an item was toggled; the event data is the item index.
        /// </summary>
        public event ItemEventHandler<int> CheckStateChanged;

        public event KeyEventHandler KeyDown
        {
            // Handlers attach straight to the native control, which GetImpl builds if needed.
            add { GetImpl().KeyDown += value; }
            remove { GetImpl().KeyDown -= value; }
        }

        #region Items

        public void AddItem(Data data)
        {
            if (this.itemsSource == null)
            {
                // The first added item creates a DataSource on this list's engine when none was
                // set.
                this.itemsSource = new DataSource(this.Engine);
            }
            this.itemsSource.Add(data);
            // Source and containers grow together to keep indexes aligned. The new item is then
            // filtered, and the empty-list placeholder removed.
            GetImpl().Items.Add(CreateItem(data));
            ApplyFilter();
            ShowNoList();
        }

        public void Add(Data data)
        {
            AddItem(data);
        }

        public void Insert(int index, Data data)
        {
            if (this.itemsSource == null)
            {
                this.itemsSource = new DataSource(this.Engine);
            }
            // Out-of-range indexes are clamped: -3 becomes 0, and 9 on a list of 5 becomes 5,
            // which appends the item.
            index = Math.Max(0, Math.Min(index, this.itemsSource.Count));
            this.itemsSource.Insert(index, data);
            GetImpl().Items.Insert(index, CreateItem(data));
            ApplyFilter();
        }

        public void Insert(int index, ITalretecData data)
        {
            Insert(index, data as Data);
        }

        public void RemoveAt(int index)
        {
            RemoveItemAt(index);
        }

        public void Clear()
        {
            RemoveAll();
        }

        /// <summary>
        /// The index of the data among the items, or -1.
        /// </summary>
        public int GetItemIndex(Data data)
        {
            for (int i = 0; i < Count; i++)
            {
                // Compares references, not contents.
                if (GetItemAt(i) == data) return i;
            }
            return -1;
        }

        /// <summary>
        /// The index of the first item showing the caption, or -1.
        /// </summary>
        public int GetFirstItemIndex(string caption)
        {
            for (int i = 0; i < Count; i++)
            {
                // Uses an ordinal, case-sensitive comparison. Filtering does not affect the
                // search, so a hidden item can still be found.
                if (GetItemAt(i).Caption == caption) return i;
            }
            return -1;
        }

        /// <summary>
        /// Shows the text instead of the items while the list is empty.
        /// </summary>
        public void SetNoList(string text)
        {
            this.noListText = text;
            ShowNoList();
        }

        public void RemoveItemAt(int index)
        {
            // Out-of-range indexes are ignored; otherwise both lists drop the same position.
            if (index < 0 || index >= Count) return;
            this.itemsSource.RemoveAt(index);
            GetImpl().Items.RemoveAt(index);
            ShowNoList();
        }

        public void RemoveAll()
        {
            if (this.itemsSource != null)
            {
                // The source is emptied, not replaced, so anyone else holding it sees it empty
                // too.
                this.itemsSource.Clear();
            }
            GetImpl().Items.Clear();
            ShowNoList();
        }

        public Data GetItemAt(int index)
        {
            // A missing source or an out-of-range index gives null instead of throwing.
            if (this.itemsSource == null || index < 0 || index >= this.itemsSource.Count) return null;
            return this.itemsSource.GetAt(index);
        }

        public void ScrollToTop()
        {
            if (GetImpl().Items.Count > 0)
            {
                GetImpl().ScrollIntoView(GetImpl().Items[0]);
            }
        }

        object ISelectEditable.BindTag { get; set; }

        /// <summary>
        /// Forwards to the ISelectEditable BindTag, so both interfaces see one stored value.
        /// </summary>
        object ITalretecCommanding.BindTag
        {
            get { return ((ISelectEditable)this).BindTag; }
            set { ((ISelectEditable)this).BindTag = value; }
        }

        /// <summary>
        /// Items that cannot be chosen.
        /// </summary>
        public IList<int> DisableIndexes
        {
            set
            {
                // A null list enables every item; otherwise listed indexes are disabled and all
                // others enabled. Only existing containers change, and items added later start
                // enabled.
                for (int i = 0; i < GetImpl().Items.Count; i++)
                {
                    ((ListBoxItem)GetImpl().Items[i]).IsEnabled = value == null || value.Contains(i) == false;
                }
            }
        }

        ITalretecData ITalretecSelectEditable.GetItemAt(int index)
        {
            return GetItemAt(index);
        }

        public ITalretecDataSource GetItemsSource()
        {
            return this.itemsSource;
        }

        public void SetItemsSource(ITalretecDataSource dataSource)
        {
            this.ItemsSource = dataSource as DataSource;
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
            if (disposing && this.impl != null)
            {
                this.impl.SelectionChanged -= impl_SelectionChanged;
                // Dropping the containers and the source reference lets go of the items the list
                // held.
                this.impl.Items.Clear();
                this.itemsSource = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        #region Private

        private ListBoxItem FindContainer(Data data)
        {
            // A linear search by Tag reference.
            foreach (ListBoxItem item in GetImpl().Items)
            {
                if (item.Tag == data) return item;
            }
            return null;
        }

        /// <summary>
        /// Image sizes: Small 16, Normal 24, Middle 32, Large 48.
        /// </summary>
        private ListBoxItem CreateItem(Data data)
        {
            // Example: Middle gives 32-pixel images, while Normal, and any style not listed, gives
            // 24.
            double size = this.itemSizeStyle == ItemSizeStyle.Small ? 16 : this.itemSizeStyle == ItemSizeStyle.Middle ? 32 : this.itemSizeStyle == ItemSizeStyle.Large ? 48 : 24;
            // Text-only styles never show images, and no style shows one when the item has no
            // image source.
            bool showImage = this.style != ListItemStyle.TextOnly && this.style != ListItemStyle.CheckableTextOnly && data.Image != null && data.Image.Source != null;
            bool showText = this.style != ListItemStyle.IconOnly;
            bool below = this.style == ListItemStyle.BottomText || this.style == ListItemStyle.LauncherBottomText;

            StackPanel content = new StackPanel() { Orientation = below ? Orientation.Vertical : Orientation.Horizontal };
            if (this.style == ListItemStyle.CheckableTextOnly)
            {
                CheckableData checkable = data as CheckableData;
                // Items that are not CheckableData get an unchecked box; the Tag lets check_Click
                // find the item.
                CheckBox check = new CheckBox() { IsChecked = checkable != null && checkable.IsChecked, VerticalAlignment = VerticalAlignment.Center, Tag = data };
                check.Click += check_Click;
                content.Children.Add(check);
            }
            if (showImage)
            {
                // Launcher items follow LauncherImageStretch; other items fill when IsStretchImage
                // is set and keep their aspect otherwise.
                Stretch stretch = this.style == ListItemStyle.LauncherBottomText ? this.LauncherImageStretch : (this.IsStretchImage ? Stretch.Fill : Stretch.Uniform);
                content.Children.Add(new System.Windows.Controls.Image() { Source = data.Image.Source, Width = size, Height = size, Stretch = stretch });
            }
            if (showText)
            {
                content.Children.Add(new TextBlock() { Text = data.Caption, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(2, 0, 2, 0), HorizontalAlignment = below ? HorizontalAlignment.Center : HorizontalAlignment.Left });
            }
            ListBoxItem item = new ListBoxItem() { Content = content, Tag = data, ToolTip = data.Caption };
            item.PreviewMouseLeftButtonUp += item_PreviewMouseLeftButtonUp;
            item.MouseDoubleClick += item_MouseDoubleClick;
            item.MouseRightButtonUp += item_MouseRightButtonUp;
            // A side of 0 or less is left to the content.
            if (this.itemSize.Width > 0) item.Width = this.itemSize.Width;
            if (this.itemSize.Height > 0) item.Height = this.itemSize.Height;
            item.GotKeyboardFocus += item_GotKeyboardFocus;
            return item;
        }

        private void Refill()
        {
            // New containers replace the old ones, so the native selection is lost.
            GetImpl().Items.Clear();
            for (int i = 0; i < Count; i++)
            {
                this.impl.Items.Add(CreateItem(GetItemAt(i)));
            }
            ApplyFilter();
            ApplyRowCount();
            ShowNoList();
        }

        private void ApplyFilter()
        {
            // Example: the filter "ab" shows "Cab" under either comparison, but "AB" shows it only
            // when case is ignored. While a filter is set, an item with no caption is hidden.
            // Hidden items keep their indexes.
            StringComparison comparison = this.IsIgnoreCaseFilteringText ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (ListBoxItem item in GetImpl().Items)
            {
                Data data = item.Tag as Data;
                bool shown = string.IsNullOrEmpty(this.filteringText) || (data != null && data.Caption != null && data.Caption.IndexOf(this.filteringText, comparison) >= 0);
                item.Visibility = shown ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        private void item_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Raised with the list as sender and no item index.
            if (this.ItemClick != null) this.ItemClick(this, EventArgs.Empty);
        }

        private void item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The container's position equals the item's index because both lists stay aligned;
            // items hidden by the filter still count.
            this.ExecuteIndex = GetImpl().Items.IndexOf(sender);
            if (this.ItemDoubleClick != null) this.ItemDoubleClick(this, e);
        }

        private void item_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.ExecuteIndex = GetImpl().Items.IndexOf(sender);
            // ExecuteIndex is set even when nobody listens.
            if (this.ExecuteContextMenu == null) return;
            // The handlers open the menu against the widget under the mouse, the list itself.
            Talretec.Controls.Views.ViewEventArgs args = new Talretec.Controls.Views.ViewEventArgs();
            args.AddedDatas.Add(this);
            this.ExecuteContextMenu(this, args);
        }

        private void check_Click(object sender, RoutedEventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            CheckableData checkable = check.Tag as CheckableData;
            // The box state is written back to the item before listeners hear of it.
            if (checkable != null) checkable.IsChecked = check.IsChecked == true;
            if (this.CheckStateChanged != null) this.CheckStateChanged(this, new ItemEventArgs<int>(GetItemIndex(check.Tag as Data)));
        }

        private void ShowNoList()
        {
            if (this.impl == null) return;
            // The placeholder shows only when its text is set and there are no items.
            if (string.IsNullOrEmpty(this.noListText) || Count > 0)
            {
                // ClearValue returns Background to its default or styled value, which also drops a
                // colour set through the Background property.
                this.impl.ClearValue(Control.BackgroundProperty);
                return;
            }
            TextBlock text = new TextBlock() { Text = this.noListText, Foreground = Brushes.Gray, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(4) };
            // Drawing the text as a top-centred background brush keeps it out of the item
            // collection, so indexes stay tied to the data.
            this.impl.Background = new VisualBrush(text) { Stretch = Stretch.None, AlignmentX = AlignmentX.Center, AlignmentY = AlignmentY.Top };
        }

        private void item_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Focus moves the selection only in Single mode; in other modes focus leaves the
            // selection as it is.
            if (this.ChangeSelectAsFocus && this.selectionMode == ListSelectionMode.Single)
            {
                ((ListBoxItem)sender).IsSelected = true;
            }
        }

        /// <summary>
        /// Limits the height to RowCount rows of the first item's height.
        /// </summary>
        private void ApplyRowCount()
        {
            // With no items there is nothing to measure; Refill calls this again after filling.
            if (this.rowCount <= 0 || GetImpl().Items.Count == 0) return;
            ListBoxItem first = (ListBoxItem)GetImpl().Items[0];
            // Measuring with unlimited space gives the item's natural height even before layout.
            // Example: a 20-pixel item, RowCount 5 and borders of 1 at top and bottom give a
            // MaxHeight of 102. Every item is assumed to be as tall as the first.
            first.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            GetImpl().MaxHeight = first.DesiredSize.Height * this.rowCount + GetImpl().BorderThickness.Top + GetImpl().BorderThickness.Bottom;
        }

        private void ApplyPanel()
        {
            FrameworkElementFactory factory;
            if (this.isWrap == false)
            {
                factory = new FrameworkElementFactory(typeof(VirtualizingStackPanel));
            }
            else if (this.colCount > 0)
            {
                // A fixed column count uses a UniformGrid with that many columns; without one, a
                // WrapPanel wraps items to the width.
                factory = new FrameworkElementFactory(typeof(System.Windows.Controls.Primitives.UniformGrid));
                factory.SetValue(System.Windows.Controls.Primitives.UniformGrid.ColumnsProperty, this.colCount);
            }
            else
            {
                factory = new FrameworkElementFactory(typeof(WrapPanel));
            }
            GetImpl().ItemsPanel = new ItemsPanelTemplate(factory);
            if (this.isWrap)
            {
                // Without horizontal scrolling, the WrapPanel is limited to the viewport width and
                // so wraps. Turning IsWrap off later leaves this setting as it is.
                ScrollViewer.SetHorizontalScrollBarVisibility(GetImpl(), ScrollBarVisibility.Disabled);
            }
        }

        private void impl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged events bubbling up from nested selectors are ignored, as are
            // changes made while IsEventLock is set.
            if (e.OriginalSource != this.impl || this.IsEventLock) return;
            OnCommanding();
        }

        private ListImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ListImpl();
                this.impl.SelectionChanged += impl_SelectionChanged;
                // The panel is chosen at creation, so the default wrap layout applies before any
                // property is set.
                ApplyPanel();
            }
            return this.impl;
        }

        #endregion
    }
}

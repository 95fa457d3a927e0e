/*
 * Keeps a DataSource of Data items and a ComboImpl created on first use in step by index. Each
 * add, insert or remove changes both lists at the same position, while assigning a new source or
 * item style rebuilds every visual item through Refill. Visual items are built from each Data's
 * caption and image according to Style. A selection change, or Enter on a typed text that matches
 * no item, goes through a private OnCommanding that returns while IsEventLock is set, so values
 * set from code raise no Commanding and user changes reach the base OnCommanding. Typed input is
 * filtered for IsNumeric and MaxLength before it reaches the box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A drop-down list of Data items from a DataSource, optionally with an editable text.
    /// Picking an item (or committing a typed text) runs the command and raises Commanding.
    /// </summary>
    public class Combo : CommandingWidget, ISelectEditable, ITalretecTextEditable
    {
        /// <summary>
        /// Created on first use by GetImpl, which also hooks the selection, key and text-input
        /// handlers; every member but Dispose reads it through GetImpl.
        /// </summary>
        private ComboImpl impl;
        /// <summary>
        /// Holds the Data items in the same order as the visual items in impl; null until a source
        /// is assigned or an item is added.
        /// </summary>
        private DataSource itemsSource;
        private string caption;
        private Image image;
        private ComboItemStyle style = ComboItemStyle.IconText;
        /// <summary>
        /// Set once Dispose has run, so a second call returns at once.
        /// </summary>
        private bool disposed;

        public Combo(Engine engine, DataSource dataSource = null)
            : base(engine)
        {
            // Goes through the property setter, so Refill creates impl right away and builds the
            // visual items, none for a null source.
            this.ItemsSource = dataSource;
        }

        public static Combo Create(Engine engine)
        {
            Combo combo = new Combo(engine);
            combo.Init();
            return combo;
        }

        #region Properties

        public DataSource ItemsSource
        {
            get { return this.itemsSource; }
            // Assigning a source discards the current visual items and rebuilds them from the new
            // one, keeping the selected index only if it is still in range.
            set { this.itemsSource = value; Refill(); }
        }

        public int ItemsCount
        {
            // Zero without a source, so loops over the items and range checks work before any item
            // exists.
            get { return this.itemsSource != null ? this.itemsSource.Count : 0; }
        }

        public int SelectedIndex
        {
            get { return GetImpl().SelectedIndex; }
            set
            {
                // The lock makes the resulting SelectionChanged skip the command. An index at or
                // past ItemsCount clears the selection: with 3 items, 5 becomes -1.
                IsEventLock = true;
                GetImpl().SelectedIndex = value < ItemsCount ? value : -1;
                IsEventLock = false;
            }
        }

        public string Text
        {
            // An editable combo reports its typed text; a non-editable one reports the selected
            // item's caption, or null when nothing is selected.
            get { return GetImpl().IsEditable ? GetImpl().Text : (GetSelectedItem() != null ? GetSelectedItem().Caption : null); }
            set
            {
                IsEventLock = true;
                // A text matching an item caption selects that item. In a non-editable combo an
                // unmatched text sets -1 and clears the selection; an editable one keeps its
                // selection and just shows the text, with null shown as empty.
                int index = GetItemIndex(value);
                if (index >= 0 || GetImpl().IsEditable == false)
                {
                    GetImpl().SelectedIndex = index;
                }
                if (GetImpl().IsEditable)
                {
                    GetImpl().Text = value ?? string.Empty;
                }
                IsEventLock = false;
            }
        }

        /// <summary>
        /// The caption shown in front of the box.
        /// </summary>
        public string Caption
        {
            get { return this.caption; }
            // The caption also becomes the automation text and the box's tool tip.
            set { this.caption = value; AutomationInfo = value; GetImpl().ToolTip = value; }
        }

        public Image Image
        {
            get { return this.image; }
            set { this.image = value; }
        }

        public double ListHeight
        {
            get { return GetImpl().MaxDropDownHeight; }
            set { GetImpl().MaxDropDownHeight = value; }
        }

        public bool IsEditable
        {
            get { return GetImpl().IsEditable; }
            set { GetImpl().IsEditable = value; }
        }

        /// <summary>
        /// A search combo is editable and selects the first item whose caption starts with the typed text.
        /// </summary>
        public bool IsSearchStyle
        {
            get { return GetImpl().IsTextSearchEnabled && GetImpl().IsEditable; }
            // Turning the style on makes the combo editable; turning it off only stops text search
            // and leaves IsEditable as it was.
            set { GetImpl().IsEditable = value || GetImpl().IsEditable; GetImpl().IsTextSearchEnabled = value; }
        }

        public ComboItemStyle Style
        {
            get { return this.style; }
            // Item content depends on the style, so every visual item is rebuilt.
            set { this.style = value; Refill(); }
        }

        public bool IsMenuStyle { get; set; }

        /// <summary>
        /// Only digits can be typed into the text.
        /// </summary>
        public bool IsNumeric { get; set; }

        /// <summary>
        /// The drop-down keeps the width of the box instead of growing with its items.
        /// </summary>
        public bool FixedPopupWidth { get; set; }

        /// <summary>
        /// Shown when there is no item.
        /// </summary>
        public string EmptyText { get; set; }

        public int MaxLength { get; set; }

        public bool ToolTipVisibility
        {
            // Switches the tool-tip service on the box, which shows the text set through Caption.
            get { return ToolTipService.GetIsEnabled(GetImpl()); }
            set { ToolTipService.SetIsEnabled(GetImpl(), value); }
        }

        #endregion

        #region Events

        /// <summary>
        /// The text of the edit box changed.
        /// </summary>
        public event TextChangedEventHandler TextChanged
        {
            // Uses the routed TextBoxBase.TextChanged event so handlers on the combo hear changes
            // made in the edit box inside its template.
            add { GetImpl().AddHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent, value); }
            remove { GetImpl().RemoveHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent, value); }
        }

        public event EventHandler DropDownOpened
        {
            add { GetImpl().DropDownOpened += value; }
            remove { GetImpl().DropDownOpened -= value; }
        }

        public event RoutedEventHandler EditGotFocused
        {
            add { GetImpl().GotFocus += value; }
            remove { GetImpl().GotFocus -= value; }
        }

        public event RoutedEventHandler EditLostFocused
        {
            add { GetImpl().LostFocus += value; }
            remove { GetImpl().LostFocus -= value; }
        }

        public event KeyEventHandler PreviewKeyDown
        {
            add { GetImpl().PreviewKeyDown += value; }
            remove { GetImpl().PreviewKeyDown -= value; }
        }

        #endregion

        #region Items

        public void AddItem(Data data)
        {
            // The first added item creates the source, so later index lookups have a list to read.
            if (this.itemsSource == null)
            {
                this.itemsSource = new DataSource(this.Engine);
            }
            this.itemsSource.Add(data);
            // Both lists grow at the end, so index i names the same item in each.
            GetImpl().Items.Add(CreateItem(data));
        }

        public void RemoveItemAt(int index)
        {
            // Out-of-range indexes and a missing source are ignored.
            if (this.itemsSource == null || index < 0 || index >= this.itemsSource.Count) return;
            this.itemsSource.RemoveAt(index);
            GetImpl().Items.RemoveAt(index);
        }

        public void RemoveAll()
        {
            if (this.itemsSource != null)
            {
                // Clears the source's own items, not just the view, and empties the visual list
                // even when there is no source.
                this.itemsSource.Clear();
            }
            GetImpl().Items.Clear();
        }

        public Data GetItemAt(int index)
        {
            // Returns null instead of throwing for a negative or too large index, which
            // GetSelectedItem relies on when SelectedIndex is -1.
            if (this.itemsSource == null || index < 0 || index >= this.itemsSource.Count) return null;
            return this.itemsSource.GetAt(index);
        }

        public Data GetSelectedItem()
        {
            return GetItemAt(this.SelectedIndex);
        }

        /// <summary>
        /// The index of the first item with this caption, or -1.
        /// </summary>
        public int GetItemIndex(string caption)
        {
            // Linear scan with an exact, case-sensitive comparison; the first match wins when
            // captions repeat.
            for (int i = 0; i < this.ItemsCount; i++)
            {
                if (GetItemAt(i).Caption == caption) return i;
            }
            return -1;
        }

        public int Count
        {
            get { return this.ItemsCount; }
        }

        /// <summary>
        /// The text in the edit box of an editable combo, as typed so far.
        /// </summary>
        public string EditingText
        {
            // Reads the box text directly, whatever the editable state, with null turned into
            // empty.
            get { return GetImpl().Text ?? string.Empty; }
        }

        public void Add(Data data)
        {
            AddItem(data);
        }

        public void Add(ITalretecData data)
        {
            // A value that is not a Data is passed on as null.
            Add(data as Data);
        }

        /// <summary>
        /// The tag kept with the item at the index, or null.
        /// </summary>
        public object GetItemData(int index)
        {
            Data data = GetItemAt(index);
            return data != null ? data.Tag : null;
        }

        public void SetItemData(int index, object itemData)
        {
            Data data = GetItemAt(index);
            if (data != null) data.Tag = itemData;
        }

        public bool IsDropDownOpen
        {
            get { return GetImpl().IsDropDownOpen; }
        }

        public void Insert(int index, Data data)
        {
            if (this.itemsSource == null)
            {
                this.itemsSource = new DataSource(this.Engine);
            }
            // Clamps into 0..Count so the insert cannot throw: with 3 items, index 10 appends at 3
            // and -2 inserts at 0.
            index = Math.Max(0, Math.Min(index, this.itemsSource.Count));
            this.itemsSource.Insert(index, data);
            GetImpl().Items.Insert(index, CreateItem(data));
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
        /// The index of the first item with this caption, or -1.
        /// </summary>
        public int FindString(string caption)
        {
            return GetItemIndex(caption);
        }

        /// <summary>
        /// Selects part of the text of an editable combo.
        /// </summary>
        public void Select(int start, int length)
        {
            // The edit box exists only in an editable combo's template; when it is absent these
            // selection members do nothing or report 0.
            System.Windows.Controls.TextBox edit = GetEditBox();
            if (edit != null) edit.Select(start, length);
        }

        public int SelectionStart
        {
            get { System.Windows.Controls.TextBox edit = GetEditBox(); return edit != null ? edit.SelectionStart : 0; }
        }

        public int SelectionLength
        {
            get { System.Windows.Controls.TextBox edit = GetEditBox(); return edit != null ? edit.SelectionLength : 0; }
        }

        public void SelectAll()
        {
            System.Windows.Controls.TextBox edit = GetEditBox();
            if (edit != null) edit.SelectAll();
        }

        /// <summary>
        /// Shows the caption of data as the combo's text, although it is none of the items.
        /// </summary>
        public void SetNoneEditableText(Data data)
        {
            IsEventLock = true;
            // Clears the selection first, then makes the box editable but read-only so the caption
            // shows without the user changing it; the lock keeps these changes from running the
            // command.
            GetImpl().SelectedIndex = -1;
            GetImpl().IsEditable = true;
            GetImpl().IsReadOnly = true;
            GetImpl().Text = data != null ? data.Caption : string.Empty;
            // Keeps the shown Data on the box.
            GetImpl().NoneEditData = data;
            IsEventLock = false;
        }

        object ISelectEditable.BindTag { get; set; }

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
            // A source that is not a DataSource becomes null, which empties the list.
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
            // Repeat calls return here; handlers are unhooked and the source dropped only when
            // disposing from code.
            if (this.disposed) return;
            if (disposing)
            {
                if (this.impl != null)
                {
                    this.impl.SelectionChanged -= impl_SelectionChanged;
                    this.impl.KeyDown -= impl_KeyDown;
                    this.impl.PreviewTextInput -= impl_PreviewTextInput;
                }
                this.itemsSource = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        #region Private

        private object CreateItem(Data data)
        {
            TextBlock text = new TextBlock() { Text = data != null ? data.Caption : string.Empty, VerticalAlignment = VerticalAlignment.Center };
            // A text-only item is built when there is no data or image, or when IconText has an
            // image without a source; the other styles still build the image panel then.
            if (data == null || data.Image == null || this.style == ComboItemStyle.IconText && data.Image.Source == null)
            {
                return new ComboBoxItemImpl() { Content = text };
            }

            // LargeIconText uses a 32 pixel image, IconText and IconOnly use 16.
            double size = this.style == ComboItemStyle.LargeIconText ? 32 : 16;
            StackPanel panel = new StackPanel() { Orientation = Orientation.Horizontal };
            panel.Children.Add(new System.Windows.Controls.Image() { Source = data.Image.Source, Width = size, Height = size, Margin = new Thickness(0, 0, 4, 0) });
            if (this.style != ComboItemStyle.IconOnly)
            {
                panel.Children.Add(text);
            }
            // Attaches the caption to the panel as its TextSearch text; in IconOnly the panel
            // holds no text block at all.
            TextSearch.SetText(panel, text.Text);
            return new ComboBoxItemImpl() { Content = panel };
        }

        private void Refill()
        {
            ComboBox combo = GetImpl();
            // Remembered before clearing, because clearing the items resets the selection.
            int selected = combo.SelectedIndex;
            // The lock covers the clear and the refill so the selection changes they cause don't
            // run the command.
            IsEventLock = true;
            combo.Items.Clear();
            for (int i = 0; i < this.ItemsCount; i++)
            {
                combo.Items.Add(CreateItem(GetItemAt(i)));
            }
            // Restores the old index when it still fits: selected 4 with 3 new items gives -1.
            combo.SelectedIndex = selected < combo.Items.Count ? selected : -1;
            IsEventLock = false;
        }

        /// <summary>
        /// Hides the base OnCommanding so selection and key events raised while the lock is set do
        /// nothing.
        /// </summary>
        private void OnCommanding()
        {
            if (this.IsEventLock) return;
            base.OnCommanding();
        }

        private void impl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnCommanding();
        }

        private void impl_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits only a typed text that matches no item; picking an item already
            // commits through SelectionChanged.
            if (e.Key == Key.Enter && GetImpl().IsEditable && GetImpl().SelectedIndex < 0)
            {
                OnCommanding();
            }
        }

        private void impl_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Length is measured as the current text plus the input: with MaxLength 4 and text
            // "123", typing "45" makes 5 characters and is refused.
            string typed = GetImpl().Text + e.Text;
            // With IsNumeric only the first character of the input is checked for a digit;
            // MaxLength 0 or less means no limit.
            if ((IsNumeric && e.Text.Length > 0 && !char.IsDigit(e.Text, 0)) || (MaxLength > 0 && typed.Length > MaxLength))
            {
                e.Handled = true;
            }
        }

        private System.Windows.Controls.TextBox GetEditBox()
        {
            // Applies the template first so the named part exists before it is looked up.
            GetImpl().ApplyTemplate();
            return GetImpl().Template != null ? GetImpl().Template.FindName("PART_EditableTextBox", GetImpl()) as System.Windows.Controls.TextBox : null;
        }

        private ComboImpl GetImpl()
        {
            if (this.impl == null)
            {
                // Text search is on by default; handlers are hooked once, here, and unhooked in
                // Dispose.
                this.impl = new ComboImpl() { IsTextSearchEnabled = true };
                this.impl.SelectionChanged += impl_SelectionChanged;
                this.impl.KeyDown += impl_KeyDown;
                this.impl.PreviewTextInput += impl_PreviewTextInput;
            }
            return this.impl;
        }

        #endregion
    }
}

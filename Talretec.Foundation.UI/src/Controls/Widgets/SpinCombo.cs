/*
 * Extends the inherited spin box with a drop-down list of preset values kept in a DataSource. The
 * captions of that DataSource are mirrored one for one, in the same order, into a ListBox inside a
 * Popup. GetList builds the list, the toggle that opens it and the popup the first time the
 * constructor or any item member needs them, and docks the toggle into the native SpinComboImpl
 * panel. Picking a caption closes the popup, parses the caption with the inherited TryParse and
 * commits the number. The box text comes from the first TextBox of the native panel, and
 * SelectedIndex is derived from that text rather than stored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A Spin with a drop-down of preset values; picking one sets the value as if typed.
    /// </summary>
    public class SpinCombo : Spin
    {
        private ToggleButton partDropDown;
        private Popup partPopup;
        private ListBox partList;
        /// <summary>
        /// Held by reference, not copied, so InsertItem and RemoveItemAt change the caller's
        /// DataSource; each index here matches the same index among the list's captions.
        /// </summary>
        private DataSource itemsSource;
        private bool disposed;

        public SpinCombo(Engine engine, DataSource dataSource = null)
            : base(engine)
        {
            // A null dataSource leaves the combo without presets and does not build the drop-down
            // yet.
            if (dataSource != null)
            {
                this.ItemsSource = dataSource;
            }
        }

        public Image Image { get; set; }

        /// <summary>
        /// The preset values, read from their captions.
        /// </summary>
        public DataSource ItemsSource
        {
            get { return this.itemsSource; }
            set
            {
                this.itemsSource = value;
                // GetList builds the drop-down on first use, so partList is non-null for the loop
                // below; the old captions are dropped whether or not value is null.
                GetList().Items.Clear();
                // A null value leaves the list empty and ItemsCount at 0.
                for (int i = 0; value != null && i < value.Count; i++)
                {
                    this.partList.Items.Add(value.GetAt(i).Caption);
                }
            }
        }

        public ComboItemStyle Style { get; set; }

        public int ItemsCount
        {
            get { return this.itemsSource != null ? this.itemsSource.Count : 0; }
        }

        /// <summary>
        /// The text in the box.
        /// </summary>
        public string Text
        {
            get { return GetEdit().Text; }
            set { GetEdit().Text = value ?? string.Empty; }
        }

        public void AddItem(Data data)
        {
            InsertItem(this.ItemsCount, data);
        }

        public void InsertItem(int index, Data data)
        {
            // The first inserted item creates a DataSource for this engine when none was given.
            if (this.itemsSource == null)
            {
                this.itemsSource = new DataSource(this.Engine);
            }
            // Clamps the index into 0..Count, so an out-of-range position inserts at one end: with
            // 4 items, -3 becomes 0 and 99 becomes 4, which appends.
            index = System.Math.Max(0, System.Math.Min(index, this.itemsSource.Count));
            this.itemsSource.Insert(index, data);
            // Inserting at the same index in both collections keeps each caption aligned with its
            // data.
            GetList().Items.Insert(index, data.Caption);
        }

        /// <summary>
        /// The preset shown in the box, or -1; setting it shows that preset's caption.
        /// </summary>
        public int SelectedIndex
        {
            // Looks the current text up among the captions, so typing a preset's caption exactly
            // also counts as selecting it.
            get { return GetItemIndex(this.Text); }
            set
            {
                Data data = GetItemAt(value);
                // An index outside the presets yields null and clears the text.
                this.Text = data != null ? data.Caption : string.Empty;
            }
        }

        public bool IsDropDownOpen
        {
            get { return this.partPopup != null && this.partPopup.IsOpen; }
        }

        public void ClearItems()
        {
            this.ItemsSource = null;
        }

        public void RemoveItemAt(int index)
        {
            // GetItemAt returns null for a missing source or any out-of-range index, so removal is
            // skipped rather than failing; otherwise both collections drop the same position.
            if (GetItemAt(index) == null) return;
            this.itemsSource.RemoveAt(index);
            GetList().Items.RemoveAt(index);
        }

        public Data GetItemAt(int index)
        {
            if (this.itemsSource == null || index < 0 || index >= this.itemsSource.Count) return null;
            return this.itemsSource.GetAt(index);
        }

        /// <summary>
        /// The index of the first preset with this caption, or -1.
        /// </summary>
        public int GetItemIndex(string caption)
        {
            for (int i = 0; i < this.ItemsCount; i++)
            {
                // Exact, case-sensitive comparison; with duplicate captions the lowest index wins.
                if (GetItemAt(i).Caption == caption) return i;
            }
            return -1;
        }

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

        public double ListHeight
        {
            get { return GetList().MaxHeight; }
            set { GetList().MaxHeight = value; }
        }

        /// <summary>
        /// Without editing only the presets and the arrows change the value.
        /// </summary>
        public bool IsEditable
        {
            // Editing is on exactly when the text box is not read-only.
            get { return GetEdit().IsReadOnly == false; }
            set { GetEdit().IsReadOnly = !value; }
        }

        public bool HasUnitPercent { get; set; }

        /// <summary>
        /// The presets are point sizes, converted to Unit when picked.
        /// </summary>
        public bool IsPopupUnitPoint { get; set; }

        /// <summary>
        /// The arrows step to the next preset instead of by Increase.
        /// </summary>
        public bool AutoCrease { get; set; }

        protected override void Dispose(bool disposing)
        {
            // Repeated calls return here; the list handler is unhooked only when the list was
            // built.
            if (this.disposed) return;
            if (disposing && this.partList != null)
            {
                this.partList.SelectionChanged -= partList_SelectionChanged;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void partList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string caption = this.partList.SelectedItem as string;
            // Setting SelectedItem to null at the end raises this handler again with no selected
            // item; this check ends that second call.
            if (caption == null) return;
            this.partPopup.IsOpen = false;
            this.partDropDown.IsChecked = false;

            double value;
            // With IsPopupUnitPoint only the first space-separated word is kept and " pt"
            // appended, so "12" and "12 points" are both parsed as "12 pt"; a caption that fails
            // to parse commits nothing.
            if (TryParse(this.IsPopupUnitPoint ? caption.Split(' ')[0] + " pt" : caption, out value))
            {
                Commit(value);
            }
            // Clearing the selection lets the same caption be picked again and still raise
            // SelectionChanged.
            this.partList.SelectedItem = null;
        }

        /// <summary>
        /// The native panel of the spin combo.
        /// </summary>
        public new Talretec.Controls.Native.SpinComboImpl GetImpl()
        {
            return (Talretec.Controls.Native.SpinComboImpl)base.GetImpl();
        }

        protected override DockPanel CreatePanel()
        {
            return new Talretec.Controls.Native.SpinComboImpl();
        }

        private TextBox GetEdit()
        {
            // Returns the first TextBox among the native panel's children, or null when there is
            // none.
            foreach (UIElement child in GetImpl().Children)
            {
                if (child is TextBox) return (TextBox)child;
            }
            return null;
        }

        private ListBox GetList()
        {
            if (this.partList == null)
            {
                DockPanel impl = GetImpl();
                this.partList = new ListBox();
                this.partList.SelectionChanged += partList_SelectionChanged;
                this.partDropDown = new ToggleButton() { Content = "\u25BE", Width = 14 };
                this.partPopup = new Popup() { Child = this.partList, PlacementTarget = impl, StaysOpen = false };
                // IsOpen is bound two-way to the toggle's IsChecked, so checking the toggle opens
                // the popup; because StaysOpen is false, a click outside closes the popup, and
                // that unchecks the toggle.
                this.partPopup.SetBinding(Popup.IsOpenProperty, new System.Windows.Data.Binding("IsChecked") { Source = this.partDropDown, Mode = System.Windows.Data.BindingMode.TwoWay });
                DockPanel.SetDock(this.partDropDown, Dock.Right);
                // The toggle goes in as the third child of the native panel, docked right.
                impl.Children.Insert(2, this.partDropDown);
            }
            return this.partList;
        }
    }
}

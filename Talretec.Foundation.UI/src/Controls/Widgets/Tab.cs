/*
 * Wraps a WPF TabControl in a DockPanel that can also hold one common panel docked beside the
 * pages. A list of TabItem widgets is kept in the same order as the TabControl's items. GetImpl
 * creates both native controls together on first use. Every user-driven page change passes through
 * tabControl_SelectionChanged, which may let CheckValid handlers veto it, then records the
 * previous page and runs the command; programmatic changes made under IsEventLock skip that path.
 * Keyboard shortcuts step or jump between pages, and with IsMeasureVisible the tab is sized to its
 * largest page once loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Pages (TabItem) of which one is shown, with an optional common panel beside them.
    /// Before the user leaves a page CheckValid is raised; a handler that marks it handled keeps
    /// the page. A page change runs the command and raises Commanding.
    /// </summary>
    public class Tab : Widget, ISelectable
    {
        private DockPanel impl;
        private TabControl tabControl;
        /// <summary>
        /// Kept in step with tabControl.Items: AddTabItem appends to both, so an index means the
        /// same page in each.
        /// </summary>
        private readonly List<TabItem> items = new List<TabItem>();
        private Panels.Panel commonPanel;
        /// <summary>
        /// The last accepted page index. During a change it still holds the old page, which is what
        /// a veto restores and what PrevSelectedTabItem is taken from.
        /// </summary>
        private int selectedIndex = -1;
        private EventHandler commanding;
        private RoutedEventHandler checkValid;
        private bool disposed;

        public Tab(Engine engine)
            : base(engine)
        {
        }

        #region Properties

        public List<TabItem> Children
        {
            get { return this.items; }
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public TabItem GetAt(int index)
        {
            return index >= 0 && index < this.items.Count ? this.items[index] : null;
        }

        /// <summary>
        /// The page shown before the current one, or null.
        /// </summary>
        public TabItem PrevSelectedTabItem { get; private set; }

        /// <summary>
        /// Shows the page at index as if the user chose it.
        /// </summary>
        public void Select(int index)
        {
            // Goes through tabControl_SelectionChanged without the event lock, so CheckValid can
            // veto the change, and an accepted change runs the command.
            GetTabControl().SelectedIndex = index;
        }

        public int SelectedIndex
        {
            get { return GetTabControl().SelectedIndex; }
            set
            {
                // The lock keeps this change from raising CheckValid or running the command; the
                // index is then read back so selectedIndex matches what the TabControl actually
                // holds.
                IsEventLock = true;
                GetTabControl().SelectedIndex = value;
                this.selectedIndex = GetTabControl().SelectedIndex;
                IsEventLock = false;
            }
        }

        public TabItem SelectedTabItem
        {
            get
            {
                int index = GetTabControl().SelectedIndex;
                return index >= 0 && index < this.items.Count ? this.items[index] : null;
            }
        }

        /// <summary>
        /// Radio shows the page headers as a left column, Scroll keeps them in one row, Default on top.
        /// </summary>
        public TabHeaderStyle HeaderStyle
        {
            // Left placement reads as Radio; otherwise an Auto horizontal scroll bar reads as
            // Scroll, and anything else as Default.
            get { return GetTabControl().TabStripPlacement == Dock.Left ? TabHeaderStyle.Radio : (ScrollViewer.GetHorizontalScrollBarVisibility(GetTabControl()) == ScrollBarVisibility.Auto ? TabHeaderStyle.Scroll : TabHeaderStyle.Default); }
            set
            {
                GetTabControl().TabStripPlacement = value == TabHeaderStyle.Radio ? Dock.Left : Dock.Top;
                ScrollViewer.SetHorizontalScrollBarVisibility(GetTabControl(), value == TabHeaderStyle.Scroll ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled);
            }
        }

        /// <summary>
        /// Sizes the tab to its largest page, hidden pages included, so it does not jump on a page change.
        /// </summary>
        public bool IsMeasureVisible { get; set; }

        /// <summary>
        /// Measures the pages only after the tab is shown.
        /// </summary>
        public bool IsDelayMeasure { get; set; }

        /// <summary>
        /// Shows the wait cursor while a page is switched.
        /// </summary>
        public bool HasWaitCursor { get; set; }

        #endregion

        #region Events

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        public event RoutedEventHandler CheckValid
        {
            add { this.checkValid += value; }
            remove { this.checkValid -= value; }
        }

        #endregion

        #region Methods

        public void AddTabItem(TabItem item)
        {
            if (item == null) return;
            item.Parent = this;
            this.items.Add(item);
            // The lock keeps any selection change caused by adding the page from raising
            // CheckValid or running the command.
            IsEventLock = true;
            GetTabControl().Items.Add(item.GetImpl());
            IsEventLock = false;
        }

        /// <summary>
        /// Places a panel shown with every page, at the given side.
        /// </summary>
        public void SetCommonPanel(Panels.Panel panel, CommonPanelPosition position)
        {
            GetImpl();
            // The previous common panel is taken out of the DockPanel and disposed before the new
            // one is placed; passing null only removes it.
            if (this.commonPanel != null)
            {
                this.impl.Children.Remove(this.commonPanel.GetNativeImpl());
                this.commonPanel.Dispose();
            }
            this.commonPanel = panel;
            if (panel == null) return;

            panel.Parent = this;
            FrameworkElement element = panel.GetNativeImpl();
            // Top and Right map to those sides; any other position docks at the bottom.
            DockPanel.SetDock(element, position == CommonPanelPosition.Top ? Dock.Top : position == CommonPanelPosition.Right ? Dock.Right : Dock.Bottom);
            // Inserted before the TabControl, which must stay the last child so that LastChildFill
            // gives it the remaining space.
            this.impl.Children.Insert(0, element);
        }

        /// <summary>
        /// Ctrl+1..Ctrl+9 select the first to ninth shown page; returns whether the key was used.
        /// </summary>
        public bool ProcessShortCut(Key key)
        {
            // Maps D1..D9 or NumPad1..NumPad9 to 0..8; only the key is tested here, not Ctrl.
            int number = key >= Key.D1 && key <= Key.D9 ? key - Key.D1 : key >= Key.NumPad1 && key <= Key.NumPad9 ? key - Key.NumPad1 : -1;
            if (number < 0) return false;

            int shown = 0;
            for (int i = 0; i < this.items.Count; i++)
            {
                // Counts only pages that are shown and enabled: with page 0 hidden and pages 1 and
                // 2 shown, number 1 (Ctrl+2) selects page 2.
                if (this.items[i].Visibility != AttrType.Visibility.Show || this.items[i].IsEnabled == false) continue;
                if (shown == number)
                {
                    // Set without the lock, so CheckValid and the command run just as they do for
                    // a click.
                    GetTabControl().SelectedIndex = i;
                    GetTabControl().Focus();
                    return true;
                }
                shown++;
            }
            return false;
        }

        public event KeyEventHandler KeyDown
        {
            add { GetImpl().KeyDown += value; }
            remove { GetImpl().KeyDown -= value; }
        }

        /// <summary>
        /// The widget with the id anywhere in the pages, or null.
        /// </summary>
        public ITalretecView Find(string id)
        {
            return Find(id, true);
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // Pages are searched before the common panel, so a match in a page wins over one in
            // the common panel.
            ITalretecView found = FindInChildren(this.items, id, descendant);
            if (found != null) return found;
            if (this.commonPanel != null)
            {
                if (this.commonPanel.Id == id) return this.commonPanel;
                if (descendant) return this.commonPanel.Find(id, true);
            }
            return null;
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            UpdateChildren(this.items, flag);
            if (this.commonPanel != null)
            {
                this.commonPanel.Update(flag);
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                // impl and tabControl are created together, so the impl key handler is also
                // unhooked only inside this check.
                if (this.tabControl != null)
                {
                    this.tabControl.SelectionChanged -= tabControl_SelectionChanged;
                    this.tabControl.Loaded -= tabControl_Loaded;
                    this.tabControl.Items.Clear();
                    this.impl.KeyDown -= impl_KeyDown;
                }
                DisposeChildren(this.items);
                this.items.Clear();
                // Disposes and detaches the common panel.
                SetCommonPanel(null, CommonPanelPosition.Bottom);
                this.commanding = null;
                this.checkValid = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        #region Private

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes of lists and combos inside the pages bubble up here too.
            if (e.OriginalSource != this.tabControl || this.IsEventLock) return;

            // Asks only when there is a handler, a page was already accepted and the index really
            // changed. If a handler sets Handled, the TabControl goes back to the recorded page
            // under the lock, so the revert does not re-enter this path.
            if (this.checkValid != null && this.selectedIndex >= 0 && this.selectedIndex != this.tabControl.SelectedIndex)
            {
                RoutedEventArgs args = new RoutedEventArgs(null, this);
                this.checkValid(this, args);
                if (args.Handled)
                {
                    IsEventLock = true;
                    this.tabControl.SelectedIndex = this.selectedIndex;
                    IsEventLock = false;
                    return;
                }
            }
            // Taken from the old index before it is overwritten; null when no page was accepted
            // before.
            this.PrevSelectedTabItem = this.selectedIndex >= 0 && this.selectedIndex < this.items.Count ? this.items[this.selectedIndex] : null;
            this.selectedIndex = this.tabControl.SelectedIndex;

            // Saves the cursor override that was in force before the switch and restores it in
            // finally, even when the command or a Commanding handler throws.
            Cursor cursor = Mouse.OverrideCursor;
            if (this.HasWaitCursor) Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                RunCommand();
                if (this.commanding != null)
                {
                    this.commanding(this, EventArgs.Empty);
                }
            }
            finally
            {
                if (this.HasWaitCursor) Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Ctrl+Tab shows the next page, Ctrl+Shift+Tab the previous one, wrapping around.
        /// </summary>
        private void impl_KeyDown(object sender, KeyEventArgs e)
        {
            // Handles only Tab with Ctrl held and at least one page; with no pages the modulo
            // below would divide by zero.
            if (e.Key != Key.Tab || (Keyboard.Modifiers & ModifierKeys.Control) == 0 || this.items.Count == 0) return;
            int step = (Keyboard.Modifiers & ModifierKeys.Shift) != 0 ? -1 : 1;
            // Wraps in both directions and steps over every page, hidden or disabled ones
            // included: with 3 pages, Shift from 0 gives (0-1+3)%3 = 2, and forward from 2 gives
            // (2+1+3)%3 = 0.
            this.tabControl.SelectedIndex = (this.tabControl.SelectedIndex + step + this.items.Count) % this.items.Count;
            e.Handled = true;
        }

        private void tabControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.IsMeasureVisible == false) return;
            if (this.IsDelayMeasure)
            {
                // Deferred to Loaded priority so the measuring runs after the dispatcher's pending
                // layout work.
                this.tabControl.Dispatcher.BeginInvoke(new Action(SizeToLargestPage), System.Windows.Threading.DispatcherPriority.Loaded);
            }
            else
            {
                SizeToLargestPage();
            }
        }

        private void SizeToLargestPage()
        {
            double width = 0, height = 0;
            foreach (TabItem item in this.items)
            {
                if (item.Panel == null) continue;
                FrameworkElement page = item.Panel.GetNativeImpl();
                // Measuring with infinite space gives each page's natural size, and pages without
                // a panel are skipped; pages of 200×100 and 150×180 set MinWidth 200 and MinHeight
                // 180.
                page.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                width = Math.Max(width, page.DesiredSize.Width);
                height = Math.Max(height, page.DesiredSize.Height);
            }
            this.tabControl.MinWidth = width;
            this.tabControl.MinHeight = height;
        }

        private TabControl GetTabControl()
        {
            GetImpl();
            return this.tabControl;
        }

        private DockPanel GetImpl()
        {
            if (this.impl == null)
            {
                this.tabControl = new TabControl();
                this.tabControl.SelectionChanged += tabControl_SelectionChanged;
                this.tabControl.Loaded += tabControl_Loaded;
                // LastChildFill makes the TabControl, as the last child, take whatever space the
                // common panel leaves.
                this.impl = new DockPanel() { LastChildFill = true };
                this.impl.Children.Add(this.tabControl);
                this.impl.KeyDown += impl_KeyDown;
            }
            return this.impl;
        }

        #endregion
    }
}

/*
 * Shows the symbols of an ISymbolItems source as a grid of toggle buttons inside a Border, one
 * cell per item with its string, font, color and direction. Every setter that changes the source
 * or the layout calls Refill, which rebuilds all cells from scratch. When there are no items, the
 * Border shows EmptyText instead of the grid. Each cell stores its index in Tag, and ShowSelection
 * checks only the cell whose index equals selectedIndex. A click records that index and then,
 * unless events are locked, runs the command and raises Commanding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A grid of symbols (characters with their fonts) from ISymbolItems. Picking one selects
    /// it, runs the command and raises Commanding.
    /// </summary>
    public class Symbol : Widget, ISymbol
    {
        private System.Windows.Controls.Border impl;
        private UniformGrid partCells;
        private ISymbolItems items;
        /// <summary>
        /// -1 means no cell is selected; a value that matches no cell also leaves every cell
        /// unchecked.
        /// </summary>
        private int selectedIndex = -1;
        private int colCount = 16;
        /// <summary>
        /// 0 lets the UniformGrid derive the number of rows from the cell count and ColCount.
        /// </summary>
        private int rowCount;
        private double itemWidth = 24;
        private double itemHeight = 24;
        private EventHandler commanding;
        private bool disposed;

        public Symbol(Engine engine)
            : base(engine)
        {
        }

        public ISymbolItems Items
        {
            get { return this.items; }
            set { this.items = value; Refill(); }
        }

        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set { this.selectedIndex = value; ShowSelection(); }
        }

        /// <summary>
        /// Draws grid lines between the cells.
        /// </summary>
        public bool IsGrid { get; set; }

        public bool IsEnableDrop
        {
            get { return GetImpl().AllowDrop; }
            set { GetImpl().AllowDrop = value; }
        }

        /// <summary>
        /// Highlights the cell under the mouse.
        /// </summary>
        public bool IsEnableMouseOver { get; set; }

        public bool IsEnableZoom { get; set; }

        /// <summary>
        /// The zoom ratio the layout XML gives for zooming (IsEnableZoom).
        /// </summary>
        public double ZoomRatio { get; set; }

        public bool IsFixColCount { get; set; }

        public int ColCount
        {
            get { return this.colCount; }
            // At least one column; 0 or a negative value becomes 1.
            set { this.colCount = Math.Max(1, value); Refill(); }
        }

        public int RowCount
        {
            get { return this.rowCount; }
            set { this.rowCount = Math.Max(0, value); Refill(); }
        }

        public double ItemWidth
        {
            get { return this.itemWidth; }
            set { this.itemWidth = value; Refill(); }
        }

        public double ItemHeight
        {
            get { return this.itemHeight; }
            set { this.itemHeight = value; Refill(); }
        }

        /// <summary>
        /// Shown when there is no symbol.
        /// </summary>
        public string EmptyText { get; set; }

        /// <summary>
        /// Reads only the left thickness; setting applies 1 or 0 to all four sides.
        /// </summary>
        public bool BorderVisibility
        {
            get { return GetImpl().BorderThickness.Left > 0; }
            set { GetImpl().BorderThickness = new Thickness(value ? 1 : 0); }
        }

        public double? DefaultWidth
        {
            // An unset (NaN) width reads as null; setting null leaves the width as it is.
            get { return double.IsNaN(GetImpl().Width) ? (double?)null : GetImpl().Width; }
            set { if (value.HasValue) GetImpl().Width = value.Value; }
        }

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        public void Clear()
        {
            this.items = null;
            this.selectedIndex = -1;
            Refill();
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
                this.commanding = null;
                this.items = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void Refill()
        {
            // Makes sure impl and partCells exist before they are used below.
            GetImpl();
            this.partCells.Children.Clear();
            this.partCells.Columns = this.colCount;
            // With rowCount 0, 40 items and 16 columns, the grid computes 3 rows.
            this.partCells.Rows = this.rowCount;
            int count = this.items != null ? this.items.Count : 0;
            if (count == 0)
            {
                // The grid is detached and replaced by gray text; EmptyText is read only during a
                // rebuild, so a later change to it shows after the next Refill.
                this.impl.Child = new TextBlock() { Text = this.EmptyText ?? string.Empty, Foreground = Brushes.Gray, Margin = new Thickness(4) };
                return;
            }
            this.impl.Child = this.partCells;
            for (int i = 0; i < count; i++)
            {
                string fontName = this.items.GetFontName(i);
                // An empty font name falls back to the system message font, and a null color falls
                // back to black.
                TextBlock text = new TextBlock()
                {
                    Text = this.items.GetString(i),
                    FontFamily = string.IsNullOrEmpty(fontName) ? SystemFonts.MessageFontFamily : this.items.GetFontFamily(fontName),
                    Foreground = this.items.GetFontColor(i) ?? Brushes.Black,
                    FlowDirection = this.items.GetDirection(i),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                };
                // Tag carries the item index that ShowSelection and cell_Click read back; IsGrid
                // is read here, so changing it later shows only after the next Refill.
                ToggleButton cell = new ToggleButton()
                {
                    Content = text, Width = this.itemWidth, Height = this.itemHeight, Tag = i,
                    ToolTip = this.items.GetCaption(i), BorderThickness = new Thickness(this.IsGrid ? 1 : 0),
                };
                cell.Click += cell_Click;
                this.partCells.Children.Add(cell);
            }
            // Re-applies the current selection to the new cells.
            ShowSelection();
        }

        private void ShowSelection()
        {
            if (this.partCells == null) return;
            foreach (ToggleButton cell in this.partCells.Children)
            {
                // Checks the one cell whose Tag equals selectedIndex and unchecks the rest.
                cell.IsChecked = (int)cell.Tag == this.selectedIndex;
            }
        }

        private void cell_Click(object sender, RoutedEventArgs e)
        {
            this.selectedIndex = (int)((FrameworkElement)sender).Tag;
            // A ToggleButton flips its own IsChecked on click, so clicking the selected cell would
            // uncheck it; ShowSelection re-checks it and unchecks the previous cell.
            ShowSelection();
            // With IsEventLock set, the selection still changes but no command runs and Commanding
            // is not raised.
            if (this.IsEventLock) return;
            RunCommand();
            if (this.commanding != null) this.commanding(this, EventArgs.Empty);
        }

        private System.Windows.Controls.Border GetImpl()
        {
            if (this.impl == null)
            {
                this.partCells = new UniformGrid();
                // A Border's default thickness is zero, so no border is drawn until
                // BorderVisibility sets one.
                this.impl = new System.Windows.Controls.Border() { BorderBrush = SystemColors.ActiveBorderBrush, Child = this.partCells };
            }
            return this.impl;
        }
    }
}

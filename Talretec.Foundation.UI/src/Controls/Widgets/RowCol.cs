/*
 * Lets the user pick a row and column count by hovering over a grid of maxRowCount by maxColCount
 * cells. Each mouse move turns the pointer position into a 1-based hovered row and column, clamped
 * between the min and max counts. It then paints the cells from the top-left corner up to that
 * point and shows the size as "rows x cols". A left-button release copies the hovered size into
 * RowCount and ColCount, runs the command and raises Commanding. GetImpl builds the grid on first
 * use, and changing a max count rebuilds the cells once the grid exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A grid of cells to pick a number of rows and columns (for a new table or panel) by
    /// pointing; a click keeps the size, runs the command and raises Commanding.
    /// </summary>
    public class RowCol : Widget
    {
        private StackPanel impl;
        private UniformGrid partCells;
        private TextBlock partText;
        private int minRowCount = 1;
        private int minColCount = 1;
        private int maxRowCount = 8;
        private int maxColCount = 10;
        /// <summary>
        /// Zero until the first mouse move over the grid; a release before then is ignored.
        /// </summary>
        private int hoverRow;
        private int hoverCol;
        private EventHandler commanding;
        private bool disposed;

        public RowCol(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The rows picked by the last click; 0 before any.
        /// </summary>
        public int RowCount { get; private set; }

        public int ColCount { get; private set; }

        public int MinRowCount
        {
            get { return this.minRowCount; }
            // Min counts are at least 1 and set the smallest size a hover can give.
            set { this.minRowCount = Math.Max(1, value); }
        }

        public int MinColCount
        {
            get { return this.minColCount; }
            set { this.minColCount = Math.Max(1, value); }
        }

        public int MaxRowCount
        {
            get { return this.maxRowCount; }
            // Rebuilds the cells to match the new count; before GetImpl has run, BuildCells does
            // nothing and the count is used when the grid is first built.
            set { this.maxRowCount = Math.Max(1, value); BuildCells(); }
        }

        public int MaxColCount
        {
            get { return this.maxColCount; }
            set { this.maxColCount = Math.Max(1, value); BuildCells(); }
        }

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.impl != null)
            {
                this.partCells.MouseMove -= partCells_MouseMove;
                this.partCells.MouseLeftButtonUp -= partCells_MouseLeftButtonUp;
                this.commanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void partCells_MouseMove(object sender, MouseEventArgs e)
        {
            Point point = e.GetPosition(this.partCells);
            double cellWidth = this.partCells.ActualWidth / this.maxColCount;
            double cellHeight = this.partCells.ActualHeight / this.maxRowCount;
            // Before layout the grid has no size; skipping avoids a division by zero and a
            // meaningless hover.
            if (cellWidth <= 0 || cellHeight <= 0) return;

            // Example: a 160-pixel-wide grid with 10 columns has 16-pixel cells, so a pointer at x
            // = 40 gives 40 / 16 = 2, plus 1, for hovered column 3, which is then clamped between
            // the min and max counts.
            this.hoverCol = Math.Max(this.minColCount, Math.Min(this.maxColCount, (int)(point.X / cellWidth) + 1));
            this.hoverRow = Math.Max(this.minRowCount, Math.Min(this.maxRowCount, (int)(point.Y / cellHeight) + 1));
            for (int i = 0; i < this.partCells.Children.Count; i++)
            {
                // Cells are laid out row by row, so with 10 columns cell 23 is row 2, column 3
                // (0-based), and it is lit only when hoverRow is above 2 and hoverCol is above 3.
                bool inside = i / this.maxColCount < this.hoverRow && i % this.maxColCount < this.hoverCol;
                ((System.Windows.Controls.Border)this.partCells.Children[i]).Background = inside ? SystemColors.HighlightBrush : Brushes.White;
            }
            this.partText.Text = this.hoverRow + " x " + this.hoverCol;
        }

        private void partCells_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.hoverRow == 0 || this.hoverCol == 0) return;
            this.RowCount = this.hoverRow;
            this.ColCount = this.hoverCol;

            RunCommand();
            if (this.commanding != null)
            {
                this.commanding(this, EventArgs.Empty);
            }
        }

        private void BuildCells()
        {
            if (this.impl == null) return;
            this.partCells.Children.Clear();
            this.partCells.Rows = this.maxRowCount;
            this.partCells.Columns = this.maxColCount;
            // Each cell is 14 pixels plus a 1-pixel margin on each side, so the default 8 by 10
            // grid has 80 cells of 16 pixels.
            for (int i = 0; i < this.maxRowCount * this.maxColCount; i++)
            {
                this.partCells.Children.Add(new System.Windows.Controls.Border() { Width = 14, Height = 14, Margin = new Thickness(1), BorderThickness = new Thickness(1), BorderBrush = Brushes.Gray, Background = Brushes.White });
            }
        }

        private StackPanel GetImpl()
        {
            if (this.impl == null)
            {
                // The transparent background makes the gaps between cells hit-testable, so mouse
                // moves and releases register across the whole grid.
                this.partCells = new UniformGrid() { Background = Brushes.Transparent };
                this.partCells.MouseMove += partCells_MouseMove;
                this.partCells.MouseLeftButtonUp += partCells_MouseLeftButtonUp;
                this.partText = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center };
                this.impl = new StackPanel();
                this.impl.Children.Add(this.partCells);
                this.impl.Children.Add(this.partText);
                BuildCells();
            }
            return this.impl;
        }
    }
}

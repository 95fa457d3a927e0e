/*
 * Wraps a WPF Grid in a Border and keeps a list of the framework's Widget children beside the
 * native grid's own children, adding each child to both. Both native elements are created lazily
 * by GetGrid, and every member that touches them goes through it, so no call order is needed after
 * construction. Row and column definitions are managed apart from the children: inserting or
 * deleting one rewrites the attached Row or Column value of existing children so they keep their
 * cells. Every child change made through Add, DetachAt or DetachAll raises ChildrenChanged.
 * Remove, RemoveAt and Clear use those methods and then dispose what they removed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Panels
{
    /// <summary>
    /// Lays widgets out in the rows and columns of a WPF Grid. A size of AttrType.s_Fill (-2) makes
    /// a star definition, AttrType.s_Fit (-1) an auto one, anything else a fixed pixel size.
    /// </summary>
    public class Grid : Panel, IWidgetCollection, ITalretecGrid
    {
        /// <summary>
        /// Null until the first GetGrid call, which creates it together with border.
        /// </summary>
        private System.Windows.Controls.Grid grid;
        /// <summary>
        /// Outer element handed out by GetNativeImpl; its only child is grid, and it carries the
        /// frame and background.
        /// </summary>
        private System.Windows.Controls.Border border;
        /// <summary>
        /// Indexes taken by DetachAt and RemoveAt, and returned by Remove, refer to this list.
        /// </summary>
        private readonly List<Widget> children = new List<Widget>();
        /// <summary>
        /// Backing delegate of the explicit event, so OnChildrenChanged can invoke it and Dispose
        /// can drop every handler at once.
        /// </summary>
        private EventHandler childrenChanged;
        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool disposed;

        public Grid(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Creates a grid with its native element ready.
        /// </summary>
        public static Grid Create(Engine engine)
        {
            Grid grid = new Grid(engine);
            grid.Init();
            return grid;
        }

        #region Properties

        /// <summary>
        /// Set by Linear: the grid holds one child per row (true) or per column (false).
        /// </summary>
        public bool IsVertLinear { get; set; }

        /// <summary>
        /// Radios inside a radio owner form one group.
        /// </summary>
        public bool IsRadioOwner { get; set; }

        /// <summary>
        /// Reads only the left thickness; the setter writes 1 or 0 to all four sides.
        /// </summary>
        public bool BorderVisibility
        {
            get { return GetBorder().BorderThickness.Left > 0; }
            set { GetBorder().BorderThickness = new Thickness(value ? 1 : 0); }
        }

        /// <summary>
        /// Set on the wrapping Border, not on the inner grid.
        /// </summary>
        public System.Windows.Media.Brush Background
        {
            get { return GetBorder().Background; }
            set { GetBorder().Background = value; }
        }

        /// <summary>
        /// Counts definitions, not children; with 0 definitions WPF still lays the grid out as one
        /// cell.
        /// </summary>
        public int RowCount
        {
            get { return GetGrid().RowDefinitions.Count; }
        }

        public int ColCount
        {
            get { return GetGrid().ColumnDefinitions.Count; }
        }

        /// <summary>
        /// Both views return the same list; adding to it directly neither places the widget in the
        /// native grid nor raises ChildrenChanged.
        /// </summary>
        public override List<Widget> Children
        {
            get { return this.children; }
        }

        IList<Widget> IWidgetCollection.Children
        {
            get { return this.children; }
        }

        #endregion

        public event EventHandler ChildrenChanged
        {
            add { this.childrenChanged += value; }
            remove { this.childrenChanged -= value; }
        }

        #region Definitions

        /// <summary>
        /// The star check must come first because s_Fill is itself negative. Examples: -2 gives 1*,
        /// -1 or NaN or -5 gives Auto, 120 gives 120 pixels, 0 gives a fixed zero size.
        /// </summary>
        private static GridLength ToGridLength(double size)
        {
            if (size == AttrType.s_Fill)
            {
                return new GridLength(1, GridUnitType.Star);
            }
            if (size == AttrType.s_Fit || double.IsNaN(size) || size < 0)
            {
                return GridLength.Auto;
            }
            return new GridLength(size);
        }

        /// <summary>
        /// Adds a row at the bottom. notify raises ChildrenChanged (Linear adds one row per child).
        /// </summary>
        public void AddRow(double height, bool notify = false, double minHeight = 0)
        {
            // minHeight is applied even to star and auto rows.
            GetGrid().RowDefinitions.Add(new RowDefinition() { Height = ToGridLength(height), MinHeight = minHeight });
            if (notify) OnChildrenChanged();
        }

        public void AddCol(double width, bool notify = false, double minWidth = 0)
        {
            GetGrid().ColumnDefinitions.Add(new ColumnDefinition() { Width = ToGridLength(width), MinWidth = minWidth });
            if (notify) OnChildrenChanged();
        }

        /// <summary>
        /// Inserts a row at index and moves the children at or below it one row down.
        /// </summary>
        public void InsertRow(int index, double height)
        {
            // Only each child's start row moves; RowSpan is unchanged, so a child starting above
            // index and spanning past it now covers the new row in place of its last original one.
            foreach (Widget child in this.children)
            {
                FrameworkElement impl = child.GetNativeImpl();
                int row = System.Windows.Controls.Grid.GetRow(impl);
                if (row >= index) System.Windows.Controls.Grid.SetRow(impl, row + 1);
            }
            GetGrid().RowDefinitions.Insert(index, new RowDefinition() { Height = ToGridLength(height) });
        }

        /// <summary>
        /// Same as InsertRow, applied to Grid.Column values and column definitions.
        /// </summary>
        public void InsertCol(int index, double width)
        {
            foreach (Widget child in this.children)
            {
                FrameworkElement impl = child.GetNativeImpl();
                int col = System.Windows.Controls.Grid.GetColumn(impl);
                if (col >= index) System.Windows.Controls.Grid.SetColumn(impl, col + 1);
            }
            GetGrid().ColumnDefinitions.Insert(index, new ColumnDefinition() { Width = ToGridLength(width) });
        }

        /// <summary>
        /// Deletes the row at index and moves the children below it one row up.
        /// </summary>
        public void DeleteRow(int index)
        {
            // An out-of-range index leaves definitions and children untouched.
            if (index < 0 || index >= RowCount) return;
            GetGrid().RowDefinitions.RemoveAt(index);
            foreach (Widget child in this.children)
            {
                FrameworkElement impl = child.GetNativeImpl();
                int row = System.Windows.Controls.Grid.GetRow(impl);
                // Only children strictly below move up: deleting row 1 leaves a child at row 1
                // where it is (now the former row 2) and moves one at row 3 to 2; no child is
                // removed.
                if (row > index) System.Windows.Controls.Grid.SetRow(impl, row - 1);
            }
        }

        /// <summary>
        /// Same as DeleteRow, applied to columns.
        /// </summary>
        public void DeleteCol(int index)
        {
            if (index < 0 || index >= ColCount) return;
            GetGrid().ColumnDefinitions.RemoveAt(index);
            foreach (Widget child in this.children)
            {
                FrameworkElement impl = child.GetNativeImpl();
                int col = System.Windows.Controls.Grid.GetColumn(impl);
                if (col > index) System.Windows.Controls.Grid.SetColumn(impl, col - 1);
            }
        }

        /// <summary>
        /// Children keep their Row and Column values, so they all end up in the single cell WPF
        /// uses when no definitions exist.
        /// </summary>
        public void RemoveAllDefintions()
        {
            GetGrid().RowDefinitions.Clear();
            GetGrid().ColumnDefinitions.Clear();
        }

        #endregion

        #region Children

        public override void Add(ITalretecWidget widget)
        {
            // Row 0, column 0, spans of 1, z-index 0.
            Add(widget, 0, 0);
        }

        /// <summary>
        /// Places the widget in the cell; spans below 1 count as 1.
        /// </summary>
        public void Add(ITalretecWidget widget, int row, int col, int colSpan = 1, int rowSpan = 1, int zIndex = 0)
        {
            // Widgets that are not Widget instances are ignored without an event.
            Widget child = widget as Widget;
            if (child == null) return;

            FrameworkElement impl = child.GetNativeImpl();
            System.Windows.Controls.Grid.SetRow(impl, row);
            System.Windows.Controls.Grid.SetColumn(impl, col);
            // A span of 0 or -3 becomes 1.
            System.Windows.Controls.Grid.SetColumnSpan(impl, Math.Max(1, colSpan));
            System.Windows.Controls.Grid.SetRowSpan(impl, Math.Max(1, rowSpan));
            System.Windows.Controls.Panel.SetZIndex(impl, zIndex);
            // When set, ItemMargin replaces the widget's own margin.
            if (this.ItemMargin.HasValue)
            {
                child.Margin = this.ItemMargin.Value;
            }

            // Must run before Children.Add, because WPF refuses to add an element that still has a
            // logical parent.
            DetachFromParent(impl);
            GetGrid().Children.Add(impl);
            this.children.Add(child);
            child.Parent = this;
            OnChildrenChanged();
        }

        /// <summary>
        /// Removes the child at index from the grid without disposing it.
        /// </summary>
        public Widget DetachAt(int index)
        {
            // An invalid index returns null and raises no event; Detach relies on this when
            // IndexOf gives -1.
            if (index < 0 || index >= this.children.Count) return null;
            Widget child = this.children[index];
            // The widget's Parent still refers to this grid afterwards.
            GetGrid().Children.Remove(child.GetNativeImpl());
            this.children.RemoveAt(index);
            OnChildrenChanged();
            return child;
        }

        /// <summary>
        /// Removes the widget from the grid without disposing it.
        /// </summary>
        public void Detach(Widget widget)
        {
            DetachAt(this.children.IndexOf(widget));
        }

        public void DetachAll()
        {
            // Raises ChildrenChanged once for all children and disposes none of them.
            GetGrid().Children.Clear();
            this.children.Clear();
            OnChildrenChanged();
        }

        /// <summary>
        /// Removes and disposes the widget; returns its former index, or -1 when it was not a child.
        /// </summary>
        public int Remove(Widget widget)
        {
            int index = this.children.IndexOf(widget);
            if (index >= 0)
            {
                // Example: a widget at index 2 is detached and disposed, and 2 is returned.
                RemoveAt(index);
            }
            return index;
        }

        public bool RemoveAt(int index)
        {
            // False only when the index is out of range.
            Widget child = DetachAt(index);
            if (child == null) return false;
            child.Dispose();
            return true;
        }

        /// <summary>
        /// Removes and disposes every child.
        /// </summary>
        public void Clear()
        {
            // The copy is needed because DetachAll empties children before the disposals.
            List<Widget> removed = new List<Widget>(this.children);
            DetachAll();
            foreach (Widget child in removed)
            {
                child.Dispose();
            }
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            // Iterates a snapshot, so a child whose Update adds or removes children does not break
            // the enumeration.
            foreach (Widget child in this.children.ToArray())
            {
                child.Update(flag);
            }
        }

        #endregion

        /// <summary>
        /// Returns the border, not the grid; GetGrid makes sure it exists.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            GetGrid();
            return this.border;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                // Clear raises ChildrenChanged before the handlers are dropped, so subscribers see
                // a final empty grid.
                Clear();
                this.childrenChanged = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void OnChildrenChanged()
        {
            if (this.childrenChanged != null)
            {
                this.childrenChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles three parent kinds: Panel, Decorator and ContentControl; other parents are left
        /// as they are.
        /// </summary>
        private static void DetachFromParent(FrameworkElement impl)
        {
            System.Windows.Controls.Panel oldPanel = impl.Parent as System.Windows.Controls.Panel;
            if (oldPanel != null) oldPanel.Children.Remove(impl);
            Decorator oldDecorator = impl.Parent as Decorator;
            if (oldDecorator != null) oldDecorator.Child = null;
            ContentControl oldContent = impl.Parent as ContentControl;
            if (oldContent != null) oldContent.Content = null;
        }

        /// <summary>
        /// The border is only created inside GetGrid.
        /// </summary>
        private System.Windows.Controls.Border GetBorder()
        {
            GetGrid();
            return this.border;
        }

        private System.Windows.Controls.Grid GetGrid()
        {
            if (this.grid == null)
            {
                this.grid = new System.Windows.Controls.Grid();
                // BorderThickness starts at 0, so the frame stays hidden until BorderVisibility is
                // set to true.
                this.border = new System.Windows.Controls.Border() { Child = this.grid, BorderBrush = System.Windows.SystemColors.ActiveBorderBrush };
            }
            return this.grid;
        }
    }
}

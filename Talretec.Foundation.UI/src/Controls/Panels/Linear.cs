/*
 * Lays widgets out in a single line by delegating storage and layout to a Grid that GetImpl
 * creates on first use. Each widget gets its own row when Vert is true and its own column
 * otherwise. Every insertion adds a matching row or column definition, and every detach or removal
 * deletes the one at the same index, so the definitions stay in step with the children. While the
 * panel is empty, SetOrientation keeps a single cross-axis column or row with the -2 size code.
 * The Grid's ChildrenChanged is forwarded to this panel's subscribers with this panel as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using System.Windows.Controls;
using System.Windows;

namespace Talretec.Controls.Panels {
    public class Linear : Panel, IWidgetCollection {
        private Grid grid;
        private EventHandler ChildrenChangedHandler;
        private bool disposed = false;

        #region Properties

        private bool vert = true;
        public bool Vert {
            get {
                return this.vert;
            }
            set {
                this.vert = value;
                // SetOrientation runs first because it calls GetImpl, which creates the grid, and
                // the next line reads the field directly. Changing Vert after widgets were added
                // only updates the flags, because SetOrientation returns early while the grid has
                // children.
                SetOrientation(this.vert);
                grid.IsVertLinear = value;
            }
        }

        public bool BorderVisibility {
            set {
                this.GetImpl().BorderVisibility = value;
            }
        }

        public bool IsRadioOwner {
            get {
                return this.GetImpl().IsRadioOwner;
            }
            set {
                this.GetImpl().IsRadioOwner = value;
            }
        }

        public System.Windows.Media.Brush Background {
            get {
                return this.GetImpl().Background;
            }
            set {
                this.GetImpl().Background = value;
            }
        }

        #endregion

        #region CTOR

        /// <summary>
        /// Setting Vert here creates the grid, hooks its ChildrenChanged and adds the initial
        /// spanning definition.
        /// </summary>
        public Linear(Engine engine)
            : base(engine) {
            Vert = true;
            BorderVisibility = false;
        }

        public static Linear Create(Engine engine) {
            return new Linear(engine);
        }

        #endregion

        #region Events

        /// <summary>
        /// Subscribers are kept in a local delegate rather than on the grid, so they receive this
        /// panel as sender.
        /// </summary>
        public event EventHandler ChildrenChanged {
            add {
                ChildrenChangedHandler += value;
            }
            remove {
                ChildrenChangedHandler -= value;
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing) {
            if (disposed == true) {
                return;
            }
            if (disposing == true) {
                // The grid handler is removed before the grid is disposed and the field is
                // cleared. The disposed flag is set after base.Dispose, so repeated calls return
                // early.
                this.UnregisterEvent();
                if (this.grid != null) {
                    this.grid.Dispose();
                    this.grid = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        #endregion

        #region UnregisterEvent

        private void UnregisterEvent() {
            if (grid != null) {
                grid.ChildrenChanged -= impl_ChildrenChanged;
            }
            this.ChildrenChangedHandler = null;
        }

        #endregion

        #region find
        public override ITalretecView Find(string id, bool descendant) {
            return GetImpl().Find(id, descendant);
        }

        #endregion

        #region Public method

        public override void Update(int flag) {
            base.Update(flag);
            // base.Update always runs, but the grid is only updated while the panel is shown.
            if (this.Visibility != AttrType.Visibility.Show) {
                return;
            }
            GetImpl().Update(flag);
        }

        public override System.Windows.FrameworkElement GetNativeImpl() {
            return GetImpl().GetNativeImpl();
        }

        public override ITalretecWidget GetAt(int index) {
            return GetImpl().GetAt(index);
        }

        public override void Add(ITalretecWidget widget) {
            if (widget is Widgets.Button) {
                (widget as Widgets.Button).ToButton();
            }
            if (Vert) {
                // Row size: an explicit Height is used as it is. A NaN Height becomes -2 when the
                // native element stretches vertically and -1 otherwise. Example: Height 30 gives
                // 30, and NaN with Stretch gives -2.
                GetImpl().AddRow((!(double.IsNaN(widget.Height)) ? widget.Height : (widget.GetNativeImpl().VerticalAlignment == System.Windows.VerticalAlignment.Stretch ? -2 : -1)), true);
            } else {
                GetImpl().AddCol((!(double.IsNaN(widget.Width)) ? widget.Width : (widget.GetNativeImpl().HorizontalAlignment == System.Windows.HorizontalAlignment.Stretch ? -2 : -1)), true);
            }
            // The widget goes into the row or column just added. In vertical mode, with the single
            // column from SetOrientation, a first widget lands at (0,0) and a second at (1,0).
            GetImpl().Add(widget, GetImpl().RowCount - 1, GetImpl().ColCount - 1);
            widget.Parent = this;
        }

        public override int Count {
            get {
                return this.GetImpl().Count;
            }
        }

        public override List<Widget> Children {
            get {
                return GetImpl().Children;
            }
        }

        IList<Widget> IWidgetCollection.Children {
            get {
                return GetImpl().Children;
            }
        }
        #endregion

        #region Event handlers

        private void impl_ChildrenChanged(object sender, EventArgs e) {
            if (ChildrenChangedHandler != null) {
                ChildrenChangedHandler(this, e);
            }
        }

        #endregion

        #region override

        /// <summary>
        /// Focuses the child whose Id matches, or the first child when none does. Does nothing when
        /// there are no children or id is null or empty.
        /// </summary>
        public void Focus(string id) {
            if (this.Children.Count == 0 || string.IsNullOrEmpty(id))
                return;

            foreach (Widget child in this.Children) {
                if (child.Id == id) {
                    child.Focus();
                    return;
                }
            }

            this.Children[0].Focus();
        }
        public void SetKeyboardNavigation(System.Windows.Input.KeyboardNavigationMode mode) {
            System.Windows.Input.KeyboardNavigation.SetDirectionalNavigation(this.GetImpl().GetNativeImpl(), mode);
        }

        #endregion

        #region widget
        public void Insert(int index, Widget widget) {
            if (widget == null)
                return;
            // -1 appends through Add. Any other index inserts a definition at that position and
            // places the widget at row index, column 0, or at row 0, column index.
            if (index == -1) {
                Add(widget);
                return;
            }

            if (Vert) {
                GetImpl().InsertRow(index, (!(double.IsNaN(widget.Height)) ? widget.Height : (widget.GetNativeImpl().VerticalAlignment == System.Windows.VerticalAlignment.Stretch ? -2 : -1)));
                GetImpl().Add(widget, index, 0);
            } else {
                GetImpl().InsertCol(index, (!(double.IsNaN(widget.Width)) ? widget.Width : (widget.GetNativeImpl().HorizontalAlignment == System.Windows.HorizontalAlignment.Stretch ? -2 : -1)));
                GetImpl().Add(widget, 0, index);
            }

            widget.Parent = this;
        }

        public Widget DetachAt(int index) {
            // The definition at the same index is deleted after the grid detaches the widget, so
            // later children keep their matching rows or columns.
            Widget w = GetImpl().DetachAt(index);
            ClearGridDefinition(index);
            return w;
        }

        public void DetachAll() {
            if (this.Count <= 0)
                return;
            // Once the grid is empty, SetOrientation can rebuild the single spanning definition.
            GetImpl().DetachAll();
            SetOrientation(Vert);
        }

        public void Remove(Widget widget) {
            // The grid reports where the widget was, and that index is used to delete its
            // definition.
            int index = GetImpl().Remove(widget);
            ClearGridDefinition(index);
        }

        public bool RemoveAt(int index) {
            if (GetImpl().RemoveAt(index) == true) {
                ClearGridDefinition(index);
                return true;
            }
            return false;
        }

        public void Clear() {
            GetImpl().Clear();
            SetOrientation(Vert);
        }

        public int FindIndex(View view) {
            if (view == null)
                return -1;
            Widgets.Widget w = null;
            // Compares each child with view using == and returns the first matching position, or
            // -1 for null or no match.
            for (int i = 0; i < GetImpl().Children.Count; i++) {
                w = GetImpl().Children[i];
                if (w == view)
                    return i;
            }
            return -1;
        }

        #endregion

        #region private method

        private void SetOrientation(bool vert) {
            // Returns without touching the definitions while the grid holds widgets. Example: an
            // empty vertical panel ends up with one -2 column and no rows, and each Add then
            // supplies the rows.
            if (GetImpl().Count > 0)
                return;
            GetImpl().RemoveAllDefintions();
            if (vert) {
                GetImpl().AddCol(-2);
            } else {
                GetImpl().AddRow(-2);
            }
        }

        private void ClearGridDefinition(int index) {
            if (Vert) {
                GetImpl().DeleteRow(index);
            } else {
                GetImpl().DeleteCol(index);
            }
        }

        private Grid GetImpl() {
            // The first call creates the grid and subscribes impl_ChildrenChanged. Dispose sets
            // the field back to null, so a later call would build a fresh grid.
            if (this.grid == null) {
                this.grid = new Grid(this.Engine);
                this.grid.ChildrenChanged += impl_ChildrenChanged;
            }
            return this.grid;
        }

        #endregion
    }
}

/*
 * Arranges widgets in a WPF StackPanel created on first use by GetImpl, and keeps a parallel
 * children list in the same order as the StackPanel's own Children. Each add, insert, detach and
 * removal updates both collections, and indexes in one are taken to match the other. Remove,
 * RemoveAt and Clear dispose the widgets they take out, while Detach and DetachAt hand them back
 * undisposed. Dispose disposes all children and sets the list to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talretec.Controls.Widgets;
using System.Windows.Controls;
using System.Windows;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Panels {
    internal class StackPanelWidget : Panel, IWidgetCollection {
        private StackPanel stackPanel;
        private List<Widget> children;
        private bool disposed = false;

        #region Properties

        private bool vert = true;
        public bool Vert {
            get {
                return vert;
            }
            // Maps true to Vertical and false to Horizontal on the StackPanel, creating the panel
            // if needed. The constructor's call is what first builds it.
            set {
                vert = value;
                this.GetImpl().Orientation = value ? Orientation.Vertical : Orientation.Horizontal;
            }
        }
        #endregion

        #region CTOR

        public StackPanelWidget(Engine engine)
            : base(engine) {
            this.children = new List<Widget>();
            Vert = true;
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing) {
            if (disposed == true) {
                return;
            }
            // Children are disposed whether or not disposing is true. Only clearing the StackPanel
            // reference depends on disposing.
            if (this.children != null && 0 < this.children.Count) {
                foreach (Widget child in this.children) {
                    child.Dispose();
                }
                this.children.Clear();
                this.children = null;
            }

            if (disposing == true) {
                if (this.stackPanel != null) {
                    this.stackPanel = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        #endregion

        #region find
        public override ITalretecView Find(string id, bool descendant) {
            if (string.IsNullOrEmpty(id))
                return null;
            // After Dispose the list is null, so Find returns null.
            if (this.children == null)
                return null;

            ITalretecView findedView = null;

            // The search is depth first: each child's own Id is checked, then its descendants when
            // descendant is true, before moving to the next sibling. Example: with children A and
            // B, a match inside A is returned before B is looked at.
            foreach (Widget child in this.children) {
                ITalretecView returnValue;
                if (child.Id == id) {
                    returnValue = child;
                    return returnValue;
                }
                if (descendant) {
                    findedView = child.Find(id, descendant);
                    if (findedView != null) {
                        returnValue = findedView;
                        return returnValue;
                    }
                }
            }
            return null;
        }
        #endregion

        #region Public method

        public override void Update(int flag) {
            base.Update(flag);
            // Children are only updated while this panel is shown, but base.Update runs
            // regardless.
            if (this.Visibility != AttrType.Visibility.Show) {
                return;
            }
            foreach (Widget child in this.children) {
                child.Update(flag);
            }
        }
        #endregion

        #region override methods

        public override FrameworkElement GetNativeImpl() {
            return this.GetImpl();
        }

        public override ITalretecWidget GetAt(int index) {
            return this.children[index];
        }

        public override void Add(ITalretecWidget widget) {
            // A Button is switched with ToButton before its native element is added.
            if (widget is Widgets.Button) {
                (widget as Widgets.Button).ToButton();
            }
            this.GetImpl().Children.Add(widget.GetNativeImpl());
            this.children.Add(widget as Widget);
            widget.Parent = this;
        }

        public override int Count {
            get {
                return this.children.Count;
            }
        }

        public override List<Widget> Children {
            get {
                return this.children;
            }
        }

        IList<Widget> IWidgetCollection.Children {
            get {
                return this.children;
            }
        }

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
            System.Windows.Input.KeyboardNavigation.SetDirectionalNavigation(this.GetImpl(), mode);
        }

        #endregion

        #region widget
        public void Insert(int index, Widget widget) {
            if (widget == null)
                return;
            if (index == -1) {
                this.Add(widget);
                return;
            }

            // Parent is set before the element is inserted. Index -1 instead appends through Add,
            // which sets Parent itself.
            widget.Parent = this;
            this.GetImpl().Children.Insert(index, widget.GetNativeImpl());
            this.children.Insert(index, widget);
        }

        public bool RemoveAt(int index) {
            Widget w = this.DetachAt(index);
            if (w != null) {
                // RemoveAt disposes whatever DetachAt returns, and an out-of-range index returns
                // false.
                w.Dispose();
                return true;
            }

            return false;
        }

        public void Detach(Widget widget) {
            if (widget == null)
                return;
            this.GetImpl().Children.Remove(widget.GetNativeImpl());
            this.children.Remove(widget);
        }

        public Widget DetachAt(int index) {
            // Valid indexes run from 0 to the StackPanel child count minus one. Outside that
            // range, null is returned and nothing changes.
            if (index < 0 || index > this.GetImpl().Children.Count - 1)
                return null;

            Widget w = this.children[index];
            this.GetImpl().Children.RemoveAt(index);
            // The list entry is removed by reference, the StackPanel entry by position.
            this.children.Remove(w);

            return w;
        }

        public void Remove(Widget widget) {
            if (widget == null)
                return;
            this.GetImpl().Children.Remove(widget.GetNativeImpl());
            this.children.Remove(widget);
            // The widget is disposed after it leaves both collections.
            widget.Dispose();
        }

        public int FindIndex(View view) {
            if (view == null)
                return -1;
            Widgets.Widget w = null;
            // The loop is bounded by the StackPanel's count but reads the children list, which
            // depends on both having the same length.
            for (int i = 0; i < this.GetImpl().Children.Count; i++) {
                w = this.children[i];
                if (w == view)
                    return i;
            }
            return -1;
        }

        public void Clear() {
            if (this.children != null) {
                // Each widget is disposed before both collections are emptied. Unlike Dispose, the
                // list itself is kept.
                foreach (Widget child in this.children) {
                    child.Dispose();
                }

                this.children.Clear();
                this.GetImpl().Children.Clear();
            }
        }

        #endregion


        #region private method

        private void SetOrientation(bool vert) {
            this.Vert = vert;
        }

        private StackPanel GetImpl() {
            if (this.stackPanel == null) {
                this.stackPanel = new StackPanel();
            }
            return this.stackPanel;
        }

        #endregion
    }
}

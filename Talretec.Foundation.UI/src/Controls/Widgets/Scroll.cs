/*
 * Hosts one child view in a ScrollViewer, scrolling it across by default or down when Vert is set.
 * The Child setter owns the child: it disposes a replaced child, makes this panel the new child's
 * parent and puts its native element in the viewer. Add, Find, Update and Children all work
 * through that single child. Dispose clears Child, which also disposes the child. GetImpl builds
 * the viewer on first use, with the horizontal bar set to Auto and the vertical one disabled.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Scrolls one child view, across (default) or down (Vert).
    /// </summary>
    public class Scroll : Panels.Panel
    {
        private Talretec.Controls.Native.ScrollImpl impl;
        private View child;
        private bool vert;
        private bool disposed;

        public Scroll(Engine engine)
            : base(engine)
        {
        }

        public View Child
        {
            get { return this.child; }
            set
            {
                // Setting the same child again keeps it; any other value, null included, disposes
                // the old child before replacing it.
                if (this.child != null && this.child != value) this.child.Dispose();
                this.child = value;
                if (value != null) value.Parent = this;
                GetImpl().Content = value != null ? value.GetNativeImpl() : null;
            }
        }

        /// <summary>
        /// The child, when it is a widget.
        /// </summary>
        public override List<Widget> Children
        {
            get
            {
                // A new list on every read; it is empty when there is no child or the child is not
                // a Widget.
                List<Widget> children = new List<Widget>();
                Widget widget = this.child as Widget;
                if (widget != null) children.Add(widget);
                return children;
            }
        }

        /// <summary>
        /// Makes the widget the scrolled child.
        /// </summary>
        public override void Add(ITalretecWidget widget)
        {
            // A widget that is not a View becomes null here, which disposes and removes the
            // current child.
            this.Child = widget as View;
        }

        public bool Vert
        {
            get { return this.vert; }
            set
            {
                this.vert = value;
                // Only one bar can show: Vert enables the vertical bar as needed and disables the
                // horizontal one, and false does the reverse.
                GetImpl().VerticalScrollBarVisibility = value ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled;
                GetImpl().HorizontalScrollBarVisibility = value ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto;
            }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return GetImpl().VerticalScrollBarVisibility; }
            set { GetImpl().VerticalScrollBarVisibility = value; }
        }

        public double? DefaultWidth
        {
            get { return double.IsNaN(GetImpl().Width) ? (double?)null : GetImpl().Width; }
            set { if (value.HasValue) GetImpl().Width = value.Value; }
        }

        public double? DefaultHeight
        {
            get { return double.IsNaN(GetImpl().Height) ? (double?)null : GetImpl().Height; }
            set { if (value.HasValue) GetImpl().Height = value.Value; }
        }

        public bool BorderVisibility
        {
            get { return GetImpl().BorderThickness.Left > 0; }
            set { GetImpl().BorderThickness = new Thickness(value ? 1 : 0); GetImpl().BorderBrush = SystemColors.ActiveBorderBrush; }
        }

        /// <summary>
        /// Keeps room for the scroll bar even when it is hidden, so the content does not shift.
        /// </summary>
        public bool HasScrollSpace
        {
            get { return GetImpl().Padding.Right > 0 || GetImpl().Padding.Bottom > 0; }
            set
            {
                double bar = value ? SystemParameters.VerticalScrollBarWidth : 0;
                // Reads vert, so set it after Vert. When vertical, the right padding equals the
                // vertical bar's width; otherwise the bottom padding equals the horizontal bar's
                // height, and false sets it to zero.
                GetImpl().Padding = this.vert ? new Thickness(0, 0, bar, 0) : new Thickness(0, 0, 0, value ? SystemParameters.HorizontalScrollBarHeight : 0);
            }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.child == null) return null;
            // Checks the child's own id before asking the child to search below it.
            if (this.child.Id == id) return this.child;
            return this.child.Find(id, descendant);
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            if (this.child != null) this.child.Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            // Setting Child to null disposes the current child along with this panel.
            if (disposing) this.Child = null;
            base.Dispose(disposing);
            this.disposed = true;
        }

        private ScrollViewer GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new Talretec.Controls.Native.ScrollImpl() { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Disabled };
            }
            return this.impl;
        }
    }
}

/*
 * Hosts at most one child View inside a WPF Border that is created on first use, with its frame in
 * the system active-border brush. SetContent owns the child: it sets the view's Parent, places the
 * view's native element as the Border's Child, and disposes the view it replaces. Dispose calls
 * SetContent(null), so the last child is disposed as well. Find and Update pass on to that child.
 */
using System.Windows;
using System.Windows.Media;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Draws a frame and a background around one child view.
    /// </summary>
    public class Border : Widget
    {
        private System.Windows.Controls.Border impl;
        private View content;
        private bool disposed;

        public Border(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Creates a border with its native element ready.
        /// </summary>
        public static Border Create(Engine engine)
        {
            // Create returns a border that has been through Init; the plain constructor does not
            // call it.
            Border border = new Border(engine);
            border.Init();
            return border;
        }

        public View Content
        {
            get { return this.content; }
        }

        public bool BorderVisibility
        {
            // The thickness is uniform, so the left side stands for all four: 1 when visible, 0
            // when hidden.
            get { return GetImpl().BorderThickness.Left > 0; }
            set { GetImpl().BorderThickness = new Thickness(value ? 1 : 0); }
        }

        /// <summary>
        /// A space border keeps a padding of 4 around its content.
        /// </summary>
        public bool Space
        {
            // The padding is uniform, so a left padding above zero means Space is set.
            get { return GetImpl().Padding.Left > 0; }
            set { GetImpl().Padding = new Thickness(value ? 4 : 0); }
        }

        public Color Background
        {
            // Only a solid brush has a single colour; an image or gradient set through
            // BackgroundBrush reads as Transparent.
            get { SolidColorBrush brush = GetImpl().Background as SolidColorBrush; return brush != null ? brush.Color : Colors.Transparent; }
            set { GetImpl().Background = new SolidColorBrush(value); }
        }

        /// <summary>
        /// The brush the background is painted with (an image brush for a preview).
        /// </summary>
        public Brush BackgroundBrush
        {
            get { return GetImpl().Background; }
            set { GetImpl().Background = value; }
        }

        /// <summary>
        /// Replaces the child view; the previous one is disposed.
        /// </summary>
        public void SetContent(View view)
        {
            // Setting the view that is already the content skips the dispose; a replaced view is
            // detached from the native Border before it is disposed.
            if (this.content != null && this.content != view)
            {
                GetImpl().Child = null;
                this.content.Dispose();
            }
            this.content = view;
            if (view != null)
            {
                // Parent is set before the view's native element is taken and placed in the
                // Border.
                view.Parent = this;
                GetImpl().Child = view.GetNativeImpl();
            }
            else
            {
                GetImpl().Child = null;
            }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.content == null) return null;
            // Only the child's Id is compared, never the border's own; with descendant true the
            // search goes on inside the child.
            if (this.content.Id == id) return this.content;
            return descendant ? this.content.Find(id, true) : null;
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            if (this.content != null)
            {
                this.content.Update(flag);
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
                // SetContent(null) disposes the current child and clears the native Child.
                SetContent(null);
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private System.Windows.Controls.Border GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new System.Windows.Controls.Border() { BorderBrush = SystemColors.ActiveBorderBrush };
            }
            return this.impl;
        }
    }
}

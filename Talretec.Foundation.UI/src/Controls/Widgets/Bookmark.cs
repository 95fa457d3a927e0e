/*
 * Wraps a ListBox that is created on first use; selecting an item runs the widget's command and
 * then raises Commanding. The SelectionChanged handler is attached when GetImpl builds the ListBox
 * and is detached in Dispose, which also drops all Commanding subscribers.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The list of bookmarks of the document; picking one runs the command and raises Commanding.
    /// </summary>
    public class Bookmark : Widget
    {
        /// <summary>
        /// Built by GetImpl; Dispose detaches only when it exists, so a bookmark that was never
        /// shown is disposed without creating it.
        /// </summary>
        private ListBox impl;
        private EventHandler commanding;
        private bool disposed;

        public Bookmark(Engine engine)
            : base(engine)
        {
        }

        public double? DefaultWidth
        {
            // An unset Width is NaN and reads as null; assigning null leaves the size unchanged,
            // as for DefaultHeight.
            get { return double.IsNaN(GetImpl().Width) ? (double?)null : GetImpl().Width; }
            set { if (value.HasValue) GetImpl().Width = value.Value; }
        }

        public double? DefaultHeight
        {
            get { return double.IsNaN(GetImpl().Height) ? (double?)null : GetImpl().Height; }
            set { if (value.HasValue) GetImpl().Height = value.Value; }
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
            // The flag makes a second call return at once; with disposing false only the base is
            // disposed.
            if (this.disposed) return;
            if (disposing && this.impl != null)
            {
                this.impl.SelectionChanged -= impl_SelectionChanged;
                this.commanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void impl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing runs while IsEventLock is set or when the selection becomes empty;
            // Commanding is raised only after RunCommand returns.
            if (this.IsEventLock || this.impl.SelectedItem == null) return;
            RunCommand();
            if (this.commanding != null) this.commanding(this, EventArgs.Empty);
        }

        private ListBox GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ListBox();
                this.impl.SelectionChanged += impl_SelectionChanged;
            }
            return this.impl;
        }
    }
}

/*
 * Wraps a WPF scroll bar, horizontal by default, as a widget. When the user scrolls, the native
 * Scroll event runs the widget's command unless IsEventLock is set. Handlers added to this
 * widget's Scroll event are attached directly to the native bar. GetImpl builds the bar on first
 * use and is public, so callers can also set its range and value directly.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A stand-alone scroll bar; moving it runs the command.
    /// </summary>
    public class ScrollBar : Widget
    {
        private Talretec.Controls.Native.ScrollBarImpl impl;
        private bool disposed;

        public ScrollBar(Engine engine)
            : base(engine)
        {
        }

        public bool Vert
        {
            get { return GetImpl().Orientation == Orientation.Vertical; }
            // False switches back to the horizontal default.
            set { GetImpl().Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        /// <summary>
        /// The bar was moved by the user.
        /// </summary>
        public event System.Windows.Controls.Primitives.ScrollEventHandler Scroll
        {
            add { GetImpl().Scroll += value; }
            remove { GetImpl().Scroll -= value; }
        }

        public System.Windows.Controls.Primitives.ScrollBar GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new Talretec.Controls.Native.ScrollBarImpl() { Orientation = Orientation.Horizontal };
                this.impl.Scroll += impl_Scroll;
            }
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.impl != null) this.impl.Scroll -= impl_Scroll;
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void impl_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // The lock lets code move or reset the bar without running the command.
            if (this.IsEventLock) return;
            RunCommand();
        }
    }
}

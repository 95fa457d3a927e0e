using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A stand-alone scroll bar; moving it runs the command.
    /// </summary>
    public class ScrollBar : Widget
    {
        private System.Windows.Controls.Primitives.ScrollBar impl;
        private bool disposed;

        public ScrollBar(Engine engine)
            : base(engine)
        {
        }

        public bool Vert
        {
            get { return GetImpl().Orientation == Orientation.Vertical; }
            set { GetImpl().Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        public System.Windows.Controls.Primitives.ScrollBar GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new System.Windows.Controls.Primitives.ScrollBar() { Orientation = Orientation.Horizontal };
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
            if (this.IsEventLock || this.CommandRef == null) return;
            this.Engine.ActorManager.SetRunningSourceType(this.ContainerType);
            this.Engine.ActorManager.Run(this);
        }
    }
}

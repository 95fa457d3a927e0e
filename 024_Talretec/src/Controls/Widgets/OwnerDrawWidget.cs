using System.Windows;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Base of widgets that draw themselves (previews): the subclass paints in OnRender, within
    /// Bounds. After each update the widget is painted again.
    /// </summary>
    public abstract class OwnerDrawWidget : Widget
    {
        private DrawingSurface impl;

        public OwnerDrawWidget(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The area to paint, from 0,0 to the widget's size.
        /// </summary>
        protected Rect Bounds
        {
            get { return new Rect(GetNativeImpl().RenderSize); }
        }

        /// <summary>
        /// Paints the widget; the base paints nothing.
        /// </summary>
        protected virtual void OnRender(DrawingContext dc)
        {
            dc.DrawRectangle(Brushes.Transparent, null, this.Bounds);
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            GetNativeImpl().InvalidateVisual();
        }

        public override FrameworkElement GetNativeImpl()
        {
            if (this.impl == null)
            {
                this.impl = new DrawingSurface(this);
            }
            return this.impl;
        }

        private sealed class DrawingSurface : FrameworkElement
        {
            private readonly OwnerDrawWidget owner;

            public DrawingSurface(OwnerDrawWidget owner)
            {
                this.owner = owner;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                this.owner.OnRender(drawingContext);
            }
        }
    }
}

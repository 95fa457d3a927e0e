using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Base of widgets that draw themselves (previews): the subclass paints in OnRender, within
    /// Bounds; the base paints Source. After each update the widget is painted again.
    /// </summary>
    public abstract class OwnerDrawWidget : Widget
    {
        private Talretec.Controls.Native.OwnerDrawWidgetImpl impl;
        private BitmapSource source;
        private bool isStretch;
        private bool borderVisibility;
        private bool isChecked;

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
        /// The picture the base paints: stretched over Bounds with IsStretch, else centred at its
        /// own size.
        /// </summary>
        public BitmapSource Source
        {
            get { return this.source; }
            set { this.source = value; InvalidateVisual(); }
        }

        public bool IsStretch
        {
            get { return this.isStretch; }
            set { this.isStretch = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Draws a frame around the widget.
        /// </summary>
        public bool BorderVisibility
        {
            get { return this.borderVisibility; }
            set { this.borderVisibility = value; InvalidateVisual(); }
        }

        /// <summary>
        /// A checked widget is drawn with a highlighted frame.
        /// </summary>
        public bool IsChecked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; InvalidateVisual(); }
        }

        public double? DefaultWidth
        {
            get { return double.IsNaN(GetNativeImpl().Width) ? (double?)null : GetNativeImpl().Width; }
            set { if (value.HasValue) GetNativeImpl().Width = value.Value; }
        }

        public double? DefaultHeight
        {
            get { return double.IsNaN(GetNativeImpl().Height) ? (double?)null : GetNativeImpl().Height; }
            set { if (value.HasValue) GetNativeImpl().Height = value.Value; }
        }

        public string ToolTip
        {
            get { return GetNativeImpl().ToolTip as string; }
            set { GetNativeImpl().ToolTip = value; }
        }

        /// <summary>
        /// The widget was laid out and shown.
        /// </summary>
        public event RoutedEventHandler Loaded
        {
            add { GetNativeImpl().AddHandler(FrameworkElement.LoadedEvent, value); }
            remove { GetNativeImpl().RemoveHandler(FrameworkElement.LoadedEvent, value); }
        }

        /// <summary>
        /// The left mouse button was released on the widget.
        /// </summary>
        public event RoutedEventHandler Clicked
        {
            add { GetNativeImpl().AddHandler(UIElement.MouseLeftButtonUpEvent, value); }
            remove { GetNativeImpl().RemoveHandler(UIElement.MouseLeftButtonUpEvent, value); }
        }

        /// <summary>
        /// Paints the widget again.
        /// </summary>
        public void InvalidateVisual()
        {
            GetNativeImpl().InvalidateVisual();
        }

        /// <summary>
        /// Paints the widget; the base paints Source.
        /// </summary>
        protected virtual void OnRender(DrawingContext dc)
        {
            Rect bounds = this.Bounds;
            dc.DrawRectangle(Brushes.Transparent, null, bounds);
            if (this.source == null)
            {
                return;
            }

            if (this.isStretch)
            {
                dc.DrawImage(this.source, bounds);
                return;
            }
            Rect picture = new Rect((bounds.Width - this.source.Width) / 2, (bounds.Height - this.source.Height) / 2, this.source.Width, this.source.Height);
            dc.PushClip(new RectangleGeometry(bounds));
            dc.DrawImage(this.source, picture);
            dc.Pop();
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
                this.impl = new Talretec.Controls.Native.OwnerDrawWidgetImpl(this);
            }
            return this.impl;
        }

        /// <summary>
        /// The subclass painting, then the frame of a bordered or checked widget over it.
        /// </summary>
        internal void Paint(DrawingContext dc)
        {
            OnRender(dc);
            if (this.borderVisibility || this.isChecked)
            {
                Rect bounds = this.Bounds;
                bounds.Inflate(-0.5, -0.5);
                Pen pen = new Pen(this.isChecked ? SystemColors.HighlightBrush : Brushes.Gray, 1);
                dc.DrawRectangle(null, pen, bounds);
            }
        }
    }
}

using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Talretec.Controls;

namespace Hcl.Layout
{
    /// <summary>
    /// While a sheet tab is dragged, draws the insertion mark over the tab panel: a vertical line
    /// at the left edge of the tab the drop would go before, or at the right edge of the last tab.
    /// </summary>
    internal sealed class TabDragFeedbackAdorner : Adorner, IDisposable
    {
        private const double MarkWidth = 2.0;

        private readonly Pen pen = new Pen(Brushes.Black, MarkWidth);
        private FrameworkElement targetTab;
        private bool isRightSide;
        private bool enable;

        public TabDragFeedbackAdorner(Engine engine, UIElement adornedElement)
            : base(adornedElement)
        {
            IsHitTestVisible = false;
        }

        /// <summary>
        /// The mark is drawn only while this is true.
        /// </summary>
        public bool Enable
        {
            get { return enable; }
            set
            {
                enable = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Moves the mark to the tab: before it, or after it when isRightSide.
        /// </summary>
        public void Update(FrameworkElement tab, bool isRightSide)
        {
            this.targetTab = tab;
            this.isRightSide = isRightSide;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!enable || targetTab == null || !targetTab.IsVisible)
            {
                return;
            }

            Point origin = targetTab.TranslatePoint(new Point(0, 0), AdornedElement);
            double x = isRightSide ? origin.X + targetTab.ActualWidth : origin.X;
            drawingContext.DrawLine(pen, new Point(x, origin.Y), new Point(x, origin.Y + targetTab.ActualHeight));
        }

        public void Dispose()
        {
            targetTab = null;
            enable = false;
        }
    }
}

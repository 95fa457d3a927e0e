/*
 * Draws a horizontal ruler and lets the user toggle break markers on it. Ticks are drawn every
 * fixedWidth pixels from startX, with a number every tenth tick. Datas holds the tick indices
 * where markers sit, and OnRender draws a filled triangle and a vertical line for each one. A left
 * click removes a marker under the pointer or inserts the nearest tick index into Datas, then
 * redraws. Dispose drops the pens and brush and empties the bound collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;
using Talretec.Controls;

namespace Hcl.Native
{
    public sealed class BreakLinesImpl : Control, IDisposable
    {
        /// <summary>
        /// Spacing in pixels between ticks, used when FixedWidth is given zero or a negative value.
        /// </summary>
        private static readonly int defultFixedWidth = 6;
        private bool disposed = false;
        /// <summary>
        /// Write-only; rejecting non-positive values keeps the tick loop's step positive.
        /// </summary>
        public int FixedWidth { set { fixedWidth = (0 < value ? value : defultFixedWidth); } }

        /// <summary>
        /// Marker tick indices; the click handler stops scanning at the first marker right of the
        /// pointer, so it relies on ascending order.
        /// </summary>
        public ObservableCollection<int> Datas
        {
            get { return (ObservableCollection<int>)GetValue(DatasProperty); }
            set { SetValue(DatasProperty, value); }
        }
        public static readonly DependencyProperty DatasProperty = DependencyProperty.Register("Datas", typeof(ObservableCollection<int>), typeof(BreakLinesImpl), new PropertyMetadata(null));

        static BreakLinesImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BreakLinesImpl), new FrameworkPropertyMetadata(typeof(BreakLinesImpl)));
        }

        public BreakLinesImpl()
        {
            // Leaves room for labels above the baseline at y 20 and for markers below it.
            MinHeight = 30;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // 清理托管资源
                backgroundBrush = null;
                thinPen = null;
                thickPen = null;
                // Clears the collection instance itself, so any other holder of it sees it empty,
                // and then detaches it.
                if (Datas != null)
                {
                    Datas.Clear();
                    Datas = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// An alpha of 1 is nearly invisible but still opaque to WPF hit testing, so clicks
        /// anywhere on the control reach OnMouseLeftButtonDown.
        /// </summary>
        Brush backgroundBrush = new SolidColorBrush(Color.FromArgb(0x01, 0x00, 0x00, 0x00));
        Pen thinPen = new Pen(Brushes.Black, 1);
        Pen thickPen = new Pen(Brushes.Black, 2);
        readonly int startX = 4;
        int fixedWidth = defultFixedWidth;

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            drawingContext.DrawRectangle(backgroundBrush, null, new Rect(0, 0, ActualWidth, ActualHeight));

            int size;
            int x;

            int lineY = 20;
            drawingContext.DrawLine(thinPen, new Point(startX, lineY), new Point(ActualWidth, lineY));

            int number = 0;
            // With a width of 6, ticks fall at x 4, 10, 16 and so on; number is the tick index.
            for (double i = startX; i < ActualWidth; i += fixedWidth)
            {
                // Every tenth tick is 6 px tall, thick and labelled, every fifth is 4 px, and the
                // rest are 2 px.
                if (number == 0 || number % 10 == 0)
                {
                    drawingContext.DrawLine(thickPen, new Point(i, lineY), new Point(i, lineY - 6));

                    FormattedText formattedText = new FormattedText(String.Format(number.ToString(), CultureInfo.CurrentCulture), 
                        CultureInfo.CurrentCulture, FlowDirection,
                        new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Foreground, CoordinateUtil.PixelsPerDip);

                    formattedText.TextAlignment = TextAlignment.Center;
                    // Puts the label's bottom edge on top of the tick.
                    drawingContext.DrawText(formattedText, new Point(i, lineY - 6 - formattedText.Height));
                }
                else if (number % 5 == 0)
                {
                    drawingContext.DrawLine(thinPen, new Point(i, lineY), new Point(i, lineY - 4));
                }
                else
                {
                    drawingContext.DrawLine(thinPen, new Point(i, lineY), new Point(i, lineY - 2));
                }
                ++number;
            }

            if (Datas == null || Datas.Count == 0)
            {
                return;
            }

            // Integer division, so a width of 6 gives 3.
            size = fixedWidth / 2;

            for (int i = 0; i < Datas.Count; ++i)
            {
                StreamGeometry geometry = new StreamGeometry();
                // Index 3 at width 6 gives x = 3 * 6 + 4 = 22.
                x = Datas[i] * fixedWidth + startX;
                using (StreamGeometryContext geometryContext = geometry.Open())
                {
                    // Closed, filled triangle with its apex on the baseline; for x 22 its base
                    // runs from 18 to 28 at y 24.
                    geometryContext.BeginFigure(new Point(x, lineY), true, true);
                    PointCollection points = new PointCollection
                    {
                        new Point(x - size - 1, lineY + 4),
                        new Point(x + fixedWidth, lineY + 4)
                    };

                    geometryContext.PolyLineTo(points, true, true);
                }
                geometry.Freeze();

                drawingContext.DrawGeometry(Brushes.Black, null, geometry);
                // Marker line runs from the triangle base to the bottom edge.
                drawingContext.DrawLine(thinPen, new Point(x, lineY + 4), new Point(x, ActualHeight));
            }
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Point point = e.GetPosition(this);
            int halfWidth = fixedWidth / 2;
            // Clicks are ignored while no break collection is bound.
            if (Datas == null)
            {
                return;
            }
            for (int i = 0; i < Datas.Count; ++i)
            {
                int pos = Datas[i] * fixedWidth + startX;
                // Open window of half a width each side; a marker at 22 with width 6 is hit by
                // clicks strictly between 19 and 25.
                if (pos - halfWidth < point.X && point.X < pos + halfWidth)
                {
                    Datas.RemoveAt(i);
                    InvalidateVisual();
                    return;
                }
                if (pos > point.X)
                {
                    break;
                }
            }

            // Adding half a width rounds to the nearest tick: X 30 gives (30 + 3 - 4) / 6 = 4.83,
            // truncated to 4.
            int y = (int)((point.X + halfWidth - startX) / fixedWidth);
            // Index 0 and clicks left of the first tick never add a marker.
            if (y > 0)
            {
                for (int i = 0; i < Datas.Count; ++i)
                {
                    if (y < Datas[i])
                    {
                        // Inserting before the first larger index keeps the list ascending.
                        Datas.Insert(i, y);
                        InvalidateVisual();
                        return;
                    }
                }
                Datas.Add(y);
                InvalidateVisual();
            }
        }
    }
}

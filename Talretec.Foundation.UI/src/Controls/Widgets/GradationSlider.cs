/*
 * Draws a gradient bar on a Canvas with one triangular marker per stop, and lets the mouse select
 * and drag stops. The stops list is the model. SetGradientStopsData, AddGradientStop,
 * RemoveGradientStop and dragging change it, and each change ends in Redraw, which rebuilds the
 * bar's brush and every marker from the list. Offsets run from 0 to 1 and become pixels by
 * multiplying with the canvas width. A mouse press picks a stop through HitStop and captures the
 * mouse; moves then drag that stop until the button is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Edits the stops of a gradient: a bar painted with the gradient and one marker per stop.
    /// Clicking a marker selects the stop (SelectionChanged); dragging it moves the stop and runs
    /// the command.
    /// </summary>
    public class GradationSlider : Widget
    {
        private Canvas impl;
        private Rectangle partBar;
        /// <summary>
        /// Kept in insertion order, not sorted by offset; these indexes are the ones
        /// SelectionChanged reports and the markers follow.
        /// </summary>
        private readonly List<GradientStopData> stops = new List<GradientStopData>();
        /// <summary>
        /// -1 means no stop is selected; draggingIndex is likewise -1 while no drag is under way.
        /// </summary>
        private int selectedIndex = -1;
        private int draggingIndex = -1;
        private bool disposed;

        public GradationSlider(Engine engine)
            : base(engine)
        {
            this.MinGradientStops = 2;
            this.MaxGradientStops = 10;
        }

        public int MinGradientStops { get; set; }

        public int MaxGradientStops { get; set; }

        public event SelectionChangedEventHandler SelectionChanged;

        public GradientStopData[] GetGradientStops()
        {
            return this.stops.ToArray();
        }

        public void SetGradientStopsData(IEnumerable<GradientStopData> gradientStops)
        {
            this.stops.Clear();
            if (gradientStops != null) this.stops.AddRange(gradientStops);
            // A selection past the new end moves to the last stop, or to -1 for an empty list,
            // without raising SelectionChanged.
            if (this.selectedIndex >= this.stops.Count) this.selectedIndex = this.stops.Count - 1;
            Redraw();
        }

        public int GetSelectedGradientStopIndex()
        {
            return this.selectedIndex;
        }

        public void SetSelectedGradientStopIndex(int index)
        {
            // -1 clears the selection; out-of-range and unchanged indexes are ignored, so no event
            // fires for them.
            if (index < -1 || index >= this.stops.Count || index == this.selectedIndex) return;
            int old = this.selectedIndex;
            this.selectedIndex = index;
            Redraw();
            if (this.SelectionChanged != null)
            {
                // The old and new indexes travel as boxed ints in the removed and added lists of
                // the event data.
                this.SelectionChanged(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, new object[] { old }, new object[] { index }));
            }
        }

        /// <summary>
        /// Adds a stop halfway between the selected stop and the next one (or the previous one
        /// at the end), with the selected stop's colour, and selects it.
        /// </summary>
        public void AddGradientStop()
        {
            if (this.stops.Count >= this.MaxGradientStops || this.stops.Count == 0) return;
            // With no selection, the first stop in the list is used.
            int index = Math.Max(0, this.selectedIndex);
            List<GradientStopData> ordered = this.stops.OrderBy(stop => stop.Offset).ToList();
            int at = ordered.IndexOf(this.stops[index]);
            // Example: stops at 0, 0.4 and 1 with 0.4 selected take 1 as the partner, so the new
            // offset is 0.7. With 1 selected, the partner is the previous stop 0.4, again giving
            // 0.7. A lone stop at 0.2 pairs with 1 and gives 0.6.
            double other = at + 1 < ordered.Count ? ordered[at + 1].Offset : (at > 0 ? ordered[at - 1].Offset : 1);
            // The alpha is copied separately because the constructor takes alpha from the colour,
            // which can differ from the stop's own Alpha. The new stop is appended, not placed in
            // offset order.
            this.stops.Add(new GradientStopData(this.stops[index].ColorInfo, (this.stops[index].Offset + other) / 2) { Alpha = this.stops[index].Alpha });
            SetSelectedGradientStopIndex(this.stops.Count - 1);
            RunCommand();
        }

        public void RemoveGradientStop()
        {
            if (this.stops.Count <= this.MinGradientStops || this.selectedIndex < 0) return;
            this.stops.RemoveAt(this.selectedIndex);
            // Clearing the selection first makes the next call see a change, so it redraws and
            // raises SelectionChanged; with stops left, the first stop in the list becomes
            // selected.
            this.selectedIndex = -1;
            SetSelectedGradientStopIndex(Math.Min(this.stops.Count - 1, 0));
            Redraw();
            RunCommand();
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.impl != null)
            {
                this.impl.MouseLeftButtonDown -= impl_MouseLeftButtonDown;
                this.impl.MouseMove -= impl_MouseMove;
                this.impl.MouseLeftButtonUp -= impl_MouseLeftButtonUp;
                this.SelectionChanged = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void RunCommand()
        {
            if (this.IsEventLock) return;
            RunCommand();
        }

        private int HitStop(Point point)
        {
            // Max(1, ...) keeps the width positive before layout has run.
            double width = Math.Max(1, this.impl.ActualWidth);
            for (int i = 0; i < this.stops.Count; i++)
            {
                // A stop is hit within 5 pixels of its marker: on a 200-pixel bar, a stop at 0.5
                // sits at x 100 and catches clicks from 95 to 105. Where markers overlap, the stop
                // earlier in the list wins.
                if (Math.Abs(this.stops[i].Offset * width - point.X) <= 5) return i;
            }
            return -1;
        }

        private void impl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int hit = HitStop(e.GetPosition(this.impl));
            if (hit < 0) return;
            SetSelectedGradientStopIndex(hit);
            this.draggingIndex = hit;
            // Capture keeps MouseMove and the release coming here even after the pointer leaves
            // the canvas.
            this.impl.CaptureMouse();
        }

        private void impl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.draggingIndex < 0) return;
            double width = Math.Max(1, this.impl.ActualWidth);
            // The offset follows the pointer and is clamped: x 250 on a 200-pixel bar gives 1.25,
            // stored as 1, and a negative x stores 0.
            this.stops[this.draggingIndex].Offset = Math.Max(0, Math.Min(1, e.GetPosition(this.impl).X / width));
            Redraw();
        }

        private void impl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.draggingIndex < 0) return;
            // Ending the drag first stops any later move from changing the stop.
            this.draggingIndex = -1;
            this.impl.ReleaseMouseCapture();
            RunCommand();
        }

        private void Redraw()
        {
            // Makes sure partBar and the canvas exist before they are drawn on.
            GetImpl();
            GradientStopCollection collection = new GradientStopCollection();
            foreach (GradientStopData stop in this.stops)
            {
                Color color = stop.ColorInfo != null ? stop.ColorInfo.ArgbValue : Colors.Black;
                // The stop's Alpha replaces the colour's own alpha.
                color.A = stop.Alpha;
                collection.Add(new GradientStop(color, stop.Offset));
            }
            // An angle of 0 runs the gradient from left to right, so offsets match x positions.
            this.partBar.Fill = new LinearGradientBrush(collection, 0);

            // Child 0 is the bar and every other child is a marker, so all markers are dropped and
            // rebuilt.
            this.impl.Children.RemoveRange(1, this.impl.Children.Count - 1);
            double width = Math.Max(1, this.impl.ActualWidth);
            for (int i = 0; i < this.stops.Count; i++)
            {
                // The triangle's tip is at x 0, so SetLeft puts the tip exactly on the stop's
                // pixel position. With Top 12, the tip lands at y 18, just under the 16-pixel bar.
                Polygon marker = new Polygon()
                {
                    Points = new PointCollection() { new Point(0, 6), new Point(-5, 14), new Point(5, 14) },
                    Fill = i == this.selectedIndex ? SystemColors.HighlightBrush : Brushes.White,
                    Stroke = Brushes.Black,
                };
                Canvas.SetLeft(marker, this.stops[i].Offset * width);
                Canvas.SetTop(marker, 12);
                this.impl.Children.Add(marker);
            }
        }

        private Canvas GetImpl()
        {
            if (this.impl == null)
            {
                this.partBar = new Rectangle() { Height = 16 };
                // A transparent background, unlike no background, lets the empty parts of the
                // canvas take mouse input.
                this.impl = new Canvas() { Height = 30, MinWidth = 100, Background = Brushes.Transparent };
                this.impl.Children.Add(this.partBar);
                // Marker positions depend on the width, so a resize stretches the bar and redraws.
                this.impl.SizeChanged += (s, e) => { this.partBar.Width = this.impl.ActualWidth; Redraw(); };
                this.impl.MouseLeftButtonDown += impl_MouseLeftButtonDown;
                this.impl.MouseMove += impl_MouseMove;
                this.impl.MouseLeftButtonUp += impl_MouseLeftButtonUp;
            }
            return this.impl;
        }
    }
}

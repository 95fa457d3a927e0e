using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Hsl.Controls.Util;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// The bars of one time line row, on a canvas inside the row's scroll viewer. Each item of
    /// Items gets one LanneliaTimeLineBarControl whose Content is that item; bar 0 is the effect
    /// itself, then its text-delay bar and its repeat bars. Dragging a bar moves the effect or
    /// stretches its start or end; on release the new times are written back to the items and the
    /// row tells its notifier.
    /// </summary>
    public class HslTimeLineControl : Canvas, IDisposable
    {
        #region fields

        /// <summary>
        /// The bars in Items order. Children holds the same bars.
        /// </summary>
        private readonly List<HslTimeLineBarControl> m_Bars = new List<HslTimeLineBarControl>();

        private ObservableCollection<ITimeLineDataItem> m_Items;

        private double m_UnitSize = 5.0;

        /// <summary>
        /// The horizontal offset all rows share. SetMyScrollPos puts the row back on it.
        /// </summary>
        private double m_ScrollPos;

        /// <summary>
        /// The width the list asked for in UpdateScrollPos, so the row scrolls as far as the ruler.
        /// </summary>
        private double m_MaxWidth;

        private bool m_IsGuideline;

        private HslTimeLineBarControl m_DragBar;
        private TimeLineAction m_DragAction;
        private Point m_DragPoint;
        private bool m_IsDragChanged;

        private bool disposed;

        #endregion

        public HslTimeLineControl()
        {
            this.StartDate = DateTime.MinValue;
            this.Background = Brushes.Transparent;
        }

        #region properties

        /// <summary>
        /// Time at the left edge of the canvas. Every bar is placed from it.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Pixels for 100 ms. A change places every bar again.
        /// </summary>
        public double UnitSize
        {
            get { return m_UnitSize; }
            set
            {
                m_UnitSize = value;
                foreach (HslTimeLineBarControl bar in m_Bars)
                {
                    bar.UnitSize = value;
                }
                UpdateWidth();
            }
        }

        /// <summary>
        /// The bar data of the row. Setting it builds the bars again.
        /// </summary>
        public ObservableCollection<ITimeLineDataItem> Items
        {
            get { return m_Items; }
            set
            {
                if (m_Items != null)
                {
                    m_Items.CollectionChanged -= Items_CollectionChanged;
                }
                m_Items = value;
                if (m_Items != null)
                {
                    m_Items.CollectionChanged += Items_CollectionChanged;
                }
                BuildBars();
            }
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (m_Items != null)
                {
                    m_Items.CollectionChanged -= Items_CollectionChanged;
                    m_Items = null;
                }
                ClearBars();
                m_DragBar = null;
            }

            disposed = true;
        }

        #endregion

        #region bars

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildBars();
        }

        private void ClearBars()
        {
            foreach (HslTimeLineBarControl bar in m_Bars)
            {
                bar.Dispose();
            }
            m_Bars.Clear();
            Children.Clear();
        }

        private void BuildBars()
        {
            ClearBars();
            if (m_Items == null)
            {
                return;
            }

            foreach (ITimeLineDataItem item in m_Items)
            {
                HslTimeLineBarControl bar = new HslTimeLineBarControl();
                bar.Content = item;

                TimeLineData data = item as TimeLineData;
                if (data != null)
                {
                    bar.IsTextDelayControl = data.IsTextDelayControl;
                    bar.TimelineBarNumber = data.TimelineBarNumber;
                    bar.TextDelayType = data.TextDelayType;
                    bar.TextDelayStartTime = data.TextDelayStartTime;
                    bar.TextDelayEndTime = data.TextDelayEndTime;
                    bar.RepeatCount = data.RepeatCount;
                    bar.BtnIconType = data.BtnIconType.HasValue ? data.BtnIconType.Value : ButtonIconType.none;
                    bar.IsIndefiniteTime = data.IsIndefiniteTime;
                    bar.IsIndefiniteRepeatCount = data.IsIndefiniteRepeatCount;
                    bar.IsNextClick = data.IsNextClick;
                    bar.IsNextSlide = data.IsNextSlide;
                    bar.TextDelay = bar.IsTextDelayControl ? data.TextDelay : 0;
                }

                bar.UnitSize = m_UnitSize;
                bar.TimeLineStartTime = StartDate;
                if (data != null && data.StartTime.HasValue && data.EndTime.HasValue)
                {
                    bar.StartTime = data.StartTime.Value;
                    bar.EndTime = data.EndTime.Value;
                }

                m_Bars.Add(bar);
                Children.Add(bar);
            }

            UpdateWidth();
        }

        /// <summary>
        /// The canvas is as wide as its last bar ends, or as the width the list asked for, so the
        /// row's scroll viewer can scroll that far.
        /// </summary>
        private void UpdateWidth()
        {
            double width = m_MaxWidth;
            foreach (HslTimeLineBarControl bar in m_Bars)
            {
                double left = 0, barWidth = 0, end = 0;
                bar.GetPlacementInfo(ref left, ref barWidth, ref end);
                if (!double.IsNaN(end) && end > width)
                {
                    width = end;
                }
            }
            if (width > 0)
            {
                this.Width = width;
            }
        }

        public HslTimeLineBarControl GetFirstTimeLineBar()
        {
            return GetTimeLineBarControlAt(0);
        }

        public int GetTimeLineBarControlCount()
        {
            return m_Bars.Count;
        }

        /// <summary>
        /// Returns null for an index out of range.
        /// </summary>
        public HslTimeLineBarControl GetTimeLineBarControlAt(int index)
        {
            if (index < 0 || index >= m_Bars.Count)
            {
                return null;
            }
            return m_Bars[index];
        }

        public void SetTimelineBarToolTipIsOpen(bool isOpen)
        {
            foreach (HslTimeLineBarControl bar in m_Bars)
            {
                bar.SetTooltipIsOpen(isOpen);
            }
        }

        public void ReDrawChildrensBackground(bool isRedraw, bool isPlaying)
        {
            foreach (HslTimeLineBarControl bar in m_Bars)
            {
                bar.DrawBackground(isRedraw, isPlaying);
            }
        }

        #endregion

        #region parents and scrolling

        /// <summary>
        /// The row's scroll viewer: the nearest ScrollViewer among the visual ancestors.
        /// </summary>
        public ScrollViewer GetParentScrollViewer()
        {
            return HslSearchControl.GetParent(this, typeof(ScrollViewer), false) as ScrollViewer;
        }

        public HslAnimationTimelineListItem GetParentTimelineListItem()
        {
            return HslSearchControl.GetParent(this, typeof(HslAnimationTimelineListItem), false) as HslAnimationTimelineListItem;
        }

        public double GetMyScrollOffset()
        {
            ScrollViewer sv = GetParentScrollViewer();
            return sv == null ? 0 : sv.HorizontalOffset;
        }

        public void SetMyScrollOffset(double offset)
        {
            m_ScrollPos = offset;
            ScrollViewer sv = GetParentScrollViewer();
            if (sv != null)
            {
                sv.ScrollToHorizontalOffset(offset);
            }
        }

        /// <summary>
        /// Puts the row back on the offset all rows share, after selecting it scrolled it.
        /// </summary>
        public void SetMyScrollPos()
        {
            SetMyScrollOffset(m_ScrollPos);
        }

        /// <summary>
        /// Makes the row at least maxWidth wide and scrolls it to pos.
        /// </summary>
        public void UpdateScrollPos(double maxWidth, double pos)
        {
            m_MaxWidth = maxWidth;
            UpdateWidth();
            SetMyScrollOffset(pos);
        }

        /// <summary>
        /// Scrolls the row by pos: forward (positive) or back, not past the left edge. Forward past
        /// the end widens the canvas.
        /// </summary>
        public void UpdateAbstractScrollPos(double pos, bool positive)
        {
            ScrollViewer sv = GetParentScrollViewer();
            double offset = (sv == null ? m_ScrollPos : sv.HorizontalOffset) + (positive ? pos : -pos);
            if (offset < 0)
            {
                offset = 0;
            }
            if (sv != null && offset + sv.ViewportWidth > this.ActualWidth)
            {
                m_MaxWidth = offset + sv.ViewportWidth;
                UpdateWidth();
                sv.UpdateLayout();
            }
            SetMyScrollOffset(offset);
        }

        #endregion

        #region background and guideline

        /// <summary>
        /// A light vertical line every second (10 units of 100 ms) behind the bars. isRedraw builds
        /// the grid again for the current UnitSize.
        /// </summary>
        public void DrawBackGround(bool isRedraw)
        {
            if (isRedraw || !(this.Background is DrawingBrush))
            {
                double second = m_UnitSize * 10;
                if (second <= 0)
                {
                    this.Background = Brushes.Transparent;
                    return;
                }

                GeometryDrawing line = new GeometryDrawing(null, new Pen(new SolidColorBrush(Color.FromRgb(230, 230, 230)), 1),
                    new LineGeometry(new Point(0, 0), new Point(0, 1)));
                GeometryDrawing tile = new GeometryDrawing(Brushes.Transparent, null, new RectangleGeometry(new Rect(0, 0, second, 1)));
                DrawingGroup group = new DrawingGroup();
                group.Children.Add(tile);
                group.Children.Add(line);

                DrawingBrush brush = new DrawingBrush(group);
                brush.TileMode = TileMode.Tile;
                brush.Stretch = Stretch.None;
                brush.AlignmentX = AlignmentX.Left;
                // One-pixel-high tiles stacked down the canvas make one line per second.
                brush.Viewport = new Rect(0, 0, second, 1);
                brush.ViewportUnits = BrushMappingMode.Absolute;
                this.Background = brush;
            }
            InvalidateVisual();
        }

        /// <summary>
        /// Shows or hides the guideline: a line at the start and at the end of the effect, drawn
        /// over the row while its effect is selected or playing.
        /// </summary>
        public void drawGuideline(bool isShow)
        {
            if (m_IsGuideline != isShow)
            {
                m_IsGuideline = isShow;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (!m_IsGuideline || m_Bars.Count == 0)
            {
                return;
            }

            double start = double.MaxValue;
            double end = 0;
            foreach (HslTimeLineBarControl bar in m_Bars)
            {
                double left = 0, width = 0, right = 0;
                bar.GetPlacementInfo(ref left, ref width, ref right);
                if (double.IsNaN(left) || double.IsNaN(right))
                {
                    continue;
                }
                start = Math.Min(start, left);
                end = Math.Max(end, right);
            }
            if (start == double.MaxValue)
            {
                return;
            }

            Pen pen = new Pen(Brushes.Gray, 1);
            pen.DashStyle = DashStyles.Dash;
            dc.DrawLine(pen, new Point(start + 0.5, 0), new Point(start + 0.5, this.ActualHeight));
            dc.DrawLine(pen, new Point(end + 0.5, 0), new Point(end + 0.5, this.ActualHeight));
        }

        #endregion

        #region dragging

        /// <summary>
        /// A press on one of the bars starts a drag; the bar tells from where it was pressed
        /// whether it moves or stretches. The bar (a button) handles the press itself, so the
        /// preview event is used.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            m_DragBar = null;
            m_IsDragChanged = false;
            if (e.ClickCount != 1)
            {
                return;
            }

            HslTimeLineBarControl bar = HslSearchControl.GetParent(e.OriginalSource as Visual, typeof(HslTimeLineBarControl), true) as HslTimeLineBarControl;
            if (bar == null || !m_Bars.Contains(bar))
            {
                return;
            }

            m_DragBar = bar;
            m_DragAction = bar.GetClickAction();
            m_DragPoint = e.GetPosition(this);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (m_DragBar == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Point pt = e.GetPosition(this);
            double deltaX = pt.X - m_DragPoint.X;
            if (deltaX == 0)
            {
                return;
            }

            TimeLineItemChangedEventArgs args = new TimeLineItemChangedEventArgs();
            args.Action = m_DragAction;
            args.DeltaX = deltaX;
            args.DeltaTime = m_DragBar.GetDeltaTime(deltaX);
            if (HandleItemManipulation(m_DragBar, args))
            {
                m_DragPoint = pt;
                m_IsDragChanged = true;
                UpdateWidth();
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);

            HslTimeLineBarControl bar = m_DragBar;
            m_DragBar = null;
            if (bar == null || !m_IsDragChanged)
            {
                return;
            }
            m_IsDragChanged = false;

            bool isTextDelayChanged = bar.IsTextDelayControl && m_DragAction == TimeLineAction.StretchEnd;
            WriteBackTimes();

            HslAnimationTimelineListItem item = GetParentTimelineListItem();
            if (item != null && item.Notifier != null)
            {
                item.Notify_OnMove(isTextDelayChanged);
            }
        }

        /// <summary>
        /// Moving takes every bar of the effect along, not past the canvas origin. Stretching the
        /// start works on the effect bar only; stretching the end changes the length of the bar
        /// pressed (for a text-delay bar, its delay) and moves the bars after it. Returns false
        /// when the change is refused.
        /// </summary>
        private bool HandleItemManipulation(HslTimeLineBarControl bar, TimeLineItemChangedEventArgs e)
        {
            int index = m_Bars.IndexOf(bar);
            double deltaX = e.DeltaX;

            switch (e.Action)
            {
                case TimeLineAction.Move:
                    {
                        double left = Canvas.GetLeft(m_Bars[0]);
                        if (double.IsNaN(left))
                        {
                            left = 0;
                        }
                        if (left + deltaX < 0)
                        {
                            deltaX = -left;
                        }
                        if (deltaX == 0)
                        {
                            return false;
                        }
                        foreach (HslTimeLineBarControl each in m_Bars)
                        {
                            each.MoveMe(deltaX);
                        }
                        break;
                    }
                case TimeLineAction.StretchStart:
                    {
                        if (index != 0 || !bar.CanDelta(true, deltaX))
                        {
                            return false;
                        }
                        bar.MoveStartTime(deltaX);
                        break;
                    }
                case TimeLineAction.StretchEnd:
                    {
                        if (!bar.CanDelta(false, deltaX))
                        {
                            return false;
                        }
                        DateTime oldEnd = bar.GetEndTime(true);
                        bar.MoveEndTime(deltaX);
                        TimeSpan shift = bar.GetEndTime(true) - oldEnd;
                        for (int i = index + 1; i < m_Bars.Count; i++)
                        {
                            HslTimeLineBarControl next = m_Bars[i];
                            DateTime start = next.GetStartTime();
                            TimeSpan length = next.GetEndTime(true) - start;
                            next.StartTime = start + shift;
                            next.EndTime = next.StartTime + length;
                        }
                        break;
                    }
            }

            ReDrawChildrensBackground(true, false);
            return true;
        }

        /// <summary>
        /// Writes each bar's times back to its item, so the row reports the dragged times.
        /// </summary>
        private void WriteBackTimes()
        {
            foreach (HslTimeLineBarControl bar in m_Bars)
            {
                TimeLineData data = bar.Content as TimeLineData;
                if (data == null)
                {
                    continue;
                }
                data.StartTime = bar.GetStartTime();
                data.EndTime = bar.GetEndTime(true);
                data.TextDelayStartTime = bar.TextDelayStartTime;
                if (bar.IsTextDelayControl)
                {
                    data.TextDelay = bar.TextDelay;
                }
            }
        }

        #endregion
    }
}

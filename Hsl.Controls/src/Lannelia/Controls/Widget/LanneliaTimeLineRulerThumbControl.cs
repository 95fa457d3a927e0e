/*
 * A button on the ruler canvas that marks one point in time. Its StartTime, measured from
 * TimeLineStartTime, sets its left edge, and its width is kept at about ThumbFixedWidth pixels by
 * converting that width to a time and back. Changing UnitSize, ViewLevel or any of the times
 * places it again through PlaceOnCanvas. MoveMe and MoveThumb work the other way: they turn pixels
 * into a new StartTime and EndTime, and those changes then place the thumb. While a mouse button
 * is held on it, a 50 ms timer checks whether it has reached the edges of the ruler's scroll
 * viewer and, if so, asks the notifier of an ancestor LanneliaAnimationTimelineRulerImpl to scroll
 * that way.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Lannelia.Controls.Widget
{
    public class LanneliaTimeLineRulerThumbControl : Button, IDisposable
    {
        private ITimeLineNotify Notifier;
        private System.Timers.Timer timer;

        /// <summary>
        /// Width in pixels the thumb keeps; CalculateWidth, MoveMe and MoveThumb all turn it into a
        /// time span through ConvertDistanceToTime.
        /// </summary>
        public static readonly double ThumbFixedWidth = 20.0;

        static LanneliaTimeLineRulerThumbControl()
        {
            // The template is looked up in the theme resources under this type, not under Button.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaTimeLineRulerThumbControl), new FrameworkPropertyMetadata(typeof(LanneliaTimeLineRulerThumbControl)));
        }

        public LanneliaTimeLineRulerThumbControl()
            : base()
        {
            // Add a timer for auto-scrolling
            this.timer = new System.Timers.Timer();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why timer_Tick
            // hands the work to the Dispatcher.
            this.timer.Interval = 50.0;
            this.timer.Elapsed += timer_Tick;
        }

        #region IDISPOSABLE MEMBERS
        public void Dispose()
        {
            this.Dispose(true);
        }

        private bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed) return;

            if (disposing)
            {
                // Stops and releases the auto-scroll timer and forgets the notifier; the flag
                // below makes repeated calls do nothing.
                Notifier = null;
                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer.Dispose();
                    this.timer = null;
                }
            }

            this.disposed = true;
        }
        #endregion

        #region DEPENDENCY PROPERTIES

        #region UnitSize

        /// <summary>
        /// Pixels per unit of the current view level, 5 by default; a change places the thumb
        /// again.
        /// </summary>
        public static readonly DependencyProperty UnitSizeProperty
               = DependencyProperty.Register("UnitSize", typeof(double), typeof(LanneliaTimeLineRulerThumbControl),
                 new UIPropertyMetadata(5.0, OnUnitSizeChanged));

        public double UnitSize
        {
            get { return (double)GetValue(UnitSizeProperty); }
            set { SetValue(UnitSizeProperty, value); }
        }

        private static void OnUnitSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LanneliaTimeLineRulerThumbControl pCtrl = d as LanneliaTimeLineRulerThumbControl;
            if (pCtrl != null)
            {
                pCtrl.PlaceOnCanvas();
            }
        }

        #endregion

        #region ViewLevel

        /// <summary>
        /// Unit that UnitSize measures; the default, Milliseconds, counts one unit per 100 ms.
        /// </summary>
        public static readonly DependencyProperty ViewLevelProperty
               = DependencyProperty.Register("ViewLevel", typeof(TimeLineViewLevel), typeof(LanneliaTimeLineRulerThumbControl),
                          new UIPropertyMetadata(TimeLineViewLevel.Milliseconds, OnViewLevelChanged));

        public TimeLineViewLevel ViewLevel
        {
            get { return (TimeLineViewLevel)GetValue(ViewLevelProperty); }
            set { SetValue(ViewLevelProperty, value); }
        }

        private static void OnViewLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LanneliaTimeLineRulerThumbControl pCtrl = d as LanneliaTimeLineRulerThumbControl;
            if (pCtrl != null)
            {
                pCtrl.PlaceOnCanvas();
            }
        }

        #endregion

        #region TimeLineStartTime

        /// <summary>
        /// Time at pixel 0 of the canvas; GetPlacementInfo treats the default DateTime.MinValue as
        /// having no chart.
        /// </summary>
        public static readonly DependencyProperty TimeLineStartTimeProperty
               = DependencyProperty.Register("TimeLineStartTime", typeof(DateTime), typeof(LanneliaTimeLineRulerThumbControl),
                          new UIPropertyMetadata(DateTime.MinValue, OnTimeValueChanged));

        public DateTime TimeLineStartTime
        {
            get { return (DateTime)GetValue(TimeLineStartTimeProperty); }
            set { SetValue(TimeLineStartTimeProperty, value); }
        }

        private static void OnTimeValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LanneliaTimeLineRulerThumbControl pCtrl = d as LanneliaTimeLineRulerThumbControl;
            if (pCtrl != null)
            {
                pCtrl.PlaceOnCanvas();
            }
        }

        #endregion

        #region StartTime

        public static readonly DependencyProperty StartTimeProperty
               = DependencyProperty.Register("StartTime", typeof(DateTime), typeof(LanneliaTimeLineRulerThumbControl),
                          new UIPropertyMetadata(DateTime.MinValue, OnTimeValueChanged));

        public DateTime StartTime
        {
            get { return (DateTime)GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }

        #endregion

        #region EndTime

        /// <summary>
        /// Defaults to five minutes after DateTime.MinValue; a change calls PlaceOnCanvas, although
        /// position and width depend only on StartTime, UnitSize and ViewLevel.
        /// </summary>
        public static readonly DependencyProperty EndTimeProperty
               = DependencyProperty.Register("EndTime", typeof(DateTime), typeof(LanneliaTimeLineRulerThumbControl),
                          new UIPropertyMetadata(DateTime.MinValue.AddMinutes(5), OnTimeValueChanged));

        public DateTime EndTime
        {
            get { return (DateTime)GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }

        #endregion

        #region EditBorderThreshold

        /// <summary>
        /// Pixel margin used twice: for the edge zones in GetClickAction and for the distance from
        /// the viewport edges that starts auto-scrolling in DoAutoScroll; 4 by default.
        /// </summary>
        public static readonly DependencyProperty EditBorderThresholdProperty
               = DependencyProperty.Register("EditBorderThreshold", typeof(double), typeof(LanneliaTimeLineRulerThumbControl),
                          new UIPropertyMetadata(4.0, OnEditThresholdChanged));

        public double EditBorderThreshold
        {
            get { return (double)GetValue(EditBorderThresholdProperty); }
            set { SetValue(EditBorderThresholdProperty, value); }
        }

        /// <summary>
        /// The body is empty, so a new threshold has no immediate effect and only changes later
        /// reads.
        /// </summary>
        private static void OnEditThresholdChanged(DependencyObject d,
                                                   DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #endregion

        #region POSITIONING & SIZING METHODS

        internal void PlaceOnCanvas()
        {
            // Adjust the width
            double fWidth = CalculateWidth();
            // A width of 0 from a failed calculation leaves the current Width unchanged.
            if (fWidth > 0)
            {
                this.Width = fWidth;
            }

            // Adjust the left position within a canvas
            double fPosLeft = CalculateLeftPosition();
            // A StartTime before TimeLineStartTime gives a negative left, which is ignored, so the
            // thumb stays where it was.
            if (fPosLeft >= 0)
            {
                Canvas.SetLeft(this, fPosLeft);
            }
        }

        internal double CalculateWidth()
        {
            try
            {
                DateTime startTime = this.StartTime;
                // Round trip through time: at UnitSize 3 and the Milliseconds level, 20 px is
                // 666.67 ms, truncated to 666 ms, which gives back 19.98 px.
                DateTime endTime = startTime.AddMilliseconds(this.ConvertDistanceToTime(LanneliaTimeLineRulerThumbControl.ThumbFixedWidth).TotalMilliseconds);
                System.TimeSpan timeValutDiff = endTime.Subtract(startTime);
                return this.ConvertTimeToDistance(timeValutDiff);
            }
            catch (Exception)
            {
                // Date arithmetic out of DateTime range ends here; PlaceOnCanvas ignores the 0.
                return 0;
            }
        }

        public double CalculateLeftPosition()
        {
            // Example: StartTime 2 s after TimeLineStartTime, at the Milliseconds level with
            // UnitSize 5, gives 2000 / 100 × 5 = 100 px.
            TimeSpan timeValutDiff = this.StartTime.Subtract(this.TimeLineStartTime);
            return this.ConvertTimeToDistance(timeValutDiff);
        }

        public double ConvertTimeToDistance(TimeSpan span)
        {
            TimeLineViewLevel viewLevel = this.ViewLevel;
            double fUnitSize = this.UnitSize;

            // A view level not listed below leaves fRes at one unit size.
            double fRes = fUnitSize;
            switch (viewLevel)
            {
                case TimeLineViewLevel.Milliseconds:
                    // 1500 ms at UnitSize 5 is 1500 / 100 × 5 = 75 px.
                    fRes = span.TotalMilliseconds / 100.0 * fUnitSize;
                    break;
                case TimeLineViewLevel.Seconds:
                    fRes = span.TotalSeconds * fUnitSize;
                    break;
                case TimeLineViewLevel.Minutes:
                    fRes = span.TotalMinutes * fUnitSize;
                    break;
                case TimeLineViewLevel.Hours:
                    fRes = span.TotalHours * fUnitSize;
                    break;
                case TimeLineViewLevel.Days:
                    fRes = span.TotalDays * fUnitSize;
                    break;
                case TimeLineViewLevel.Weeks:
                    // Weeks, months and years use fixed lengths of 7, 30 and 365 days, whatever
                    // the calendar.
                    fRes = span.TotalDays / 7 * fUnitSize;
                    break;
                case TimeLineViewLevel.Months:
                    fRes = span.TotalDays / 30 * fUnitSize;
                    break;
                case TimeLineViewLevel.Years:
                    fRes = span.TotalDays / 365 * fUnitSize;
                    break;
            }

            return fRes;
        }

        public TimeSpan ConvertDistanceToTime(double distance)
        {
            TimeLineViewLevel viewLevel = this.ViewLevel;
            double fUnitSize = this.UnitSize;

            // A view level not listed below gives a zero span.
            double fMillisecondDiff = 0;
            switch (viewLevel)
            {
                case TimeLineViewLevel.Milliseconds:
                    double fWidthMillisecondFactor = distance / fUnitSize;
                    fMillisecondDiff = fWidthMillisecondFactor * 100;
                    break;
                case TimeLineViewLevel.Seconds:
                    double fWidthSecondFactor = distance / fUnitSize;
                    fMillisecondDiff = fWidthSecondFactor * 1000;
                    break;
                case TimeLineViewLevel.Minutes:
                    double fWidthMinuteFactor = distance / fUnitSize;
                    fMillisecondDiff = fWidthMinuteFactor * 60000;
                    break;
                case TimeLineViewLevel.Hours:
                    double fWidthHourFactor = distance / fUnitSize;
                    fMillisecondDiff = fWidthHourFactor * 60 * 60000;
                    break;
                case TimeLineViewLevel.Days:
                    double fWidthDayFactor = distance / fUnitSize;
                    fMillisecondDiff = fWidthDayFactor * 24 * 60 * 60000;
                    break;
                case TimeLineViewLevel.Weeks:
                    double fWidthWeekFactor = distance / fUnitSize;
                    fMillisecondDiff = fWidthWeekFactor * 7 * 24 * 60 * 60000;
                    break;
                case TimeLineViewLevel.Months:
                    double fWidthMonthFactor = distance / fUnitSize;
                    fMillisecondDiff = fWidthMonthFactor * 30 * 24 * 60 * 60000;
                    break;
                case TimeLineViewLevel.Years:
                    double fWidthYearFactor = distance / fUnitSize;
                    fMillisecondDiff = fWidthYearFactor * 365 * 24 * 60 * 60000;
                    break;
            }

            // The cast applies to the milliseconds alone, so the fraction is dropped toward zero
            // before scaling to ticks: 666.67 ms becomes 666 ms.
            long ticksDiff = (long)fMillisecondDiff * TimeSpan.TicksPerMillisecond;

            return new TimeSpan(ticksDiff);
        }

        #endregion

        #region OVERRIDES
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // The base runs first so the Button handles the press; the timer then checks for
            // auto-scroll every 50 ms.
            this.timer.Start();
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            this.timer.Stop();
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Leaving the thumb also stops the checks, so auto-scrolling happens only while the
            // pointer is over the pressed thumb.
            this.timer.Stop();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// The base is not called, so ButtonBase's own move handling is skipped; dragging is done
        /// by the ruler canvas, which calls MoveMe.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
        }
        #endregion

        #region ACTIONS

        internal TimeLineAction GetClickAction()
        {
            // Example with Width 20 and threshold 4: X below 4 stretches the start, X above 16
            // stretches the end, anything else moves. While Width is still NaN the second test is
            // never true.
            Point q = Mouse.GetPosition(this);

            double fBorder = this.EditBorderThreshold;
            if (q.X < fBorder)
            {
                return TimeLineAction.StretchStart;
            }
            else if (q.X > (this.Width - fBorder))
            {
                return TimeLineAction.StretchEnd;
            }
            else
            {
                return TimeLineAction.Move;
            }
        }

        internal TimeSpan GetDeltaTime(double deltaX)
        {
            return this.ConvertDistanceToTime(deltaX);
        }

        internal void GetPlacementInfo(ref double left,
                                     ref double width,
                                     ref double end)
        {
            // Canvas.GetLeft returns NaN until a left has been set.
            left = Canvas.GetLeft(this);
            width = this.Width;
            end = left + this.Width;

            //
            // if there is no chart, reset [left] [width] [end]
            //
            if (this.TimeLineStartTime == DateTime.MinValue)
            {
                left = 0;
                width = 1;
                end = 1;
            }
        }

        internal void MoveMe(double deltaX)
        {
            double fLeft = Canvas.GetLeft(this);
            fLeft += deltaX;
            // The thumb is not allowed left of the canvas start.
            if (fLeft < 0) fLeft = 0;
            Canvas.SetLeft(this, fLeft);

            // The new left is turned into an offset from TimeLineStartTime, so the result is an
            // absolute position, not a shift in time.
            TimeSpan widthTimes = this.ConvertDistanceToTime(fLeft);

            DateTime timelineStart = this.TimeLineStartTime;
            DateTime startTimes = this.StartTime;
            DateTime endTime = this.StartTime.AddMilliseconds(this.ConvertDistanceToTime(LanneliaTimeLineRulerThumbControl.ThumbFixedWidth).TotalMilliseconds);
            // The span of ThumbFixedWidth; EndTime keeps it after the move.
            TimeSpan timeDiff = endTime.Subtract(startTimes);
            // Setting StartTime fires OnTimeValueChanged, which calls PlaceOnCanvas and recomputes
            // left from the whole-millisecond time, so left can shift slightly from the dragged
            // value.
            this.StartTime = timelineStart.Add(widthTimes);
            this.EndTime = this.StartTime.Add(timeDiff);
        }

        internal void MoveThumb(double position)
        {
            // The position is absolute, in pixels from TimeLineStartTime, and is not clamped. Only
            // the times are set here; the StartTime callback moves the thumb, and a negative
            // position leaves it in place.
            TimeSpan widthTimes = this.ConvertDistanceToTime(position);

            DateTime timelineStart = this.TimeLineStartTime;
            this.StartTime = timelineStart.AddMilliseconds(widthTimes.TotalMilliseconds);
            this.EndTime = timelineStart.AddMilliseconds(widthTimes.TotalMilliseconds + this.ConvertDistanceToTime(LanneliaTimeLineRulerThumbControl.ThumbFixedWidth).TotalMilliseconds);
        }

        private LanneliaAnimationTimelineRulerImpl GetTimelineRuler()
        {
            // The walk ends at the root or at the first ancestor that is not a FrameworkElement.
            FrameworkElement parent = System.Windows.Media.VisualTreeHelper.GetParent(this) as FrameworkElement;
            while (null != parent)
            {
                if (parent is LanneliaAnimationTimelineRulerImpl)
                {
                    return parent as LanneliaAnimationTimelineRulerImpl;
                }

                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent) as FrameworkElement;
            }
            return null;
        }

        private ITimeLineNotify GetNotifier()
        {
            LanneliaAnimationTimelineRulerImpl pParent = GetTimelineRuler();
            if (null != pParent)
            {
                return pParent.GetNotifier();
            }
            return null;
        }

        private void DoAutoScroll()
        {
            if (null == Notifier)
            {
                // While no ancestor ruler is found, every tick tries the lookup again and skips
                // the check.
                Notifier = GetNotifier();
                if (null == Notifier)
                {
                    return;
                }
            }

            double fPosLeft = CalculateLeftPosition();
            // At or before the canvas start, no scrolling is asked for in either direction.
            if (fPosLeft <= 0)
            {
                return;
            }

            double fPosRight = fPosLeft + CalculateWidth();
            // Direct cast, so a Parent that is not a LanneliaTimeLineRulerControl throws
            // InvalidCastException on the UI thread instead of returning.
            LanneliaTimeLineRulerControl pRuler = (LanneliaTimeLineRulerControl)this.Parent;
            if (null == pRuler)
            {
                return;
            }

            ScrollViewer viewer = pRuler.GetParentScrollViewer();
            if (null == viewer)
            {
                return;
            }

            double fScrollerOffset = viewer.HorizontalOffset;
            double fViewPortWidth = viewer.ViewportWidth;

            double fBorder = this.EditBorderThreshold;
            // Example with offset 100, viewport 300 and threshold 4: scrolling right is asked for
            // once the thumb's right edge reaches 396.
            if ((fScrollerOffset + fViewPortWidth - fBorder) <= fPosRight)
            {
                //
                // Scroll view area to right 
                //
                Notifier.Notify_SetAbstractScroll(true);
            }

            // With the same numbers, scrolling left is asked for when the left edge is at or below
            // 104; a thumb touching both margins asks for both in one tick.
            if ((fScrollerOffset + fBorder) >= fPosLeft)
            {
                //
                // Scroll view area to left 
                //
                Notifier.Notify_SetAbstractScroll(false);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // DoAutoScroll reads dependency properties and the visual tree, so it must run on the
            // UI thread; Invoke blocks the timer thread until it finishes.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                       new Action(
                           delegate()
                           {
                               DoAutoScroll();
                           }));
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media;
using Hsl.Controls.Util;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// The ruler over the animation time line, on a canvas inside the ruler row's scroll viewer:
    /// a mark every 100 ms (one unit), a longer one with the seconds every second, and one thumb
    /// per item of Items that marks the play position. Dragging the thumb moves it; the thumb
    /// itself asks for auto-scrolling near the view's edges.
    /// </summary>
    public class LanneliaTimeLineRulerControl : Canvas, IDisposable
    {
        #region fields

        private readonly List<LanneliaTimeLineRulerThumbControl> m_Thumbs = new List<LanneliaTimeLineRulerThumbControl>();

        private ObservableCollection<ITimeLineDataItem> m_Items;

        private double m_UnitSize = 5.0;

        private double m_MaxWidth;

        private LanneliaTimeLineRulerThumbControl m_DragThumb;
        private Point m_DragPoint;

        private bool disposed;

        #endregion

        public LanneliaTimeLineRulerControl()
        {
            this.StartDate = DateTime.MinValue;
            this.Background = Brushes.Transparent;
            this.ClipToBounds = true;
        }

        #region properties

        /// <summary>
        /// Time at the left edge of the ruler.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Pixels for 100 ms. A change places the thumbs again and redraws the marks.
        /// </summary>
        public double UnitSize
        {
            get { return m_UnitSize; }
            set
            {
                m_UnitSize = value;
                foreach (LanneliaTimeLineRulerThumbControl thumb in m_Thumbs)
                {
                    thumb.UnitSize = value;
                }
                InvalidateVisual();
            }
        }

        /// <summary>
        /// One thumb is made for each item, placed at the item's start time.
        /// </summary>
        public ObservableCollection<ITimeLineDataItem> Items
        {
            get { return m_Items; }
            set
            {
                m_Items = value;
                BuildThumbs();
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
                ClearThumbs();
                m_Items = null;
                m_DragThumb = null;
            }

            disposed = true;
        }

        #endregion

        #region thumbs

        private void ClearThumbs()
        {
            foreach (LanneliaTimeLineRulerThumbControl thumb in m_Thumbs)
            {
                thumb.Dispose();
            }
            m_Thumbs.Clear();
            Children.Clear();
        }

        private void BuildThumbs()
        {
            ClearThumbs();
            if (m_Items == null)
            {
                return;
            }

            foreach (ITimeLineDataItem item in m_Items)
            {
                LanneliaTimeLineRulerThumbControl thumb = new LanneliaTimeLineRulerThumbControl();
                thumb.Content = item;
                thumb.UnitSize = m_UnitSize;
                thumb.TimeLineStartTime = StartDate;

                TimeLineData data = item as TimeLineData;
                if (data != null && data.StartTime.HasValue && data.EndTime.HasValue)
                {
                    thumb.StartTime = data.StartTime.Value;
                    thumb.EndTime = data.EndTime.Value;
                }

                m_Thumbs.Add(thumb);
                Children.Add(thumb);
            }
        }

        private LanneliaTimeLineRulerThumbControl GetThumb()
        {
            return m_Thumbs.Count > 0 ? m_Thumbs[0] : null;
        }

        public double GetThumbControlWidth()
        {
            LanneliaTimeLineRulerThumbControl thumb = GetThumb();
            if (thumb == null)
            {
                return 0;
            }
            return double.IsNaN(thumb.Width) ? thumb.ActualWidth : thumb.Width;
        }

        /// <summary>
        /// Left edge of the thumb on the ruler, 0 before it is placed.
        /// </summary>
        public double GetMyLeft()
        {
            LanneliaTimeLineRulerThumbControl thumb = GetThumb();
            if (thumb == null)
            {
                return 0;
            }
            double left = Canvas.GetLeft(thumb);
            return double.IsNaN(left) ? 0 : left;
        }

        /// <summary>
        /// Puts the thumb at the played time of the preview.
        /// </summary>
        public void UpdateAnimScrollPos(int nPlayedMsec)
        {
            LanneliaTimeLineRulerThumbControl thumb = GetThumb();
            if (thumb == null)
            {
                return;
            }
            thumb.MoveThumb(thumb.ConvertTimeToDistance(TimeSpan.FromMilliseconds(nPlayedMsec)));
        }

        #endregion

        #region scrolling

        /// <summary>
        /// The ruler row's scroll viewer: the nearest ScrollViewer among the visual ancestors.
        /// </summary>
        public ScrollViewer GetParentScrollViewer()
        {
            return HslSearchControl.GetParent(this, typeof(ScrollViewer), false) as ScrollViewer;
        }

        private void SetWidth(double width)
        {
            if (width > m_MaxWidth)
            {
                m_MaxWidth = width;
                this.Width = width;
            }
        }

        /// <summary>
        /// Makes the ruler at least maxWidth wide and scrolls it to pos. Unless isAbs, the thumb
        /// moves by deltaX along with the view, so it keeps its place on screen.
        /// </summary>
        public void UpdateScrollPos(double maxWidth, double pos, double deltaX, bool isAbs)
        {
            SetWidth(maxWidth);
            ScrollViewer sv = GetParentScrollViewer();
            if (sv != null)
            {
                sv.ScrollToHorizontalOffset(pos);
            }

            LanneliaTimeLineRulerThumbControl thumb = GetThumb();
            if (!isAbs && thumb != null && deltaX != 0)
            {
                thumb.MoveMe(deltaX);
            }
        }

        /// <summary>
        /// Scrolls the ruler by pos, forward (positive) or back, not past the left edge, and takes
        /// the thumb along: this is the auto-scroll the thumb asks for while it is dragged at an
        /// edge.
        /// </summary>
        public void UpdateAbstractScrollPos(double pos, bool positive)
        {
            ScrollViewer sv = GetParentScrollViewer();
            double current = sv == null ? 0 : sv.HorizontalOffset;
            double offset = current + (positive ? pos : -pos);
            if (offset < 0)
            {
                offset = 0;
            }
            if (sv != null)
            {
                SetWidth(offset + sv.ViewportWidth);
                sv.UpdateLayout();
                sv.ScrollToHorizontalOffset(offset);
            }

            LanneliaTimeLineRulerThumbControl thumb = GetThumb();
            if (thumb != null && offset != current)
            {
                thumb.MoveMe(offset - current);
            }
        }

        #endregion

        #region dragging

        /// <summary>
        /// The thumb (a button) handles the press itself, so the preview event starts the drag.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            m_DragThumb = HslSearchControl.GetParent(e.OriginalSource as Visual, typeof(LanneliaTimeLineRulerThumbControl), true) as LanneliaTimeLineRulerThumbControl;
            if (m_DragThumb != null && !m_Thumbs.Contains(m_DragThumb))
            {
                m_DragThumb = null;
            }
            m_DragPoint = e.GetPosition(this);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (m_DragThumb == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Point pt = e.GetPosition(this);
            double deltaX = pt.X - m_DragPoint.X;
            if (deltaX != 0)
            {
                m_DragThumb.MoveMe(deltaX);
                m_DragPoint = pt;
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            m_DragThumb = null;
        }

        #endregion

        #region marks

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (m_UnitSize <= 0 || this.ActualWidth <= 0)
            {
                return;
            }

            Pen pen = new Pen(Brushes.Gray, 1);
            double height = this.ActualHeight;
            Typeface typeface = new Typeface(TextElement.GetFontFamily(this), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            double dpi = VisualTreeHelper.GetDpi(this).PixelsPerDip;

            int count = (int)(this.ActualWidth / m_UnitSize);
            for (int unit = 0; unit <= count; unit++)
            {
                double x = Math.Floor(unit * m_UnitSize) + 0.5;
                bool isSecond = unit % 10 == 0;
                double markHeight = isSecond ? height / 2 : height / 5;
                dc.DrawLine(pen, new Point(x, height - markHeight), new Point(x, height));

                if (isSecond)
                {
                    FormattedText text = new FormattedText((unit / 10).ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentUICulture,
                        FlowDirection.LeftToRight, typeface, 9, Brushes.Gray, dpi);
                    dc.DrawText(text, new Point(x + 2, 0));
                }
            }
        }

        #endregion
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 메뉴 탭을 가로로 스크롤하는 영역. 휠로 좌우 이동한다.
    /// </summary>
    public class PanelScroll : ScrollViewer, IDisposable
    {
        private Engine engine;
        private bool disposed = false;

        public PanelScroll()
        {
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
        }

        public void Init(Engine engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// 내용 전체의 너비
        /// </summary>
        public double GetExtentWidth()
        {
            return this.ExtentWidth;
        }

        /// <summary>
        /// 스킨 템플릿의 좌/우 스크롤 단추 너비. 단추가 없으면 0.
        /// </summary>
        public double GetButtonWidth(ScrollButtonType type)
        {
            // Part names must match the skin template. A missing button, or one that is not
            // Visible (Hidden or Collapsed), counts as width 0.
            FrameworkElement button = this.GetTemplateChild(type == ScrollButtonType.Left ? "PART_LeftButton" : "PART_RightButton") as FrameworkElement;
            return (button != null && button.Visibility == Visibility.Visible) ? button.ActualWidth : 0;
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // The wheel is consumed only when the content is wider than the viewport. Otherwise
            // the event stays unhandled so a parent can scroll.
            if (this.ExtentWidth > this.ViewportWidth)
            {
                // A positive Delta (wheel rolled up) scrolls left, and a zero or negative Delta
                // scrolls right.
                if (e.Delta > 0)
                    this.LineLeft();
                else
                    this.LineRight();
                e.Handled = true;
            }
            base.OnMouseWheel(e);
        }

        public void Dispose()
        {
            if (this.disposed)
                return;
            this.disposed = true;
            this.Content = null;
            this.engine = null;
        }
    }
}

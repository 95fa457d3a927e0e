/*
 * Extends ToolTip with caption, description and title-format properties and with Show and Hide
 * calls that open it programmatically over a given rectangle. Both Show overloads unbox the
 * rectangle and cursor position, optionally shift the tooltip to follow the mouse, fill in the
 * text properties and set IsOpen; the two-text overload also turns the title on.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// The tooltip  control.
    /// </summary>
    public class LanneliaToolTip : ToolTip, IDisposable
    {
        public static readonly DependencyProperty IsTitleProperty = DependencyProperty.Register("IsTitle", typeof(bool), typeof(LanneliaToolTip), new PropertyMetadata(false));
        /// <summary>
        /// 判断是否现实标题
        /// </summary>
        public bool IsTitle
        {
            get { return (bool)GetValue(IsTitleProperty); }
            set { SetValue(IsTitleProperty, value); }
        }

        public static readonly DependencyProperty IsBoldTitleProperty = DependencyProperty.Register("IsBoldTitle", typeof(bool), typeof(LanneliaToolTip), new PropertyMetadata(true));
        /// <summary>
        /// 判断是否现实是粗体
        /// </summary>
        public bool IsBoldTitle
        {
            get { return (bool)GetValue(IsBoldTitleProperty); }
            set { SetValue(IsBoldTitleProperty, value); }
        }

        public static readonly DependencyProperty IsTextTrimmingProperty = DependencyProperty.Register("IsTextTrimming", typeof(bool), typeof(LanneliaToolTip), new PropertyMetadata(false));
        /// <summary>
        /// 判断是否当文字太长时截断
        /// </summary>
        public bool IsTextTrimming
        {
            get { return (bool)GetValue(IsTextTrimmingProperty); }
            set { SetValue(IsTextTrimmingProperty, value); }
        }

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(LanneliaToolTip), new PropertyMetadata(null));
        /// <summary>
        /// 标题文字
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(LanneliaToolTip), new PropertyMetadata(null));
        /// <summary>
        /// 描述文字
        /// </summary>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// 初始化<see cref="LanneliaToolTip"/>类的静态成员。
        /// </summary>
        static LanneliaToolTip()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaToolTip), new FrameworkPropertyMetadata(typeof(LanneliaToolTip)));
        }

        /// <summary>
        /// 初始化<see cref="LanneliaToolTip"/>类的新实例。
        /// </summary>
        public LanneliaToolTip()
            : base()
        {
        }

        /// <summary>
        /// 以指定的目标初始化<see cref="LanneliaToolTip"/>类的新实例。
        /// </summary>
        /// <param name="target"></param>
        public LanneliaToolTip(UIElement target)
            : base()
        {
            // PlacementRectangle values set later by Show are interpreted relative to this target.
            PlacementTarget = target;
        }

        #region IDisposable 成员
        private bool disposed;
        /// <summary>
        /// 释放自定义ToolTip
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 释放指定的自定义ToolTip
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            // Only records disposal; nothing is released.
            disposed = true;
        }

        #endregion

        /// <summary>
        /// 显示指定位置指定大小的自定义ToolTip窗口
        /// </summary>
        /// <param name="caption">显示的标题</param>
        /// <param name="placementRect">要放置的矩阵</param>
        /// <param name="cursorPos">当前鼠标的位置</param>
        /// <param name="placement">相对位置</param>
        /// <param name="trackMouse">跟踪鼠标标识</param>
        public void Show(string caption, ValueType placementRect, ValueType cursorPos, int placement, bool trackMouse)
        {
            // placementRect must box a Rect and cursorPos a Point; any other boxed type throws
            // InvalidCastException on unboxing.
            PlacementRectangle = (Rect)placementRect;
            Point wMousePoint = (Point)cursorPos;
            if (trackMouse)
            {
                // The first call while closed records the start point, so the offsets start at 0;
                // later calls while open move the tooltip by how far the mouse travelled. Example:
                // opened at (100, 50) and called again at (110, 58), the offsets become (10, 8).
                if (!IsOpen)
                {
                    m_TooltipStartPoint = wMousePoint;
                }
                HorizontalOffset = wMousePoint.X - m_TooltipStartPoint.X;
                VerticalOffset = wMousePoint.Y - m_TooltipStartPoint.Y;
            }
            // Caption and IsBoldTitle keep whatever an earlier two-text Show set; only the title
            // flag and the description change.
            IsTitle = false;

            Description = caption;
            IsOpen = true;
        }

        /// <summary>
        /// Mouse position at the moment a tracking Show opened the tooltip; unchanged until the
        /// next tracking Show on a closed tooltip.
        /// </summary>
        private Point m_TooltipStartPoint;

        /// <summary>
        /// 显示指定位置指定大小的自定义ToolTip窗口
        /// </summary>
        /// <param name="title">显示主要的标题</param>
        /// <param name="caption">显示的标题</param>
        /// <param name="placementRect">要放置的矩阵</param>
        /// <param name="cursorPos">当前鼠标的位置</param>
        /// <param name="placement">相对位置</param>
        /// <param name="trackMouse">跟踪鼠标标识</param>
        /// <param name="isBoldTitle">显示主要标题是否为粗体</param>
        public void Show(string title, string caption, ValueType placementRect, ValueType cursorPos, int placement, bool trackMouse, bool isBoldTitle)
        {
            PlacementRectangle = (Rect)placementRect;
            Point wMousePoint = (Point)cursorPos;
            if (trackMouse)
            {
                // Same mouse tracking as the other overload, sharing the same start point.
                if (!IsOpen)
                {
                    m_TooltipStartPoint = wMousePoint;
                }
                HorizontalOffset = wMousePoint.X - m_TooltipStartPoint.X;
                VerticalOffset = wMousePoint.Y - m_TooltipStartPoint.Y;
            }
            // Turns the title on and sets its weight, its text and the description together.
            IsTitle = true;
            IsBoldTitle = isBoldTitle;
            Caption = title;
            Description = caption;
            IsOpen = true;
        }

        /// <summary>
        /// 隐藏ToolTip窗口
        /// </summary>
        public void Hide()
        {
            // Closing leaves the offsets in place: the next tracking Show resets the start point
            // because IsOpen is false then, while a non-tracking Show reuses the old offsets.
            IsOpen = false;
        }
    }
}

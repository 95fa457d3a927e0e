/*
 * Adorner that draws an insertion caret over a thumbnail element. The caret is a line with a short
 * perpendicular tick at each end, drawn either horizontally across the top or bottom, or
 * vertically along the left or right side. Both constructors end in Init. Init stores the
 * scroll-area element, sets the offset, selects the Horizontal type and subscribes to Loaded. The
 * Loaded handler fades opacity from 0 to 1 unless IsLoadAnimation was cleared first. Assigning
 * Type resets the end margin and may push the offset inward when the adorned element sits within
 * m_LineHeight of the root's edge. That edge check only works when both the root and the
 * scroll-area element are set.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using Hsl.Controls.Util;
using Talretec.Controls;
using System.Windows.Media.Animation;

namespace Hsl.Controls.Widget
{
    public class HslThumbnailCaretAdorner : Adorner
    {
        /// <summary>
        /// Vertical draws along the left or right side; Horizontal draws across the top or bottom.
        /// </summary>
        public enum CaretType
        {
            Vertical,
            Horizontal,            
        }

        #region 멤버변수 선언
        /// <summary>
        /// Used only as the ancestor for GetItemRect. The first constructor never sets it, so with
        /// that constructor GetItemRect returns an empty rect and the Type setter applies no edge
        /// correction.
        /// </summary>
        private FrameworkElement m_RootCtrl;	//화면 전체를 표시하는 요소(Scroll 영역은 포함하지 않음)
        /// <summary>
        /// In Horizontal mode, its ActualWidth sets the caret's length. When null, the adorner's
        /// own width is used.
        /// </summary>
        private FrameworkElement m_ParentCtrl;	//Scroll 영역을 표시하는 요소

        /// <summary>
        /// Inset of the caret ends from the element's edges. The Type setter overwrites it with 2
        /// for Vertical and 7 for Horizontal.
        /// </summary>
        private double m_Margin = 7;		//Item경계선에 삽입표시를 띄워주는 Margin.
        /// <summary>
        /// Length of each end tick. It is also the edge-distance threshold used by the Type setter.
        /// </summary>
        private readonly double m_LineHeight = 5;
        /// <summary>
        /// Shift applied to every drawn point. It starts as the constructor argument, and the Type
        /// setter adds to it.
        /// </summary>
        private Point m_MarginOffset;

        /// <summary>
        /// 표시기가 나타나는 방향
        /// </summary>
        private CaretType m_Type = CaretType.Horizontal;
        #endregion

        #region 속성 선언
        /// <summary>
        /// 표시기가 나타나는 방향(Vertical OR Horizontal)
        /// </summary>
        public CaretType Type
        {
            // Each assignment recomputes the margin and adds any edge correction to the current
            // offset. The correction is added again on every assignment that meets the condition.
            set
            {
                m_Type = value;

                //표시기를 월등쪽에 출력할때, 대상 위치에 따라 Margin보정을 다시 한다.
                Rect r = GetItemRect(AdornedElement);
                if (m_Type == CaretType.Vertical)
                {
                    m_Margin = 2;

                    // For example, an element at r.X = 2 in the root gives m_MarginOffset.X += 3.
                    // This moves the caret and its 2.5-wide ticks away from the root's left edge.
                    // A rect with X below zero or at least 5 gets no change.
                    if (r.X >= 0 && r.X < m_LineHeight)
                    {
                        m_MarginOffset.X += (m_LineHeight - r.X);
                    }
                }
                else if (m_Type == CaretType.Horizontal)
                {
                    m_Margin = 7;

                    // Same rule on the Y axis. For example, r.Y = 1 adds 4 to m_MarginOffset.Y.
                    if (r.Y >= 0 && r.Y < m_LineHeight)
                    {
                        m_MarginOffset.Y += (m_LineHeight - r.Y);
                    }
                }
            }
            get
            {
                return m_Type;
            }
        }

        /// <summary>
        /// Selects the bottom edge (Horizontal) or right edge (Vertical) instead of the top or left
        /// edge.
        /// </summary>
        public bool IsEnd
        {
            get;
            set;
        }

        /// <summary>
        /// Init sets this to true. It must be cleared before the adorner loads to skip the fade-in.
        /// </summary>
        public bool IsLoadAnimation
        {
            get;
            set;
        }


        #endregion

        #region 생성자 및 소멸자
        /// <summary>
        /// 이 Custom Adorner를 생성한다.
        /// </summary>
        /// <param name="uiElement">Adorner를 부착할 UIElement 객체를 설정한다.</param>
        /// <param name="marginOffset">보정값을 설정한다.</param>
        public HslThumbnailCaretAdorner(UIElement uiElement, Point marginOffset)
            : base(uiElement)
        {
            FrameworkElement parentCtrl = null;
            // The scroll area is taken as the nearest HslThumbnailViewCtrlPanel ancestor. If none
            // exists, the nearest Panel ancestor is used.
            parentCtrl = HslSearchControl.GetParent(uiElement, typeof(HslThumbnailViewCtrlPanel), true) as HslThumbnailViewCtrlPanel;

            if (null == parentCtrl)
            {
                parentCtrl = HslSearchControl.GetParent(uiElement, typeof(Panel), true) as Panel;

                if (null == parentCtrl)
                {
                    FrameworkElement fe = HslSearchControl.GetParent(uiElement, typeof(StackPanel), true) as StackPanel;

                    // Keeps walking upward through StackPanel ancestors, so parentCtrl ends at the
                    // last one found. If none is found it stays null, and OnRender then uses the
                    // adorner's own width.
                    while (null != fe)
                    {
                        parentCtrl = fe;

                        fe = HslSearchControl.GetParent(parentCtrl, typeof(StackPanel), false) as StackPanel;
                    }
                }
            }

            Init(parentCtrl, marginOffset);
        }

        /// <summary>
        /// 이 Custom Adorner를 생성한다.
        /// </summary>
        /// <param name="uiElement">Adorner를 부착할 UIElement 객체를 설정한다.</param>
        /// <param name="parentCtrl">스크롤 영역을 표시하는 요소</param>
        /// <param name="rootCtrl">화면 전체를 표시하는 요소(Scroll 영역은 포함하지 않음)</param>
        /// <param name="marginOffset">보정값을 설정한다.</param>
        public HslThumbnailCaretAdorner(UIElement uiElement, FrameworkElement parentCtrl, FrameworkElement rootCtrl, Point marginOffset)
            : base(uiElement)
        {
            m_RootCtrl = rootCtrl;
            // m_RootCtrl is set before Init, because Init assigns Type, and that assignment calls
            // GetItemRect, which needs the root.
            Init(parentCtrl, marginOffset);
        }

        /// <summary>
        /// 이 Custom Init 생성한다.
        /// </summary>
        /// <param name="parentCtrl">스크롤 영역을 표시하는 요소</param>
        /// <param name="marginOffset">보정값을 설정한다.</param>
        private void Init(FrameworkElement parentCtrl, Point marginOffset)
        {
            // Set before Type is assigned, because GetItemRect returns an empty rect while this is
            // null.
            m_ParentCtrl = parentCtrl;

            IsLoadAnimation = true;

            this.Loaded += HslThumbnailCaretAdorner_Loaded;
            // Hit testing is turned off so the caret does not take mouse input from the element
            // beneath it.
            this.IsHitTestVisible = false;
            // The offset is stored before Type is assigned. Otherwise the setter's edge correction
            // would be overwritten.
            m_MarginOffset = marginOffset;

            Type = CaretType.Horizontal;

            // Aliased edges and pixel snapping keep the one-unit caret lines crisp.
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
            this.SnapsToDevicePixels = true;
        }
        #endregion

        private DoubleAnimation doubleAnimation = null;
        private Storyboard storyboard = null;
        #region 사용자 정의 함수.
        void HslThumbnailCaretAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            if (!IsLoadAnimation)
            {
                return;
            }
            // Fade-in length in seconds.
            double totalPlayingTime = 0.3;

            doubleAnimation = new DoubleAnimation
            {
                From = 0.0,
                To = 1.0,
                Duration = new Duration(TimeSpan.FromSeconds(totalPlayingTime)),
            };

            storyboard = new Storyboard();
            storyboard.Children.Add(doubleAnimation);
            // The storyboard targets this adorner's Opacity, so the whole caret fades in from
            // transparent.
            Storyboard.SetTarget(storyboard, this);
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath(UIElement.OpacityProperty));
            storyboard.Begin(this);
            return;
        }
        #endregion

        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            // The pen comes from the skin dictionary. When it is null, nothing is drawn.
            Pen solidLine = (Pen)HslControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Caret"];

            if (null == solidLine)
                return;

            if (Type == CaretType.Horizontal)
            {
                double m_MinWidth = 0.0;

                // m_ParentCtrl가 널이면 본인의 실제 값을 넣어준다.
                if (null == m_ParentCtrl)
                {
                    m_MinWidth = this.ActualWidth;
                }
                else
                {
                    m_MinWidth = m_ParentCtrl.ActualWidth;
                }

                // The right end is the width minus m_Margin plus the X offset, so both ends shift
                // by the same offset. For example, a width of 200, a margin of 7 and an offset of
                // 0 give a line from 7 to 193.
                double m_RightEnd = m_MinWidth - (m_Margin - m_MarginOffset.X);

                if (IsEnd)
                {
                    // End caret at the bottom: the line sits 2.5 above the bottom, and the ticks
                    // rise 5 from the bottom, both lifted by the Y offset.
                    double m_MaxHeight = this.ActualHeight;
                    drawingContext.DrawLine(solidLine, new Point(m_Margin + m_MarginOffset.X, m_MaxHeight - m_LineHeight / 2 - m_MarginOffset.Y), new Point(m_RightEnd, m_MaxHeight - m_LineHeight / 2 - m_MarginOffset.Y));
                    drawingContext.DrawLine(solidLine, new Point(m_Margin + m_MarginOffset.X, m_MaxHeight - m_MarginOffset.Y), new Point(m_Margin + m_MarginOffset.X, m_MaxHeight - m_LineHeight - m_MarginOffset.Y));
                    drawingContext.DrawLine(solidLine, new Point(m_RightEnd, m_MaxHeight - m_MarginOffset.Y), new Point(m_RightEnd, m_MaxHeight - m_LineHeight - m_MarginOffset.Y));
                }
                else
                {
                    // Start caret at the top: the line sits at 2.5, and the ticks run from 0 to 5,
                    // both lowered by the Y offset.
                    drawingContext.DrawLine(solidLine, new Point(m_Margin + m_MarginOffset.X, m_LineHeight / 2 + m_MarginOffset.Y), new Point(m_RightEnd, m_LineHeight / 2 + m_MarginOffset.Y));
                    drawingContext.DrawLine(solidLine, new Point(m_Margin + m_MarginOffset.X, m_MarginOffset.Y), new Point(m_Margin + m_MarginOffset.X, m_LineHeight + m_MarginOffset.Y));
                    drawingContext.DrawLine(solidLine, new Point(m_RightEnd, m_MarginOffset.Y), new Point(m_RightEnd, m_LineHeight + m_MarginOffset.Y));
                }
            }
            else if (Type == CaretType.Vertical)
            {
                double m_MinWidth = this.ActualWidth;
                double m_MaxHeight = this.ActualHeight;

                // In Vertical mode the lower end is the height minus m_Margin plus
                // m_MarginOffset.X. For example, a height of 100, a margin of 2 and an offset of 0
                // give an end at 98.
                double m_RightEnd = m_MaxHeight - (m_Margin - m_MarginOffset.X);

                if (IsEnd)
                {
                    // End caret on the right edge: the line is at x equal to the width plus the X
                    // offset, with 5-wide ticks centred on it.
                    drawingContext.DrawLine(solidLine, new Point(m_MinWidth + m_MarginOffset.X, m_Margin + m_MarginOffset.Y), new Point(m_MinWidth + m_MarginOffset.X, m_RightEnd));
                    drawingContext.DrawLine(solidLine, new Point(m_MinWidth - m_LineHeight / 2 + m_MarginOffset.X, m_Margin + m_MarginOffset.Y), new Point(m_MinWidth + m_LineHeight / 2 + m_MarginOffset.X, m_Margin + m_MarginOffset.Y));
                    drawingContext.DrawLine(solidLine, new Point(m_MinWidth - m_LineHeight / 2 + m_MarginOffset.X, m_RightEnd), new Point(m_MinWidth + m_LineHeight / 2 + m_MarginOffset.X, m_RightEnd));
                }
                else
                {
                    // Start caret on the left edge: the line is at x equal to the X offset, with
                    // ticks reaching 2.5 on each side.
                    drawingContext.DrawLine(solidLine, new Point(m_MarginOffset.X, m_Margin + m_MarginOffset.Y), new Point(m_MarginOffset.X, m_RightEnd));
                    drawingContext.DrawLine(solidLine, new Point(m_MarginOffset.X - m_LineHeight / 2, m_Margin + m_MarginOffset.Y), new Point(m_MarginOffset.X + m_LineHeight / 2, m_Margin + m_MarginOffset.Y));
                    drawingContext.DrawLine(solidLine, new Point(m_MarginOffset.X - m_LineHeight / 2, m_RightEnd), new Point(m_MarginOffset.X + m_LineHeight / 2, m_RightEnd));
                }
            }
        }

        /// <summary>
        /// Returns the element's bounds in m_RootCtrl coordinates. The result is an empty default
        /// rect when the element, the scroll area or the root is null.
        /// </summary>
        private Rect GetItemRect(UIElement uiElement)
        {
            if (null == uiElement)
                return (default(Rect));
            if (null == m_ParentCtrl)
                return (default(Rect));
            if (null == m_RootCtrl)
                return (default(Rect));

            Rect itemRect = new Rect();

            // TransformToAncestor throws when m_RootCtrl is not an ancestor of the item; an empty
            // rect is returned then.
            try
            {
                GeneralTransform transform = uiElement.TransformToAncestor(m_RootCtrl);
                itemRect = transform.TransformBounds(new Rect(new Point(0, 0), uiElement.RenderSize));
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                return (default(Rect));
            }

            return itemRect;

        }
    }
}

/*
 * Lays out thumbnail sections as a WPF panel whose children may each host a nested
 * HslThumbnailViewCtrlVirtualizingPanel, and supports drag reordering of those sections. Measure
 * gives each child an Order value and collects child sizes, measuring them or reusing cached sizes
 * while dragging. It then lets the layout strategy compute slots and stores each slot as
 * DesiredPosition, whose change animates the Position that arrange finally uses. The viewer held
 * in ScrollOwner supplies each nested panel's visible viewport and offsets on every measure, and
 * its ScrollChanged event triggers relayout. A drag runs as StartReordering, repeated DoReordering
 * calls, then StopReordering, with DoReordering() available to put the dragged section back.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Hsl.Controls.Util;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace Hsl.Controls.Widget
{

    public class HslThumbnailViewCtrlPanel : Panel, IHslReorderPanel, IHslThumbnailPanel, System.IDisposable
    {
        public HslThumbnailViewCtrlPanel()
        {
            // Orientation is a plain property, not a dependency property; Vertical is the default
            // that GetItemRect(int) reads to choose between summing section heights or widths.
            this.Orientation = Orientation.Vertical;
        }
        #region Dispose

        /// <summary>
        /// Dispose()시 사용하기 위한 변수
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// 사용하고 있는 리소스 해제
        /// 해제 대상 : .NET 관리형, COM, etc...
        /// </summary>
        public void Dispose()
        {
            // From this public method the managed branch of Dispose(bool) always runs.
            this.Dispose(true);
        }

        /// <summary>
        /// 사용하고 있는 관리형 리소스 해제 (override 해서 사용함)
        /// 해제 대상 : .NET 관리형만
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls harmless: only the first one unhooks the scroll
            // handler.
            if (this.disposed == true) //이전에 이미 처리 했다면...
            {
                return;
            }

            if (disposing)
            {
                // Must run before ScrollOwner is cleared, because UnregisterEvent reads the
                // scrollOwner field to find the viewer to detach from.
                this.UnregisterEvent();
                this.m_DragObject = null;

                if (this.ScrollOwner != null)
                {
                    // The setter subscribes only for non-null values, so assigning null just drops
                    // the reference.
                    this.ScrollOwner = null;
                }
            }

            this.disposed = true;
        }
        #endregion
        #region 의존 속성
        /// <summary>
        /// Order is the sort key used by measure, arrange and reordering; -1 means unassigned, and
        /// any change remeasures the parent, which is what makes each SetOrder during a drag
        /// relayout the sections.
        /// </summary>
        public static readonly DependencyProperty OrderProperty = DependencyProperty.RegisterAttached("Order", typeof(int), typeof(HslThumbnailViewCtrlPanel), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
        /// <summary>
        /// Position is the rectangle actually passed to Arrange; NaN means not yet placed, and
        /// because it affects parent arrange, every animated step of it rearranges the panel.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.RegisterAttached("Position", typeof(Rect), typeof(HslThumbnailViewCtrlPanel), new FrameworkPropertyMetadata(new Rect(double.NaN, double.NaN, double.NaN, double.NaN), FrameworkPropertyMetadataOptions.AffectsParentArrange));
        /// <summary>
        /// DesiredPosition is the target slot computed in measure; setting it does not arrange
        /// anything directly but starts moving Position through OnDesiredPositionChanged.
        /// </summary>
        public static readonly DependencyProperty DesiredPositionProperty = DependencyProperty.RegisterAttached("DesiredPosition", typeof(Rect), typeof(HslThumbnailViewCtrlPanel), new FrameworkPropertyMetadata(new Rect(double.NaN, double.NaN, double.NaN, double.NaN), OnDesiredPositionChanged));
        /// <summary>
        /// IsStack is an ordinary property on the panel rather than an attached one; its change is
        /// forwarded to the layout strategy.
        /// </summary>
        public static readonly DependencyProperty IsStackProperty = DependencyProperty.Register("IsStack", typeof(bool), typeof(HslThumbnailViewCtrlPanel),
            new PropertyMetadata(false, OnIsStackChanged));

        private static void OnDesiredPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var desiredPosition = (Rect)e.NewValue;

            // Runs on every change of the target, so each new slot from a remeasure starts a fresh
            // animation from wherever Position currently is.
            AnimateToPosition(d, desiredPosition);
        }

        private static void OnIsStackChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as HslThumbnailViewCtrlPanel;
            if (panel == null)
                return;

            var isStack = (bool)e.NewValue;
            // Only the strategy is told; no remeasure is requested here.
            panel.SetStackPanel(isStack);
        }
        #endregion
        #region 의존 객체
        public bool IsStack
        {
            get { return (bool)GetValue(IsStackProperty); }
            set { SetValue(IsStackProperty, value); }
        }

        /// <summary>
        /// Assigning a non-null viewer subscribes scrollOwner_ScrollChanged to it; UnregisterEvent
        /// detaches only from the viewer held at that time.
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get => scrollOwner;
            set
            {
                scrollOwner = value;
                if (scrollOwner != null)
                {
                    scrollOwner.ScrollChanged += scrollOwner_ScrollChanged;
                }
            }
        }

        #endregion
        /// <summary>
        /// True between StartReordering and StopReordering; switches measure from index-based
        /// orders to ReorderOthers and enables size caching.
        /// </summary>
        private bool m_IsStartReordering;
        private UIElement m_DragObject;
        /// <summary>
        /// Slot the dragged section currently occupies; -1 when no drag is running.
        /// </summary>
        private int m_DragObjectIndex = -1;
        /// <summary>
        /// Child sizes indexed by Order and handed to the layout strategy; reused whole during a
        /// drag while the cache flag is set and the child count still matches.
        /// </summary>
        Size[] m_ChildMeasures;
        /// <summary>
        /// Size of the first child from the last full measure, used to fill every slot when all
        /// sections are treated as one size.
        /// </summary>
        Size? m_CacheChildMeasure = null;
        /// <summary>
        /// Set by StartReordering or ResetMeasureCache and cleared by StopReordering; only
        /// consulted while reordering.
        /// </summary>
        bool m_ValidChildMeasuresCache = false;
        /// <summary>
        /// Order the dragged section had when the drag began; DoReordering() restores it, and
        /// DoReordering returns it when the pointer maps to no slot.
        /// </summary>
        int m_StartIndex = -1;
        bool isExistNewItem = false;
        bool m_IsStopMeasureChild = false;
        readonly IHslThumbnailLayoutStrategy m_LayoutStrategy = new HslThumbnailLayoutStrategy();
        /// <summary>
        /// Remembers that measure padded the size by one pixel to keep an Auto scroll bar shown, so
        /// the next pass without a visible bar pads once more and then clears it.
        /// </summary>
        bool m_IsCorrect;
        private ScrollViewer scrollOwner;

        #region overrides
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
        }
        /// <summary>
        /// Settles every child's Order, gathers child sizes in that order, asks the strategy for
        /// slots, gives slot i to the i-th child by Order as its DesiredPosition, and pushes
        /// viewport data into each nested panel. With no children the base result is returned and
        /// nothing else runs, which MeasureChildren relies on.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (this.Children.Count == 0)
            {
                return base.MeasureOverride(constraint);
            }

            // During a drag the other sections are renumbered around the dragged one; otherwise
            // orders are reset to the Children index, so measure keeps no ordering outside a drag.
            if (this.m_IsStartReordering)
            {
                this.ReorderOthers();
            }
            else
            {
                this.InitializeEmptyOrder();
            }

            // 자신의 자식 컨트롤들의 크기를 계산한다.
            var childMeasures = this.MeasureChildren(constraint);

            // child들의 크기를 계산한다.
            m_LayoutStrategy.Calculate(constraint, childMeasures);

            var index = -1;

            // 자식 컨트롤들의 배치 공간을 계산된 크기로 정해준다.
            foreach (var child in this.Children.OfType<UIElement>().OrderBy(GetOrder))
            {
                index++;

                // The index counts in Order sequence, not in Children, so a section moved by a
                // drag receives the slot of its new order.
                var position = this.m_LayoutStrategy.GetPosition(index);

                // Setting the target starts the animation of Position, which arrange then uses.
                SetDesiredPosition(child, position);

                // AdjustViewPort
                if (this.ScrollOwner != null)
                {
                    // Rebuilt per child from the viewer's current offset and viewport size, then
                    // trimmed to the part of this child's slot that lies in view.
                    var viewport = new Rect(this.ScrollOwner.HorizontalOffset, this.ScrollOwner.VerticalOffset, this.ScrollOwner.ViewportWidth, this.ScrollOwner.ViewportHeight);

                    // child panel에 viewport를 설정해 준다.
                    var visual = child as Visual;
                    if (visual != null)
                    {
                        var pnlChild = this.GetChildPanel(visual);
                        if (pnlChild != null)
                        {
                            if (viewport.IsEmpty)
                            {
                                pnlChild.UserViewport = new System.Windows.Size(0D, 0D);
                            }
                            else
                            {
                                // Removes the distance from the viewport's left edge to the slot's
                                // left edge; a slot starting beyond the right edge gets zero
                                // width.
                                if (viewport.Width >= position.Left - this.ScrollOwner.HorizontalOffset)
                                {
                                    viewport.Width -= position.Left - this.ScrollOwner.HorizontalOffset;
                                }
                                else
                                {
                                    viewport.Width = 0D;
                                }

                                // Clamped to the slot width and the viewport width, so the result
                                // never exceeds either.
                                viewport.Width = System.Math.Min(viewport.Width, position.Width);
                                viewport.Width = System.Math.Min(viewport.Width, this.ScrollOwner.ViewportWidth);

                                // Example: offset 100, viewport height 400, slot top 250 and
                                // height 500 give 400 - 150 = 250, which survives the minimums
                                // with 500 and 400.
                                if (viewport.Height >= position.Top - this.ScrollOwner.VerticalOffset)
                                {
                                    viewport.Height -= position.Top - this.ScrollOwner.VerticalOffset;
                                }
                                else
                                {
                                    viewport.Height = 0D;
                                }

                                viewport.Height = System.Math.Min(viewport.Height, position.Height);
                                viewport.Height = System.Math.Min(viewport.Height, this.ScrollOwner.ViewportHeight);

                                // HwndHost의 경우에는 그리기가 이상하게 된다.
                                // 실제 그려질 영역만 설정해 줘야 한다.
                                pnlChild.UserViewport = viewport.Size;
                            }

                            // ViewportHost 인경우에 대한 처리
                            pnlChild.SetHorizontalOffset(this.ScrollOwner.HorizontalOffset);
                            pnlChild.SetVerticalOffset(this.ScrollOwner.VerticalOffset);

                            // The viewer offset relative to this slot's top-left corner: offset
                            // (0, 100) with the slot top at 250 gives (0, -150).
                            pnlChild.UserOffset = new System.Windows.Point(this.ScrollOwner.HorizontalOffset - position.Left, this.ScrollOwner.VerticalOffset - position.Top);
                            // The nested panel is remeasured so it picks up the new viewport and
                            // offsets.
                            pnlChild.InvalidateMeasure();

                        }
                    }
                }
            }

            // child들 전체 크기를 얻는다.
            System.Windows.Size size = this.m_LayoutStrategy.ResultSize;
            // 계산된 컨트롤의 크기를 반환한다.

            #region ScrollBar AutoVisible 인 곡 처리 
            if (ScrollOwner != null)
            {
                // Only one axis is corrected: the horizontal branch runs only when the vertical
                // bar is not Auto.
                if (ScrollOwner.VerticalScrollBarVisibility == ScrollBarVisibility.Auto)
                {

                    // Handles a visible bar while the strategy's result already fits the viewport
                    // height, where hiding the bar would widen the content and could make it
                    // overflow again.
                    if (ScrollOwner.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                    {
                        if (ScrollOwner.ViewportHeight >= m_LayoutStrategy.ResultSize.Height)
                        {
                            // System bar width by default, replaced by the actual width plus
                            // horizontal margins when the viewer is an HslAnimationScrollViewer
                            // with its own vertical bar.
                            var scrollBarWidth = SystemParameters.ScrollWidth;

                            var _aniOwner = ScrollOwner as HslAnimationScrollViewer;
                            if (_aniOwner != null)
                            {
                                if (_aniOwner.AniVerticalScrollBar != null)
                                {
                                    scrollBarWidth = _aniOwner.AniVerticalScrollBar.ActualWidth + _aniOwner.AniVerticalScrollBar.Margin.Left + _aniOwner.AniVerticalScrollBar.Margin.Right;
                                }
                            }

                            // Width the sections would get if the bar disappeared.
                            var newConstraint = constraint;
                            newConstraint.Width += scrollBarWidth;

                            var calcSize = new System.Windows.Size(0, 0);

                            foreach (var child in Children)
                            {

                                var visual = child as Visual;
                                if (visual != null)
                                {
                                    var pnlChild = this.GetChildPanel(visual);
                                    if (pnlChild != null)
                                    {
                                        var oldItemSize = pnlChild.ItemSize;
                                        // ItemSize is cleared for the trial measure and restored
                                        // right after, so the probe leaves the nested panel's item
                                        // size as it was.
                                        pnlChild.ItemSize = new System.Windows.Size(0, 0);
                                        // child panel에 viewport를 설정해 준다.

                                        pnlChild.Measure(newConstraint);

                                        calcSize.Width += pnlChild.DesiredSize.Width;
                                        calcSize.Height += pnlChild.DesiredSize.Height;

                                        pnlChild.ItemSize = oldItemSize;
                                    }
                                }
                            }

                            // If the content would be at least as tall as the viewport without the
                            // bar, one pixel of overflow is reported so the Auto bar stays shown.
                            // Example: viewport 600, strategy height 590, trial sum 620 returns
                            // height 601.
                            if (calcSize.Height >= ScrollOwner.ViewportHeight)
                            {
                                size.Height = ScrollOwner.ViewportHeight + 1;
                                m_IsCorrect = true;
                            }
                        }
                    }
                    else
                    { //피하 실패
                        // After such a correction a hidden bar gets one more pass at viewport + 1,
                        // then the flag is cleared so the following pass reports the real size.
                        if (m_IsCorrect == true)
                        {
                            size.Height = ScrollOwner.ViewportHeight + 1;
                            m_IsCorrect = false;
                        }
                    }
                }
                else if (ScrollOwner.HorizontalScrollBarVisibility == ScrollBarVisibility.Auto)
                {
                    // Mirror of the vertical case for a horizontal Auto bar, using bar heights and
                    // widening the constraint height.
                    if (ScrollOwner.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
                    {
                        if (ScrollOwner.ViewportWidth >= m_LayoutStrategy.ResultSize.Width)
                        {
                            var scrollBarHeight = SystemParameters.ScrollHeight;

                            var _aniOwner = ScrollOwner as HslAnimationScrollViewer;
                            if (_aniOwner != null)
                            {
                                if (_aniOwner.AniHorizontalScrollBar != null)
                                {
                                    scrollBarHeight = _aniOwner.AniHorizontalScrollBar.ActualHeight + _aniOwner.AniHorizontalScrollBar.Margin.Top + _aniOwner.AniHorizontalScrollBar.Margin.Bottom;
                                }
                            }

                            var newConstraint = constraint;
                            newConstraint.Height += scrollBarHeight;

                            var calcSize = new System.Windows.Size(0, 0);

                            foreach (var child in Children)
                            {
                                var visual = child as Visual;
                                if (visual != null)
                                {
                                    var pnlChild = this.GetChildPanel(visual);
                                    if (pnlChild != null)
                                    {
                                        var oldItemSize = pnlChild.ItemSize;
                                        pnlChild.ItemSize = new System.Windows.Size(0, 0);
                                        // child panel에 viewport를 설정해 준다.
                                        pnlChild.Measure(newConstraint);

                                        calcSize.Width += pnlChild.DesiredSize.Width;
                                        calcSize.Height += pnlChild.DesiredSize.Height;

                                        pnlChild.ItemSize = oldItemSize;
                                    }
                                }
                            }

                            if (calcSize.Width >= ScrollOwner.ViewportWidth)
                            {
                                size.Width = ScrollOwner.ViewportWidth + 1;
                                m_IsCorrect = true;
                            }
                        }
                    }
                    else
                    { //피하 실패
                        if (m_IsCorrect == true)
                        {
                            size.Width = ScrollOwner.ViewportWidth + 1;
                            m_IsCorrect = false;
                        }
                    }
                }
            }
            #endregion
            // The strategy's ResultSize unless one dimension was overridden above.
            return size;
        }

        /// <summary>
        /// Arranges children in Order sequence at their animated Position, falling back to
        /// DesiredPosition before any Position is set; a child with neither is not arranged.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.Children.Count == 0)
            {
                return base.ArrangeOverride(finalSize);
            }

            // 자식 컨트롤들의 배치를 조정한다.
            foreach (var child in this.Children.OfType<UIElement>().OrderBy(GetOrder))
            {
                var position = GetPosition(child);

                if (double.IsNaN(position.Top))
                {
                    position = GetDesiredPosition(child);
                }

                if (!double.IsNaN(position.Top))
                {
                    child.Arrange(position);
                }
            }

            return base.ArrangeOverride(finalSize);
        }
        #endregion

        /// <summary>
        /// Viewport or extent changes clear each nested panel's cached item size and request a full
        /// relayout; pure scrolling only remeasures and rearranges, because measure computes the
        /// per-section viewport and offsets.
        /// </summary>
        private void scrollOwner_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.ViewportWidthChange != 0 || e.ViewportHeightChange != 0 || e.ExtentWidthChange != 0 || e.ExtentHeightChange != 0)
            {
                foreach (var child in this.Children)
                {
                    var visual = child as Visual;
                    if (visual != null)
                    {
                        var pnlChild = this.GetChildPanel(visual);
                        if (pnlChild != null)
                        {
                            pnlChild.InitItemSize(); // 크기 변경 시 캐시 값 초기화
                        }
                    }
                }

                this.InvalidateMeasure();
                this.InvalidateArrange();
                this.InvalidateVisual();
            }

            if (e.VerticalChange != 0 || e.HorizontalChange != 0)
            {
                this.InvalidateMeasure();
                this.InvalidateArrange();
            }
        }

        private void UnregisterEvent()
        {
            if (this.scrollOwner != null)
            {
                this.scrollOwner.ScrollChanged -= this.scrollOwner_ScrollChanged;
            }
        }

        /// <summary>
        /// Finds the nested virtualizing panel inside a section through
        /// HslSearchControl.GetDescendantByType; null for a null section or when the result is not
        /// of that type.
        /// </summary>
        private HslThumbnailViewCtrlVirtualizingPanel GetChildPanel(Visual child)
        {
            if (child == null)
                return null;

            return HslSearchControl.GetDescendantByType(child, typeof(HslThumbnailViewCtrlVirtualizingPanel)) as HslThumbnailViewCtrlVirtualizingPanel;
        }

        /// <summary>
        /// Bounds of a child in this panel's coordinates; a zero rectangle comes back for null or
        /// when TransformToAncestor throws, as it does when the child is not a descendant of this
        /// panel.
        /// </summary>
        private Rect GetItemRect(UIElement child)
        {
            if (child == null)
                return new Rect();

            Rect result = new Rect();

            try
            {
                // parent의 offset 정보도 필요하다.
                var itemTransform = child.TransformToAncestor(this);
                result = itemTransform.TransformBounds(new Rect(new Point(0, 0), child.RenderSize));
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.Message);
                return new Rect();
            }

            return result;
        }

        /// <summary>
        /// 자식 컨트롤들의 크기를 계산하고 배열로 반환한다.
        /// 가능한 경우 캐시를 이용한다.
        /// </summary>
        /// <param name="constraint">크기 계산시 제한크기</param>
        /// <returns>자식 컨트롤들의 크기를 계산한 배열</returns>
        private Size[] MeasureChildren(Size constraint)
        {
            // 재정렬 중이고 캐시가 유효할 때
            if (this.m_IsStartReordering && this.m_ValidChildMeasuresCache &&
                this.m_ChildMeasures != null && this.Children.Count == this.m_ChildMeasures.Length)
            {
                // Reuse path: during a drag with a valid cache and unchanged child count, the
                // previous sizes are returned without measuring anything.
                return this.m_ChildMeasures;
            }

            // 새로 등록되었을 때
            if (this.m_ChildMeasures == null || this.Children.Count != this.m_ChildMeasures.Length)
            {
                // Reallocated when the child count changes or the array was dropped by
                // ResetReordering or ResetMeasureCache.
                this.m_ChildMeasures = new Size[this.Children.Count];
            }

            // 캐시된 각 child의 크기를 동일하게 사용한다.
            // 이 방식으로 계산 시 Children.Count가 변경되지는 않는 것으로 가정한다.
            var defind = false;
            // Uniform path: every slot gets the first child's cached size, so a drag right after
            // ResetMeasureCache still skips measuring children.
            if (this.m_IsStartReordering && this.m_ValidChildMeasuresCache && this.m_CacheChildMeasure.HasValue)
            {
                for (var i = 0; i < this.Children.Count; i++)
                {
                    this.m_ChildMeasures[i] = this.m_CacheChildMeasure.Value;
                }
                defind = true;
            }

            // 자식 컨트롤 크기 계산
            if (defind == false)
            {
                // Full path: each child is measured with the panel's constraint, then sizes are
                // stored in Order sequence to match the slot indices used in MeasureOverride.
                foreach (UIElement child in this.Children)
                {
                    if (child != null)
                    {
                        child.Measure(constraint);
                    }
                }

                var index = 0;

                // order 순서로 child의 면적을 정한다.
                var childs = this.Children.OfType<UIElement>();
                var orderchilds = childs.OrderBy(GetOrder);
                var sizes = orderchilds.Select(ch => ch.DesiredSize);
                foreach (var size in sizes)
                {
                    this.m_ChildMeasures[index++] = size;
                }

                // 캐시용 값을 지정한다.
                UIElement firstChild = this.Children.OfType<UIElement>().First();
                // First() would throw on an empty collection, which MeasureOverride rules out; the
                // cached size comes from the first child in Children order, not Order order.
                if (firstChild != null)
                {
                    this.m_CacheChildMeasure = firstChild.DesiredSize;
                }
            }

            return this.m_ChildMeasures;
        }

        /// <summary>
        /// Renumbers every section but the dragged one to consecutive orders, leaving the dragged
        /// one's order free. Example: A0 B1 C2 D3 with A moved to 2 sorts as B1 A2 C2 D3 (ties keep
        /// Children order) and yields B0 C1 A2 D3. Needs the drag object stored by StartReordering.
        /// </summary>
        private void ReorderOthers()
        {
            var dragObjOrder = GetOrder(this.m_DragObject);

            var orderCount = 0;
            foreach (var child in this.Children.OfType<UIElement>().OrderBy(GetOrder))
            {
                // Skips the number held by the dragged section so no other section takes it.
                if (orderCount == dragObjOrder)
                {
                    orderCount++;
                }

                if (child != this.m_DragObject)
                {
                    var temp = GetOrder(child);
                    if (orderCount != temp)
                    {
                        SetOrder(child, orderCount);
                    }

                    orderCount++;
                }
            }
        }

        /// <summary>
        /// Marks every child unassigned; StartReordering and ResetReordering follow it with
        /// InitializeEmptyOrder.
        /// </summary>
        private void InitializeOrder()
        {
            foreach (UIElement pan in this.Children)
            {
                SetOrder(pan, -1);
            }
        }

        /// <summary>
        /// Orders follow the Children index, 0 to Count - 1.
        /// </summary>
        private void InitializeEmptyOrder()
        {
            int startIndex = 0;
            foreach (UIElement pan in this.Children)
            {
                SetOrder(pan, startIndex++);
            }
        }

        /// <summary>
        /// Begins a drag: orders are reset to the Children index, and startIndex becomes both the
        /// current slot and the slot DoReordering() restores.
        /// </summary>
        public void StartReordering(UIElement dragObject, int startIndex, bool isValidChildCache, bool isExistNewItem)
        {
            this.InitializeOrder();
            this.InitializeEmptyOrder();

            this.m_IsStartReordering = true;
            this.m_DragObject = dragObject;
            this.m_DragObjectIndex = startIndex;

            this.m_StartIndex = startIndex;
            this.m_ValidChildMeasuresCache = isValidChildCache;
            this.isExistNewItem = isExistNewItem;
        }

        /// <summary>
        /// Maps the adorner position to a slot through the layout strategy and moves the dragged
        /// section there by setting its Order, which remeasures the panel so ReorderOthers shifts
        /// the rest. Returns the slot now held, m_StartIndex when the point maps to no slot, or -1
        /// when no drag object is set.
        /// </summary>
        public int DoReordering(Point adornerPos, Point mousePos, MouseEventArgs e)
        {
            if (this.m_DragObject == null)
            {
                this.m_DragObjectIndex = -1;
                return this.m_DragObjectIndex;
            }

            var index = this.m_LayoutStrategy.GetIndex(adornerPos);

            if (index == -1)
                return m_StartIndex;

            // A point above the top of slot 0 puts the dragged section first.
            if (index == 0)
            {
                var pos = this.m_LayoutStrategy.GetPosition(index);
                if (pos.Top > adornerPos.Y)
                {
                    SetOrder(this.m_DragObject, index);
                    this.m_DragObjectIndex = index;
                    return this.m_DragObjectIndex;
                }
            }

            // 현재 위치와 다를 경우만 다시 배치한다
            if (this.m_DragObjectIndex == index)
            {
                return this.m_DragObjectIndex;
            }

            // Moving to lower slots happens only when the mapped slot is exactly two below the
            // current one and the adorner Y is at or above the top of slot index + 1; the section
            // then goes to index + 1. Example: current 5 and mapped 3 moves it to 4, while mapped
            // 4 leaves it at 5.
            if (this.m_DragObjectIndex > index)
            {
                if (this.m_DragObjectIndex - index == 2)
                {
                    if (this.m_LayoutStrategy.GetPosition(index + 1).Top >= adornerPos.Y)
                    {
                        SetOrder(this.m_DragObject, index + 1);
                        this.m_DragObjectIndex = index + 1;
                    }
                }
            }
            else
            {
                // Moving to higher slots takes the mapped slot directly.
                SetOrder(this.m_DragObject, index);
                this.m_DragObjectIndex = index;
            }

            return this.m_DragObjectIndex;
        }

        /// <summary>
        /// Cancels the move by restoring the starting order; call it before StopReordering, which
        /// clears the drag object and start index.
        /// </summary>
        public int DoReordering()
        {
            SetOrder(this.m_DragObject, m_StartIndex);
            return m_StartIndex;
        }

        /// <summary>
        /// Ends the drag and remeasures; that pass takes the non-drag path, which resets every
        /// Order to the Children index.
        /// </summary>
        public void StopReordering()
        {
            this.m_DragObject = null;
            this.m_DragObjectIndex = -1;
            this.m_IsStartReordering = false;
            this.m_StartIndex = -1;
            this.m_ValidChildMeasuresCache = false;
            this.isExistNewItem = false;

            this.InvalidateMeasure();
        }

        /// <summary>
        /// Returns orders to the Children index and drops the size array so the next measure
        /// rebuilds it; the drag flags stay as they are.
        /// </summary>
        public void ResetReordering()
        {
            this.InitializeOrder();
            this.InitializeEmptyOrder();
            this.m_ChildMeasures = null;
        }

        /// <summary>
        /// Drops the size array but marks the cache valid, so during a drag the next measure fills
        /// all slots with the first child's cached size.
        /// </summary>
        public void ResetMeasureCache()
        {
            this.m_ChildMeasures = null;
            this.m_ValidChildMeasuresCache = true;
        }

        /// <summary>
        /// Moves Position toward the new target; the first placement, while Position is still NaN,
        /// is set directly without animation.
        /// </summary>
        private static void AnimateToPosition(DependencyObject d, Rect desiredPosition)
        {
            var startValue = GetPosition(d);

            if (double.IsNaN(startValue.X))
            {
                // Don't animate if this is the first position being set.
                SetPosition(d, desiredPosition);

                return;
            }

            // Each move lasts 50 ms and decelerates over its second half.
            var duration = System.TimeSpan.FromMilliseconds(50);

            var animation = new RectAnimation(startValue, desiredPosition, new Duration(duration));
            animation.DecelerationRatio = 0.5;

            var obj = (UIElement)d;
            // The target must be a UIElement for the cast; the running animation holds Position,
            // so later local values on this element do not override it.
            obj.BeginAnimation(PositionProperty, animation);
        }

        private static int GetOrder(DependencyObject obj)
        {
            return (int)obj.GetValue(OrderProperty);
        }

        private static void SetOrder(DependencyObject obj, int value)
        {
            obj.SetValue(OrderProperty, value);
        }

        private static Rect GetDesiredPosition(DependencyObject obj)
        {
            return (Rect)obj.GetValue(DesiredPositionProperty);
        }

        private static void SetDesiredPosition(DependencyObject obj, Rect value)
        {
            obj.SetValue(DesiredPositionProperty, value);
        }

        private static Rect GetPosition(DependencyObject obj)
        {
            return (Rect)obj.GetValue(PositionProperty);
        }

        private static void SetPosition(DependencyObject obj, Rect value)
        {
            obj.SetValue(PositionProperty, value);
        }

        /// <summary>
        /// Setting the flag copies it to the nested panels present at that moment; sections added
        /// later are not updated by this setter.
        /// </summary>
        public bool IsStopMeasureChild
        {
            get { return m_IsStopMeasureChild; }
            set
            {
                this.m_IsStopMeasureChild = value;

                foreach (var child in this.Children)
                {
                    var visual = child as Visual;
                    if (visual != null)
                    {
                        var pnlChild = this.GetChildPanel(visual);
                        if (pnlChild != null)
                        {
                            pnlChild.IsStopMeasureChild = this.m_IsStopMeasureChild;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears each nested panel's cached item size and requests measure and arrange, like the
        /// size-change branch of the scroll handler but without InvalidateVisual.
        /// </summary>
        public void InitItemSize()
        {
            foreach (var child in Children)
            {
                var visual = child as Visual;

                if (visual != null)
                {
                    var pnlChild = this.GetChildPanel(visual);

                    if (pnlChild != null)
                    {
                        pnlChild.InitItemSize(); // 크기 변경 시 캐시 값 초기화
                    }
                }
            }
            this.InvalidateMeasure();
            this.InvalidateArrange();
        }

        /// <summary>
        /// A plain auto property, so changing it does not invalidate layout.
        /// </summary>
        public Orientation Orientation { get; set; }


        /// <summary>
        /// Index selects a section in Children order. Returns the nested panel's per-row count for
        /// its first item, passing isMax through, and 1 when the index is out of range or the
        /// section has no nested panel with children.
        /// </summary>
        public int GetItemCountPerRow(int index, bool isMax)
        {
            // column 갯수
            if (index >= 0 && index < this.Children.Count)
            {
                var child = this.Children[index];

                if (child != null)
                {
                    var pnlChild = this.GetChildPanel(child);
                    if (pnlChild != null && pnlChild.Children.Count > 0)
                    {
                        return pnlChild.GetItemCountPerRow(0, isMax); //현재 첫번째 아이템 기준으로 한줄에 표현할 썸네일 갯수
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// view안에 보는 thumbnail index 얻기 (key : Start Index, Value : End Index)
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<int, int> GetVisibleThumbnailIndex(bool isIntersect)
        {

            // Both ends stay -1 when no section with items intersects the viewer.
            var startIndex = -1;
            var endIndex = -1;
            var isInit = false;
            // Global index of the current section's first thumbnail, advanced by each section's
            // item count in Children order.
            var beginIndex = 0;

            foreach (Visual child in this.Children)
            {
                var pnl = GetChildPanel(child);
                if (pnl != null)
                {
                    var count = pnl.GetItemCount();

                    if (count > 0)
                    {
                        var visibleIdx = pnl.GetVisibleThumbnailIndex(isIntersect);

                        #region 화면에 보이는 영역안에 있는 index를 찾는다.
                        // Requires ScrollOwner to be set and to be an ancestor of the nested
                        // panel, since TransformToAncestor throws otherwise.
                        var transform = pnl.TransformToAncestor(this.ScrollOwner);
                        var itemRect = transform.TransformBounds(new Rect(new Point(0, 0), pnl.RenderSize));

                        var viewRect = new Rect(new Point(0, 0), this.ScrollOwner.RenderSize);

                        // Sections outside the viewer area add to the running offset but
                        // contribute no indices.
                        if (viewRect.IntersectsWith(itemRect))
                        {
                            // The start comes from the first intersecting section with a valid
                            // local start; the end keeps being overwritten, so it comes from the
                            // last one. Example: sections of 10 and 8 items with local ranges (6,
                            // 9) and (0, 3) give (6, 13).
                            if (isInit == false && visibleIdx.Key != -1 && visibleIdx.Key <= count)
                            {
                                startIndex = beginIndex + visibleIdx.Key;
                                isInit = true;
                            }

                            if (isInit == true && visibleIdx.Value != -1 && visibleIdx.Value <= count)
                            {
                                endIndex = beginIndex + visibleIdx.Value;
                            }
                        }
                        #endregion

                        beginIndex += count;
                    }
                }
            }

            return new KeyValuePair<int, int>(startIndex, endIndex);
        }

        /// <summary>
        /// Finds the rectangle of a thumbnail by its global index across sections in Children
        /// order; when no section contains the index, an item-sized rectangle at the origin is
        /// returned.
        /// </summary>
        public Rect GetItemRect(int index)
        {
            var itemSize = GetItemSize();
            var result = new Rect(0, 0, itemSize.Width, itemSize.Height);
            var childsSize = new Size(0, 0);

            var currIndex = 0;
            // 하위 Children의 면적의 합을 구한다. (Active의 영역에서는 뺀다.)
            foreach (Visual child in Children)
            {
                var childEle = child as UIElement;

                if (childEle != null)
                {
                    var pnlChild = this.GetChildPanel(child);
                    if (pnlChild != null)
                    {
                        var transform = pnlChild.TransformToAncestor(this.ScrollOwner);
                        var visualRect = transform.TransformBounds(new Rect(new Point(0, 0), pnlChild.RenderSize));

                        if (this.Orientation == Orientation.Vertical)
                        {
                            // A section holds global indices currIndex through currIndex +
                            // EndItemIndex of its nested panel.
                            if (index >= currIndex && index <= currIndex + pnlChild.EndItemIndex)
                            {
                                var actualSize = childEle.RenderSize;

                                // section이 확장된 상태라면 표시하는 아이템 수만큼 영역을 구해준다.
                                if (actualSize.Height == pnlChild.RenderSize.Height)
                                {
                                    // When section and nested panel have the same height, the
                                    // result just moves to the section's top, the sum of earlier
                                    // section heights.
                                    result.Y = childsSize.Height;
                                }
                                else
                                {
                                    // Otherwise the local rectangle is used, zero sizes take the
                                    // common item size, and Y is shifted by earlier sections plus
                                    // the section's extra height over its panel. Example: earlier
                                    // heights 300, a 400 section over a 360 panel and local Y 120
                                    // give 460.
                                    result = pnlChild.GetItemRect(index - currIndex);
                                    if (result.Width == 0)
                                    {
                                        result.Width = itemSize.Width;
                                    }

                                    if (result.Height == 0)
                                    {
                                        result.Height = itemSize.Height;
                                    }

                                    result.Y += childsSize.Height + (childEle.RenderSize.Height - pnlChild.RenderSize.Height);
                                }

                                if (index == currIndex)
                                {
                                    // The first item of a section is pulled up by that extra
                                    // height, so local Y 0 in the example gives 340, then 300, the
                                    // section's top.
                                    result.Y -= (childEle.RenderSize.Height - pnlChild.RenderSize.Height);
                                }
                            }
                            else
                            {
                                childsSize.Height += childEle.RenderSize.Height;
                            }
                        }
                        else
                        {
                            // Horizontal layout mirrors this with widths and always uses the
                            // nested panel's local rectangle.
                            if (index >= currIndex && index <= currIndex + pnlChild.EndItemIndex)
                            {
                                result = pnlChild.GetItemRect(index - currIndex);
                                if (result.Width == 0)
                                {
                                    result.Width = itemSize.Width;
                                }

                                if (result.Height == 0)
                                {
                                    result.Height = itemSize.Height;
                                }

                                result.X += childsSize.Width + (childEle.RenderSize.Width - pnlChild.RenderSize.Width);
                            }
                            else
                            {
                                childsSize.Width += childEle.RenderSize.Width;
                            }

                            if (index == currIndex)
                            {
                                result.X -= (childEle.RenderSize.Width - pnlChild.RenderSize.Width);
                            }
                        }

                        // Moves currIndex past this section's items before the next section is
                        // tested.
                        currIndex += pnlChild.GetItemCount();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Item size of the first nested panel that has children, or (0, 0) when none does;
        /// GetItemRect(int) uses it as its default size.
        /// </summary>
        public Size GetItemSize()
        {
            foreach (Visual child in Children)
            {
                var pnlChild = this.GetChildPanel(child);
                if (pnlChild != null && pnlChild.Children.Count > 0)
                {
                    return pnlChild.GetItemSize();
                }
            }

            return new Size(0, 0);
        }

        /// <summary>
        /// Forwards the stacking choice to the layout strategy without requesting a new measure.
        /// </summary>
        public void SetStackPanel(bool isStack)
        {
            if (this.m_LayoutStrategy != null)
            {
                this.m_LayoutStrategy.SetStackPanel(isStack);
            }
        }
    }
}

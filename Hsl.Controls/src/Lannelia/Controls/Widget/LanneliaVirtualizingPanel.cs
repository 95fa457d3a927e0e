/*
 * Lays out an ItemsControl's containers either as a grid of equal cells or as one stacked column
 * or row, and provides its own scrolling through IScrollInfo. It realizes containers only near the
 * visible area. MeasureOverride takes the cell size from a measured container and sets the
 * viewport and extent. It then realizes the visible range widened by m_ExtraCount items and
 * removes containers outside it. ArrangeOverride places each realized container by its item index,
 * minus the scroll offset. The offset setters, ScrollOwner.ScrollChanged and parent width changes
 * all feed back by invalidating measure. While IsStopMeasureChild is set, no containers are added
 * or removed, and the offset is rescaled as the item size changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// 自定义的虚拟化面板，支持自定义分页布局及无限滚动翻页布局
    /// </summary>
    internal class LanneliaVirtualizingPanel : VirtualizingPanel, IScrollInfo, ILanneliaThumbnailPanel, IDisposable
    {
        #region Construcor And Private Member

        /// <summary>
        /// 布局大小
        /// </summary>
        private Size m_ItemSize = new Size(0, 0);

        /// <summary>
        /// Guards MeasureChildren and CleanUpChildren, which both edit InternalChildren and the
        /// generator. Monitor.Enter with the ref flag lets each finally block release the lock only
        /// if it was taken.
        /// </summary>
        private object m_ThisLock = new object();

        /// <summary>
        /// 额外生成的项数
        /// </summary>
        private const int m_ExtraCount = 25;

        /// <summary>
        /// 布局源控件
        /// </summary>
        private ItemsControl m_ItemsControl;

        /// <summary>
        /// 子元素生成器
        /// </summary>
        private IRecyclingItemContainerGenerator m_Generator;

        /// <summary>
        /// 是否停止测量子项
        /// </summary>
        private bool m_IsStopMeasureChild = false;

        /// <summary>
        /// 是否需要修正量测大小，防止出现横向或纵向滚动条
        /// </summary>
        private bool m_IsCorrect = false;

        /// <summary>
        /// 需要生成的第一项
        /// </summary>
        private int m_StartItemIndex = 0;

        /// <summary>
        /// 需要生成的最后一项
        /// </summary>
        private int m_EndItemIndex = 0;

        /// <summary>
        /// 是否初始化了大小
        /// </summary>
        private bool m_IsInitSize = false;

        /// <summary>
        /// Offset captured when IsStopMeasureChild is set to true. MeasureOverride later scales it
        /// by the ratio of the current item size to originItemSize.
        /// </summary>
        private Point originOffset;
        /// <summary>
        /// Item size at the moment measuring was stopped; it is the denominator of that rescaling
        /// ratio.
        /// </summary>
        private Size originItemSize;
        /// <summary>
        /// True only for the first measure after IsStopMeasureChild changes from false to true.
        /// That measure returns early and clears the flag, so the rescaling starts with the pass
        /// after it.
        /// </summary>
        private bool isFirstStopMeasureChild = false;

        /// <summary>
        /// Backing field for ScrollOwner, kept so UnregisterEvent can detach the ScrollChanged
        /// handler from it.
        /// </summary>
        private ScrollViewer scrollOwner;
        /// <summary>
        /// Set by the first Dispose call, so later calls return at once.
        /// </summary>
        private bool disposed;

        /// <summary>
        ///  构造函数
        /// </summary>
        public LanneliaVirtualizingPanel()
        {
            // Vertical is the default: items fill rows left to right and the panel scrolls along
            // Y.
            Orientation = Orientation.Vertical;
            // UserViewport and UserOffset define the visible window when there is no ScrollOwner.
            // UserViewport also supplies a viewport dimension when the measure constraint is
            // infinite.
            UserViewport = new Size(0, 0);
            UserOffset = new Point(0, 0);
        }

        #endregion

        #region Public PropertyAndMethod

        /// <summary>
        /// 项目大小
        /// </summary>
        public Size ItemSize
        {
            get { return m_ItemSize; }
            // Setting this does not invalidate layout. Whenever children exist, the next
            // MeasureOverride replaces it with the first child's desired size.
            set { m_ItemSize = value; }
        }

        /// <summary>
        /// 列数
        /// </summary>
        public int? ColCount { get; set; }

        /// <summary>
        /// 行数
        /// </summary>
        public int? RowCount { get; set; }

        /// <summary>
        /// 滚动方向
        /// </summary>
        public Orientation Orientation { get; set; }

        /// <summary>
        /// 手动设置面板大小
        /// </summary>
        public Size UserViewport { get; set; }

        /// <summary>
        /// 手动设置面板偏移量
        /// </summary>
        public Point UserOffset { get; set; }

        /// <summary>
        /// 父级
        /// </summary>
        protected ItemsControl ItemsControl
        {
            get { return m_ItemsControl; }
        }

        /// <summary>
        /// First item index of the last realized range, including the m_ExtraCount items before the
        /// visible ones. GetLargestItemSize also starts generating here.
        /// </summary>
        public int StartItemIndex
        {
            get
            {
                return m_StartItemIndex;
            }
        }

        /// <summary>
        /// Last item index of that realized range, already clamped to the item count.
        /// </summary>
        public int EndItemIndex
        {
            get
            {
                return m_EndItemIndex;
            }
        }

        /// <summary>
        /// Wraps IsStackProperty. True gives one item per row in vertical orientation (per column
        /// in horizontal); false gives a wrapping grid.
        /// </summary>
        public bool IsStack
        {
            get
            {
                return (bool)this.GetValue(IsStackProperty);
            }
            set
            {
                this.SetValue(IsStackProperty, value);
            }
        }

        #endregion

        #region IScrollInfo Members

        /// <summary>
        /// Current scroll offset. X matters in horizontal orientation and Y in vertical, and
        /// GetChildRect subtracts it when a ScrollOwner exists.
        /// </summary>
        private Point m_Offset = new Point(0, 0);
        /// <summary>
        /// Visible size, taken from the measure constraint, or from UserViewport when the
        /// constraint is infinite.
        /// </summary>
        private Size m_Viewport = new Size(0, 0);
        /// <summary>
        /// Total scrollable size, computed in MeasureOverride from item count, columns and item
        /// size. It is also the size MeasureOverride returns.
        /// </summary>
        private Size m_Extent = new Size(0, 0);

        public ScrollViewer ScrollOwner
        {
            get
            {
                return scrollOwner;
            }
            set
            {
                scrollOwner = value;
                // Only a non-null owner is subscribed to ScrollChanged. Assigning null just clears
                // the field, which is why Dispose calls UnregisterEvent before clearing it.
                if (scrollOwner != null)
                {
                    scrollOwner.ScrollChanged += scrollOwner_ScrollChanged;
                }
            }
        }

        public bool CanHorizontallyScroll { get; set; }

        public bool CanVerticallyScroll { get; set; }

        public double HorizontalOffset
        {
            get
            {
                return m_Offset.X;
            }

        }

        public double VerticalOffset
        {

            get
            {
                return m_Offset.Y;
            }
        }

        public double ViewportHeight
        {
            get
            {
                return m_Viewport.Height;
            }
        }

        public double ViewportWidth
        {
            get
            {
                return m_Viewport.Width;
            }
        }

        public double ExtentHeight
        {
            get
            {
                return m_Extent.Height;
            }
        }

        public double ExtentWidth
        {
            get
            {
                return m_Extent.Width;
            }
        }

        /// <summary>
        /// One line moves by one item height; SetVerticalOffset clamps the result into range.
        /// </summary>
        public void LineDown()
        {
            SetVerticalOffset(VerticalOffset + ItemSize.Height);
        }

        public void LineLeft()
        {
            SetHorizontalOffset(HorizontalOffset - ItemSize.Width);
        }

        public void LineRight()
        {
            SetHorizontalOffset(HorizontalOffset + ItemSize.Width);
        }

        public void LineUp()
        {
            SetVerticalOffset(VerticalOffset - ItemSize.Height);
        }

        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            return new Rect();
        }

        /// <summary>
        /// The wheel scrolls one item height or width per notch through the Line methods.
        /// </summary>
        public void MouseWheelDown()
        {
            this.LineDown();
        }

        public void MouseWheelUp()
        {
            this.LineUp();
        }

        public void MouseWheelLeft()
        {
            this.LineLeft();
        }

        public void MouseWheelRight()
        {
            this.LineRight();
        }

        /// <summary>
        /// Paging moves 80% of the viewport, so part of the previous page stays in view. A
        /// 500-pixel viewport at offset 1000 pages down to 1400.
        /// </summary>
        public void PageDown()
        {
            SetVerticalOffset(VerticalOffset + m_Viewport.Height * 0.8);
        }

        public void PageUp()
        {
            SetVerticalOffset(VerticalOffset - m_Viewport.Height * 0.8);
        }

        public void PageLeft()
        {
            SetHorizontalOffset(HorizontalOffset - m_Viewport.Width * 0.8);
        }

        public void PageRight()
        {
            SetHorizontalOffset(HorizontalOffset + m_Viewport.Width * 0.8);
        }

        /// <summary>
        /// Clamps to the range 0 to extent minus viewport. NaN, negatives, or content no wider than
        /// the viewport give 0, and an offset past the end is pulled back. Extent 1000, viewport
        /// 300 and a request of 900 give 700.
        /// </summary>
        public void SetHorizontalOffset(double offset)
        {
            if (double.IsNaN(offset) || offset < 0 || m_Extent.Width <= m_Viewport.Width)
            {
                offset = 0;
            }
            else if (m_Extent.Width <= offset + m_Viewport.Width)
            {
                offset = m_Extent.Width - m_Viewport.Width;
            }

            m_Offset.X = offset;

            if (this.ScrollOwner != null)
            {
                // Makes the owner re-read offsets, extent and viewport.
                this.ScrollOwner.InvalidateScrollInfo();
            }

            // Re-measuring regenerates the realized range for the new offset. It is skipped while
            // any viewport or extent dimension is still zero, that is, before a measure has
            // produced a usable layout.
            if (m_Viewport.Width != 0 && m_Viewport.Height != 0 && m_Extent.Width != 0 && m_Extent.Height != 0)
            {
                this.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Same clamping as SetHorizontalOffset, applied to heights. This one also invalidates
        /// arrange, so children move to the new Y offset even when the measure is skipped.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
            if (double.IsNaN(offset) || offset < 0 || m_Extent.Height <= m_Viewport.Height)
            {
                offset = 0;
            }
            else if (m_Extent.Height <= offset + m_Viewport.Height)
            {
                offset = m_Extent.Height - m_Viewport.Height;
            }

            m_Offset.Y = offset;

            if (this.ScrollOwner != null)
            {
                this.ScrollOwner.InvalidateScrollInfo();
            }

            if (m_Viewport.Width != 0 && m_Viewport.Height != 0 && m_Extent.Width != 0 && m_Extent.Height != 0)
            {
                this.InvalidateMeasure();
            }
            this.InvalidateArrange();
        }

        /// <summary>
        /// 是否停止测量子项
        /// </summary>
        public bool IsStopMeasureChild
        {
            get { return m_IsStopMeasureChild; }
            set
            {
                // Reset on every assignment, so it is true only right after a false-to-true
                // change. A repeated true keeps measuring stopped but retakes the snapshot.
                isFirstStopMeasureChild = false;
                if (value)
                {
                    if(m_IsStopMeasureChild==false)
                    {
                        isFirstStopMeasureChild = true;
                    }
                    // Snapshot that MeasureOverride later scales by the change in item size.
                    originOffset = m_Offset;
                    originItemSize = ItemSize;
                }
                else
                {
                    // On release, a Render-priority dispatcher call sets the
                    // LanneliaAnimationScrollViewer's target offset to the panel's current offset
                    // along the scroll direction. IsAnimate is switched off for the assignment and
                    // then restored to its prior value.
                    if (ScrollOwner != null)
                    {
                        ScrollOwner.Dispatcher.BeginInvoke(
                        new Action(() =>
                        {
                            if (ScrollOwner is LanneliaAnimationScrollViewer)
                            {
                                LanneliaAnimationScrollViewer scrollViewer = ScrollOwner as LanneliaAnimationScrollViewer;
                                bool tmpIsAnimate = scrollViewer.IsAnimate;
                                scrollViewer.IsAnimate = false;
                                if (Orientation == Orientation.Vertical)
                                {
                                    scrollViewer.TargetVerticalOffset = m_Offset.Y;
                                }
                                else
                                {
                                    scrollViewer.TargetHorizontalOffset = m_Offset.X;
                                }
                                scrollViewer.IsAnimate = tmpIsAnimate;
                            }
                        }),
                        System.Windows.Threading.DispatcherPriority.Render, null);
                    }
                }
                // Stored last, so the check above still sees the previous value.
                m_IsStopMeasureChild = value;
            }
        }

        /// <summary>
        /// 重置布局大小
        /// </summary>
        public void InitItemSize()
        {
            // 为 0 则让系统自行分配
            m_ItemSize = new Size(0, 0);
            // A zero item size makes the next MeasureOverride re-derive it from a freshly measured
            // container.
            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.InvalidateVisual();

        }

        #endregion

        #region ILanneliaVirtualizingPanlel Members

        /// <summary>
        /// Before the first completed measure, a positive ColCount is returned as is. After that,
        /// stack mode gives 1 and an infinite viewport width gives all items; otherwise the count
        /// is viewport width over item width, floored, at least 1, and capped by the item count.
        /// With isMax only the floored width ratio is used. Width 1000, item 240 and 30 items give
        /// 4.
        /// </summary>
        public int GetItemCountPerRow(int index, bool isMax)
        {
            if (!m_IsInitSize && ColCount != null && ColCount > 0)
            {
                return (int)ColCount;
            }
            int itemCount = GetItemCount();
            int itemCountPerRow = 0;

            if (m_Viewport.Width == System.Double.PositiveInfinity)
            {
                itemCountPerRow = itemCount;
            }
            else
            {
                itemCountPerRow = IsStack ? 1 : Math.Max(1, (int)Math.Floor(this.m_Viewport.Width / ItemSize.Width));
            }
            if (isMax)
            {
                return Math.Max(1, (int)Math.Floor(this.m_Viewport.Width / ItemSize.Width));
            }
            else
            {
                return Math.Min(itemCountPerRow, itemCount);
            }

        }

        /// <summary>
        /// Returns first and last indices from GetVisibleRangeContained. Either can be -1 when
        /// nothing qualifies.
        /// </summary>
        public KeyValuePair<int, int> GetVisibleThumbnailIndex(bool isIntersect)
        {
            int minIndex = -1;
            int maxIndex = -1;
            GetVisibleRangeContained(out minIndex, out maxIndex, isIntersect);
            return new KeyValuePair<int, int>(minIndex, maxIndex);

        }

        /// <summary>
        /// Computes an item's cell in content coordinates, without the scroll offset. Vertical
        /// fills rows of GetItemCountPerRow items; horizontal fills columns of
        /// GetItemCountPerColumn items. Vertical, 4 per row, item 240x180 and index 9 give X 240, Y
        /// 360.
        /// </summary>
        public Rect GetItemRect(int index)
        {
            Size itemSize = GetItemSize();
            Rect rect = new Rect(0, 0, itemSize.Width, itemSize.Height);
            if (Orientation == Orientation.Vertical)
            {
                int cols = GetItemCountPerRow(0, false);
                rect.X = itemSize.Width * (index % cols);
                rect.Y = itemSize.Height * (index / cols);
            }
            else
            {
                int rows = GetItemCountPerColumn();
                rect.X = itemSize.Width * (index / rows);
                rect.Y = itemSize.Height * (index % rows);
            }
            return rect;
        }

        public Size GetItemSize()
        {
            return ItemSize;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Only the explicit Dispose path detaches events, drops the owner and generator
        /// references, and tells the generator to remove all containers. The flag makes later calls
        /// no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Must run while m_ItemsControl and scrollOwner are still set, because it detaches
                // through those fields.
                this.UnregisterEvent();
                this.m_ItemsControl = null;
                if (m_Generator != null)
                {
                    m_Generator.RemoveAll();
                    m_Generator = null;
                }
                if (this.ScrollOwner != null)
                {
                    this.ScrollOwner = null;
                }
            }
            disposed = true;
        }
        #endregion

        /// <summary>
        /// UI 初始化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // 获取父级
            m_ItemsControl = ItemsControl.GetItemsOwner(this);
            // Without an items owner, no events are hooked and measure and arrange take their
            // early-return paths.
            if (m_ItemsControl == null)
            {
                return;
            }
            // Only a LanneliaThumbnailViewCtrl parent sets the layout style and subscribes to size
            // and current-item changes.
            LanneliaThumbnailViewCtrl parent = m_ItemsControl as LanneliaThumbnailViewCtrl;
            if (parent == null)
            {
                return;
            }

            // 如果是换行模式
            if (parent.ThumbnailItemStyle == LanneliaThumbnailViewCtrl.ItemStyle.Wrap)
            {
                // Wrap style gives a grid; any other style stacks. A change of IsStack runs
                // OnIsStackChanged.
                this.IsStack = false;
            }
            else
            {
                this.IsStack = true;
            }

            // Both counts start at 1. GetItemCountPerRow and GetItemCountPerColumn return them
            // only until the first measure sets m_IsInitSize.
            this.RowCount = 1;
            this.ColCount = 1;

            // Width changes of the parent re-measure the panel; UnregisterEvent removes both
            // handlers.
            m_ItemsControl.SizeChanged += this.ItemsControl_SizeChanged;
            m_ItemsControl.Items.CurrentChanged += ItemsControl_CurrentChanged;
        }

        /// <summary>
        /// Adjusts InternalChildren after collection changes so visual children stay aligned with
        /// the generator's positions. Add is not handled here.
        /// </summary>
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    // Removes args.ItemUICount visual children, starting at the generator position
                    // reported for the removed or replaced items.
                    this.RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // A reset clears m_IsInitSize, so row and column counts fall back to RowCount
                    // and ColCount until the next measure.
                    m_IsInitSize = false;
                    break;
                case NotifyCollectionChangedAction.Move:
                    // A move drops the old container first, then generates one container at the
                    // new position.
                    RemoveInternalChildRange(args.OldPosition.Index, args.ItemUICount);
                    // An Offset of 0 points at an already realized child, so its visual index is
                    // Index. A non-zero Offset places the item after child Index, so it gets Index
                    // + 1.
                    int m_VisualOrder = args.Position.Offset == 0 ? args.Position.Index : args.Position.Index + 1;
                    int m_Index = m_VisualOrder;
                    {
                        if (m_Index >= 0)
                        {
                            // With allowStartAtRealizedItem true, GenerateNext may return an
                            // existing container. In that case isNewlyRealized is false and
                            // nothing is inserted.
                            using (this.GetGenerator().StartAt(args.Position, GeneratorDirection.Forward, true))
                            {
                                bool m_IsNewlyRealized;
                                UIElement child = this.GetGenerator().GenerateNext(out m_IsNewlyRealized) as UIElement;
                                if (m_IsNewlyRealized)
                                {
                                    if (this.InternalChildren.Count <= m_Index)
                                    {
                                        this.AddInternalChild(child);
                                    }
                                    else
                                    {
                                        this.InsertInternalChild(m_Index, child);
                                    }
                                    this.GetGenerator().PrepareItemContainer(child);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Before OnInitialized has found an items owner, there is nothing to virtualize.
            if (m_ItemsControl == null)
            {
                return base.MeasureOverride(constraint);
            }
            // This early return leaves viewport, extent, offsets and children as they were for
            // this one pass.
            if (m_IsStopMeasureChild && isFirstStopMeasureChild)
            {
                isFirstStopMeasureChild = false;
                return base.MeasureOverride(constraint);

            }
            #region Step1：计算面板大小
            // 获取需要布局元素的总数
            int itemCount = GetItemCount();

            // When the cell size is unknown, one container (the one at m_StartItemIndex) is
            // generated and measured against the full constraint to get it.
            if (m_ItemSize.Width == 0 || m_ItemSize.Height == 0)
            {
                // 未设置子项大小，则取第一项的子项大小
                m_ItemSize = GetLargestItemSize(constraint);
            }
            else
            {
                // When the size is known, the first child is re-measured each pass, so a change in
                // its desired size updates ItemSize.
                if (this.InternalChildren.Count > 0)
                {
                    this.InternalChildren[0].Measure(constraint);
                    if (m_ItemSize != this.InternalChildren[0].DesiredSize)
                    {
                        m_ItemSize = this.InternalChildren[0].DesiredSize;
                    }
                }
            }
            // A size that is still zero, because there are no items or the container measures
            // empty, stops layout here: no extent is computed and no children are generated.
            if (m_ItemSize.Width == 0 || m_ItemSize.Height == 0)
            {
                return base.MeasureOverride(constraint);
            }

            // 指定行数时计算需要的总列数（向上取整）
            int colCount = 1;
            // Columns come from the constraint, not the stored viewport: width over item width,
            // floored and at least 1, or every item when the width is infinite. Stack mode keeps
            // one column. Constraint 1000 and item 240 give 4.
            if (!IsStack)
            {
                colCount = constraint.Width == System.Double.PositiveInfinity
                            ? itemCount
                            : (int)Math.Floor(constraint.Width / this.ItemSize.Width);
                // 若 colCount 等于 0，则说明窗口宽度小于布局中单项的宽度
                colCount = Math.Max(1, colCount);
            }

            // 测量自身时设置返回的大小WPF要求尽量不要返回 Inifinity

            if (double.IsInfinity(constraint.Width))
            {
                // An infinite constraint would give an infinite viewport, so UserViewport supplies
                // the size instead.
                m_Viewport.Width = UserViewport.Width;
            }
            else
            {
                m_Viewport.Width = constraint.Width;
            }
            if (double.IsInfinity(constraint.Height))
            {
                m_Viewport.Height = UserViewport.Height;
            }
            else
            {
                m_Viewport.Height = constraint.Height;
            }

            // 涉及到滚动条时
            if (Orientation == Orientation.Vertical)
            {
                // Vertical: width covers the full columns and height covers the rows rounded up.
                // 30 items, 4 columns and item 240x180 give an extent of 960 by 1440 (8 rows).
                m_Extent.Width = colCount * ItemSize.Width;
                m_Extent.Height = Math.Ceiling((double)itemCount / (double)colCount) * ItemSize.Height;
            }
            else
            {
                // Horizontal: the same colCount is used as the count along Y, and the width holds
                // one item width for each of the ceiling of items over colCount.
                m_Extent.Width = Math.Ceiling((double)itemCount / (double)colCount) * ItemSize.Width;
                m_Extent.Height = colCount * ItemSize.Height;
            }
            if (this.ScrollOwner != null)
            {
                //需要修正的情况：当滚动条出现后，尺寸会瞬间发生改变，这时需要尺寸修正，否则出现瞬间发生的尺寸已经发生改变但是内容没变化的情况（横纵滚动条，防止作者的滚动条尺寸发生变化）
                if ((ScrollOwner.VerticalScrollBarVisibility == ScrollBarVisibility.Auto))
                {
                    //修正尺寸的情况1：滚动条出现的情况  注意修正的情况只有原来内容高度不足一屏，现在需要修正一个尺寸
                    if (ScrollOwner.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                    {
                        // Content is shorter than the viewport although the bar is shown. The
                        // items are re-measured with the constraint widened by the bar's width
                        // plus side margins (or the system scroll width). If the content would
                        // overflow at that size, extent height is pinned to viewport + 1. Viewport
                        // 600, 3 rows and a re-measured height of 220 give 660, so the extent
                        // becomes 601.
                        if (m_Viewport.Height > m_Extent.Height)//出现了滚动条就会导致高度比原本的少，这时就要加上滚动条的宽度，来尽量保持内容区域的大小
                        {
                            double margin = SystemParameters.ScrollWidth;
                            LanneliaAnimationScrollViewer tmp = ScrollOwner as LanneliaAnimationScrollViewer;
                            if (tmp != null && tmp.AniVerticalScrollBar != null)
                            {
                                margin = tmp.AniVerticalScrollBar.ActualWidth + tmp.AniVerticalScrollBar.Margin.Left + tmp.AniVerticalScrollBar.Margin.Right;
                            }

                            Size size = constraint;
                            size.Width += margin;
                            Size allSize = GetLargestItemSize(size);
                            double a = Math.Ceiling((double)itemCount / (double)colCount) * allSize.Height;
                            if (a > m_Viewport.Height)
                            {
                                m_Extent.Height = m_Viewport.Height + 1;
                                m_IsCorrect = true;
                            }
                        }
                    }
                    //修正尺寸的情况2：滚动条消失的情况
                    else if (m_IsCorrect == true)
                    {
                        // After a correction, the first pass with the bar hidden still reports
                        // viewport + 1 and clears the flag, so the following pass uses the
                        // computed extent.
                        m_Extent.Height = m_Viewport.Height + 1;
                        m_IsCorrect = false;
                    }
                }
                else if (ScrollOwner.HorizontalScrollBarVisibility == ScrollBarVisibility.Auto)
                {
                    //修正尺寸的情况1：滚动条出现的情况
                    if (ScrollOwner.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                    {
                        // Mirror of the vertical correction along X. The constraint height grows
                        // by the horizontal bar's height plus top and bottom margins, and an
                        // overflow pins extent width to viewport width + 1.
                        if (m_Viewport.Width > m_Extent.Width)
                        {
                            double tmpHeight = SystemParameters.ScrollHeight;
                            LanneliaAnimationScrollViewer tmp = ScrollOwner as LanneliaAnimationScrollViewer;
                            if (tmp != null && tmp.AniHorizontalScrollBar != null)
                            {
                                tmpHeight = tmp.AniHorizontalScrollBar.ActualHeight + tmp.AniHorizontalScrollBar.Margin.Top + tmp.AniHorizontalScrollBar.Margin.Bottom;
                            }

                            Size size1 = constraint;
                            size1.Height += tmpHeight;
                            Size allSize1 = GetLargestItemSize(size1);
                            double a1 = Math.Ceiling((double)itemCount / (double)colCount) * allSize1.Width;
                            if (a1 > m_Viewport.Width)
                            {
                                m_Extent.Width = m_Viewport.Width + 1;
                                m_IsCorrect = true;
                            }
                        }
                    }
                    else if (m_IsCorrect == true)
                    {
                        m_Extent.Width = m_Viewport.Width + 1;
                        m_IsCorrect = false;
                    }
                }
            }
            // From here on, GetItemCountPerRow and GetItemCountPerColumn derive counts from the
            // viewport instead of ColCount and RowCount.
            m_IsInitSize = true;
            #endregion

            #region Step2：测量子项填充内容
            if (!m_IsStopMeasureChild)
            {
                // A zero viewport, such as an infinite constraint with the default zero
                // UserViewport, leaves the children as they are.
                if (ViewportWidth > 0 && ViewportHeight > 0)
                {
                    int firstVisible = -1;
                    int lastVisible = -1;
                    // The realized range is the visible range widened by m_ExtraCount items on
                    // each side. Visible 40..59 becomes 15..84.
                    GetVisibleRange(out firstVisible, out lastVisible, m_ExtraCount);
                    m_StartItemIndex = firstVisible;
                    // Generation runs before cleanup. Cleanup maps each child back to its item
                    // index through the generator and removes those outside the same range.
                    m_EndItemIndex = lastVisible;
                    // 测量子项（添加必须显示的元素）
                    MeasureChildren(new int[] { firstVisible, lastVisible });
                    // 移除已经无效的子元素
                    CleanUpChildren(new int[] { firstVisible, lastVisible });
                }
            }
            else
            {
                Size size;
                // While stopped, only the existing children are re-measured at the current item
                // size, 2 pixels wider as in MeasureChildren. None are added or removed.
                size = new Size(ItemSize.Width + 2, ItemSize.Height);
                foreach (UIElement child in this.InternalChildren)
                {
                    child.Measure(size);
                }
            }
            // If the extent shrank below the offset, the setters clamp it back to extent minus
            // viewport (or 0) and request another measure.
            if (m_Extent.Width < m_Offset.X)
            {
                SetHorizontalOffset(m_Extent.Width);
            }
            if (m_Extent.Height < m_Offset.Y)
            {
                SetVerticalOffset(m_Extent.Height);
            }
            if (m_IsStopMeasureChild)
            {
                if (isFirstStopMeasureChild)
                {
                    isFirstStopMeasureChild = false;
                }
                else
                {
                    if (ScrollOwner != null)
                    {
                        if (ScrollOwner is LanneliaAnimationScrollViewer)
                        {
                            LanneliaAnimationScrollViewer scrollViewer = ScrollOwner as LanneliaAnimationScrollViewer;

                            if (Orientation == Orientation.Vertical)
                            {
                                // Scales the snapshot offset by the change in item size and pushes
                                // it to the scroll viewer's target. Offset 900 with height 180
                                // becoming 270 gives a weight of 1.5 and an offset of 1350.
                                double weight = ItemSize.Height / originItemSize.Height;
                                m_Offset.Y = originOffset.Y * weight;
                                scrollViewer.TargetVerticalOffset = m_Offset.Y;
                            }
                            else
                            {
                                double weight = ItemSize.Width / originItemSize.Width;
                                m_Offset.X = originOffset.X * weight;
                                scrollViewer.TargetHorizontalOffset = m_Offset.X;
                            }
                        }

                    }
                }

            }

            if (this.ScrollOwner != null)
            {
                // The owner re-reads the extent and viewport set in this pass.
                this.ScrollOwner.InvalidateScrollInfo();

            }
            #endregion
            // The desired size is the content extent, not the constraint.
            return m_Extent;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (m_ItemsControl == null)
            {
                return finalSize;
            }
            int nTotalCount = GetItemCount();
            // With no items nothing is placed, and the whole final size is claimed.
            if (nTotalCount == 0)
            {
                return finalSize;
            }
            // Items per column and per row become GetChildRect's rowCount and colCount. In grid
            // mode only colCount (items per row) sets the position.
            int itemCountPerColumn = GetItemCountPerColumn(); // 获取每列元素个数
            int itemCountPerRow = GetItemCountPerRow(0, false); // 获取每行个数
            for (int i = 0; i < this.InternalChildren.Count; i++)
            {
                // Visual child i is mapped back to its item index through the generator, because
                // InternalChildren holds only the realized window.
                int itemIndex = GetGenerator().IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                Rect itemRect = GetChildRect(itemIndex, itemCountPerColumn, itemCountPerRow);
                // Children whose index is out of range or unmapped (-1) get no Arrange call.
                if (itemRect != Rect.Empty)
                {
                    // The cell keeps its position, but its size becomes the child's own desired
                    // size. The full-viewport width that stack mode sets in GetChildRect is
                    // therefore replaced.
                    Size tmp = this.InternalChildren[i].DesiredSize;
                    itemRect.Width = tmp.Width;
                    itemRect.Height = this.InternalChildren[i].DesiredSize.Height;
                    this.InternalChildren[i].Arrange(itemRect);
                }
            }

            return finalSize;
        }

        /// <summary>
        /// 滚动条状态发生改变时执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scrollOwner_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Changes the panel's offset along the scroll direction only when the owner reports an
            // out-of-range value. In-range offsets from the owner are not copied into m_Offset
            // here.
            if (Orientation == Orientation.Vertical)
            {
                // 修正上下越界
                if (e.VerticalOffset < 0 || m_Extent.Height <= m_Viewport.Height)
                {
                    m_Offset.Y = 0;
                }
                else if (m_Extent.Height <= e.VerticalOffset + m_Viewport.Height)
                {
                    m_Offset.Y = m_Extent.Height - m_Viewport.Height;
                }
            }
            else
            {
                // 修正左右越界
                if (e.HorizontalOffset < 0 || m_Extent.Width <= m_Viewport.Width)
                {
                    m_Offset.X = 0;
                }
                else if (m_Extent.Width <= e.HorizontalOffset + m_Viewport.Width)
                {
                    m_Offset.X = m_Extent.Width - m_Viewport.Width;
                }
            }
            // Any viewport or extent change clears ItemSize, so the next measure re-measures a
            // container to find the cell size.
            if (e.ViewportWidthChange != 0 || e.ViewportHeightChange != 0 || e.ExtentWidthChange != 0 || e.ExtentHeightChange != 0)
            {
                // 内容区域大小发生改变，这时就需要重新生成了

                m_ItemSize = new Size(0, 0);
                this.InvalidateMeasure();
                this.InvalidateArrange();
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// 列表大小发生变化时执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemsControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // 列表的 Size 发生改变（大小像素上的意思） 增大增小都会执行该函数
            // 列表的宽度发生了变话会导致 列表单个项的宽度内容发生变化，因此只有当列表宽度发生变化才会影响 Measure
            if (e.WidthChanged)
            {
                // Only width affects how many columns fit. A height change alone triggers no new
                // measure here.
                this.InvalidateMeasure();
            }
        }

        private void ItemsControl_CurrentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 返回子元素生成器
        /// </summary>
        /// <returns></returns>
        protected IRecyclingItemContainerGenerator GetGenerator()
        {
            if (m_Generator == null)
            {
                // 必须要调用 Children 属性才会生成 ItemContainerGenerator
                var child = this.Children;
                // The as cast yields null if the generator does not implement
                // IRecyclingItemContainerGenerator. Dispose clears the cache, so a later call
                // fetches it again.
                m_Generator = this.ItemContainerGenerator as IRecyclingItemContainerGenerator;
            }
            return m_Generator;
        }

        /// <summary>
        /// 测量子项内容
        /// </summary>
        /// <param name="args"></param>
        private void MeasureChildren(object args)
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(m_ThisLock, ref isLock);

                int count = GetItemCount();
                // Nothing to realize without an owner or items.
                if (m_ItemsControl == null || count == 0)
                {
                    return;
                }

                // The range arrives as a two-element first/last array from MeasureOverride.
                int[] minMaxArray = args as int[];
                int min = minMaxArray[0];
                int max = minMaxArray[1];

                // -1/-1 marks an empty range, which GetVisibleRange produces only when there are
                // no items.
                if (min == -1 && max == -1)
                {
                    return;
                }

                GeneratorPosition startPos = GetGenerator().GeneratorPositionFromIndex(min);

                // Visual slot for the first item: Offset 0 means it is already child Index, and a
                // non-zero Offset means it goes right after child Index.
                int childIndex = startPos.Offset == 0 ? startPos.Index : startPos.Index + 1;
                using (GetGenerator().StartAt(startPos, GeneratorDirection.Forward, true))
                {
                    // Each step realizes or reuses one container per item in order, so childIndex
                    // tracks where the next container belongs among the visual children.
                    for (int itemIndex = min; itemIndex <= max; itemIndex++)
                    {
                        bool isNewlyRealized = false;
                        UIElement child = this.GetGenerator().GenerateNext(out isNewlyRealized) as UIElement;

                        // A null container ends generation early, and the rest of the range stays
                        // unrealized.
                        if (child == null)
                        {
                            break;
                        }
                        // 将子项插入面板的 InternalChildren 属性
                        if (isNewlyRealized)
                        {
                            // 添加新的 Container
                            if (this.InternalChildren.Count <= childIndex)
                            {
                                this.AddInternalChild(child);
                            }
                            else
                            {
                                this.InsertInternalChild(childIndex, child);
                            }
                            this.GetGenerator().PrepareItemContainer(child);
                        }
                        else if (!this.InternalChildren.Contains(child))
                        {
                            // A container that the generator reports as not new, but that is
                            // missing from the visual children, is put back at its slot and
                            // prepared again.
                            this.InsertInternalChild(childIndex, child);
                            this.GetGenerator().PrepareItemContainer(child);
                        }
                        Size size = this.ItemSize;

                        // The available size is ItemSize widened by 2 pixels: a 240x180 item is
                        // measured against 242x180.
                        Size size1 = new Size(size.Width + 2, ItemSize.Height);

                        // 创建子项（通过 UIElement.Measure()）
                        child.Measure(size1);

                        // Advanced for both new and reused containers, since each takes one visual
                        // slot.
                        ++childIndex;
                    }
                }
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(m_ThisLock);
                }
            }
        }

        /// <summary>
        /// 移除不显示的子项
        /// </summary>
        /// <param name="args"></param>
        private void CleanUpChildren(object args)
        {
            bool isLock = false;
            try
            {
                Monitor.Enter(m_ThisLock, ref isLock);

                int[] minMaxArray = args as int[];
                int min = minMaxArray[0];
                int max = minMaxArray[1];

                // Walks visual children from last to first, so removing one does not shift
                // positions still to be visited.
                for (int position = this.InternalChildren.Count - 1; position >= 0; position--)
                {
                    GeneratorPosition childGeneratorPos = new GeneratorPosition(position, 0);
                    // GeneratorPosition(position, 0) names the realized child at that visual
                    // index. The generator maps it to its item index, or -1 when it maps to no
                    // item.
                    int itemIndex = GetGenerator().IndexFromGeneratorPosition(childGeneratorPos);
                    if (itemIndex != -1)
                    {
                        if (itemIndex < min || max < itemIndex)
                        {
                            // A subclass can keep an out-of-range child by returning false from
                            // IsAvaliableRemove.
                            if (!IsAvaliableRemove(position))
                            {
                                continue;
                            }
                            // The generator entry is removed first, then the visual child at the
                            // same position.
                            GetGenerator().Remove(childGeneratorPos, 1);
                            RemoveInternalChildRange(position, 1);
                        }
                    }
                    // 移除原有的UIElement
                    if (itemIndex == -1)
                    {
                        // Children with no item mapping are removed from the panel only, without a
                        // generator call.
                        RemoveInternalChildRange(position, 1);
                    }
                }
            }
            finally
            {
                if (isLock)
                {
                    Monitor.Exit(m_ThisLock);
                }
            }
        }

        /// <summary>
        /// 预留的接口让继承者重写移除判断（判断某项是不是必须显示的）
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual bool IsAvaliableRemove(int index)
        {
            // Receives the visual child position from CleanUpChildren, not an item index. The base
            // version lets every child go.
            return true;
        }

        /// <summary>
        /// 根据是否摆放方式是否是堆栈式而采用不同的摆放方式
        /// </summary>
        /// <param name="isStack"></param>
        protected virtual void SetStackPanel(bool isStack)
        {
            // Only entering stack mode resets the counts; leaving it keeps whatever RowCount and
            // ColCount hold.
            if (isStack)
            {
                RowCount = 1;
                ColCount = 1;
            }
        }

        /// <summary>
        /// 获取子元素的个数
        /// </summary>
        /// <returns></returns>
        public virtual int GetItemCount()
        {
            // Zero without an owner or an Items collection. Being virtual, it can be overridden to
            // count differently.
            if (m_ItemsControl == null)
            {
                return 0;
            }
            else if (m_ItemsControl.Items == null)
            {
                return 0;
            }
            else
            {
                return m_ItemsControl.Items.Count;
            }
        }

        /// <summary>
        /// 根据子项的索引得到子项的位置
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <param name="rowCount"></param>
        /// <param name="colCount"></param>
        /// <returns></returns>
        private Rect GetChildRect(int itemIndex, int rowCount, int colCount)
        {
            // Indices outside 0..count-1, including -1 from an unmapped child, and non-positive
            // counts return Rect.Empty, which ArrangeOverride skips.
            if (itemIndex < 0 || itemIndex > GetItemCount() - 1)
            {
                return Rect.Empty;
            }
            if (rowCount <= 0 || colCount <= 0)
            {
                return Rect.Empty;
            }
            // Starts at the origin with ItemSize; only the position, and in stack mode one
            // dimension, changes below.
            Rect itemRect = new Rect(this.ItemSize);

            if (IsStack)
            {
                if (this.Orientation == Orientation.Vertical)
                {
                    // Vertical stack: one item per row, spanning the viewport width. Y is height
                    // times index, minus the scroll offset when an owner exists. Height 50, index
                    // 12 and offset 400 give Y 200.
                    itemRect.Width = this.ViewportWidth;
                    itemRect.X = 0;
                    if (ScrollOwner == null)
                    {
                        itemRect.Y = itemRect.Height * itemIndex;
                    }
                    else
                    {
                        itemRect.Y = (itemRect.Height * itemIndex) - m_Offset.Y;
                    }
                }
                else
                {
                    // Horizontal stack mirrors this along X, with each item as tall as the
                    // viewport.
                    itemRect.Height = this.ViewportHeight;
                    if (ScrollOwner == null)
                    {
                        itemRect.X = itemRect.Width * itemIndex;
                    }
                    else
                    {
                        itemRect.X = (itemRect.Width * itemIndex) - m_Offset.X;
                    }
                    itemRect.Y = 0;
                }
            }
            else
            {
                // 获取行列索引，根据行列索引和子项宽高计算对应的显示位置
                int rowIndex = itemIndex / colCount;
                // Grid cells run row by row. 4 columns, item 240x180, index 9 and offset 200 give
                // X 240 and Y 160.
                int colIndex = itemIndex % colCount;
                itemRect.X = itemRect.Width * colIndex;
                if (ScrollOwner == null)
                {
                    itemRect.Y = itemRect.Height * rowIndex;
                }
                else
                {

                    itemRect.Y = (itemRect.Height * rowIndex) - m_Offset.Y;
                }
            }
            return itemRect;
        }


        /// <summary>
        /// 计算每一列的子项的个数
        /// </summary>
        /// <returns></returns>
        private int GetItemCountPerColumn()
        {
            // Before the first measure, the RowCount set in OnInitialized is returned.
            if (!this.m_IsInitSize)
            {
                return (int)RowCount;
            }
            int itemCount = GetItemCount();
            int itemCountPerColumn = 0;

            if (Double.IsInfinity(this.m_Viewport.Height))
            {
                itemCountPerColumn = itemCount;
            }
            else
            {
                // Viewport height over item height, floored and at least 1, then capped by the
                // item count. Height 600, item 180 and 30 items give 3.
                itemCountPerColumn = Math.Max(1, (int)Math.Floor(this.m_Viewport.Height / this.ItemSize.Height));
            }
            return Math.Min(itemCountPerColumn, itemCount);
        }

        /// <summary>
        /// 获取显示的元素的索引
        /// </summary>
        /// <param name="firstVisibleItemIndex">第一个可视元素的索引</param>
        /// <param name="lastVisibleItemIndex">最后一个可视元素的索引</param>
        /// <param name="preLoadCount">额外生成的数据数</param>
        private void GetVisibleRange(out int firstVisibleItemIndex, out int lastVisibleItemIndex, int preLoadCount)
        {
            int itemCount = GetItemCount();
            int itemCountPerRow = GetItemCountPerRow(0, false);    // 每行显示的项数
            int itemCountPerColumn = GetItemCountPerColumn();             // 每列显示的项数

            // 根据不同显示类型计算可显示元素索引信息
            if (Orientation == Orientation.Vertical)
            {
                // 面板垂直偏移
                double fOffsetY = m_Offset.Y;
                // 面板垂直大小
                double fViewportHeight = m_Viewport.Height;

                // 与回掉函数产生了冲突这个时候需要注意，冲突的产生条件为，与偏移相关的因素与布局大小相关性不强的时候就容易发生冲突
                if (ScrollOwner == null)
                {
                    // Without an owner, UserOffset and UserViewport define the visible window, and
                    // a negative offset counts as 0.
                    fOffsetY = this.UserOffset.Y;
                    fViewportHeight = this.UserViewport.Height;
                    if (fOffsetY < 0)
                    {
                        fOffsetY = 0;
                    }
                }

                // 第一项可视Item的索引
                firstVisibleItemIndex = (int)Math.Floor(fOffsetY / this.ItemSize.Height) * itemCountPerRow;
                // 最后一项可视Item的索引
                if (Double.IsInfinity(Math.Ceiling((fOffsetY + fViewportHeight) / this.ItemSize.Height)))
                {
                    // An infinite window height makes the division infinite, so the range runs to
                    // the last item.
                    lastVisibleItemIndex = itemCount - 1;
                }
                else
                {
                    // Rows touched by the window, rounded outward, times items per row. Offset
                    // 400, viewport 600, height 180 and 4 per row give first = floor(2.22)*4 = 8
                    // and last = ceil(5.56)*4 - 1 = 23.
                    lastVisibleItemIndex = (int)Math.Ceiling((fOffsetY + fViewportHeight) / this.ItemSize.Height) * itemCountPerRow - 1;
                }
            }
            else
            {
                double fOffsetX = m_Offset.X;
                double fViewportWidth = m_Viewport.Width;

                if (ScrollOwner == null)
                {
                    fOffsetX = this.UserOffset.X;
                    fViewportWidth = this.UserViewport.Width;
                    if (fOffsetX < 0)
                    {
                        fOffsetX = 0;
                    }
                }

                // Horizontal: columns touched by the window, times items per column.
                firstVisibleItemIndex = (int)Math.Floor(fOffsetX / this.ItemSize.Width) * itemCountPerColumn;
                if (Double.IsInfinity(Math.Ceiling((fOffsetX + fViewportWidth) / this.ItemSize.Width)))
                {
                    lastVisibleItemIndex = itemCount - 1;
                }
                else
                {
                    lastVisibleItemIndex = (int)Math.Ceiling((fOffsetX + fViewportWidth) / this.ItemSize.Width) * itemCountPerColumn - 1;
                }
            }

            // 额外生成前后几个项
            int nBeforeFirstVisibleItemIndex = firstVisibleItemIndex - preLoadCount;
            firstVisibleItemIndex = firstVisibleItemIndex - preLoadCount;
            lastVisibleItemIndex = lastVisibleItemIndex + preLoadCount;
            if (nBeforeFirstVisibleItemIndex < 0)
            {
                // Pre-load that would fall before item 0 is added to the end instead, so the
                // window keeps its size near the start. First 8 minus 25 gives -17, so last grows
                // by a further 17, to 65 in the example above.
                lastVisibleItemIndex = lastVisibleItemIndex + (-nBeforeFirstVisibleItemIndex);
            }

            // 修正以防出界
            firstVisibleItemIndex = firstVisibleItemIndex < 0 ? 0 : firstVisibleItemIndex;
            lastVisibleItemIndex = itemCount <= lastVisibleItemIndex ? itemCount - 1 : lastVisibleItemIndex;
            // Clamped into 0..count-1 with first no greater than last. With no items, both become
            // -1.
            firstVisibleItemIndex = Math.Min(firstVisibleItemIndex, lastVisibleItemIndex);
        }

        /// <summary>
        /// 获取显示的元素的索引
        /// </summary>
        /// <param name="firstVisibleItemIndex">第一个可视元素的索引</param>
        /// <param name="lastVisibleItemIndex">最后一个可视元素的索引</param>
        /// <param name="isIntersect">是否包含部分显示的元素</param>
        private void GetVisibleRangeContained(out int firstVisibleItemIndex, out int lastVisibleItemIndex, bool isIntersect)
        {
            firstVisibleItemIndex = -1;
            lastVisibleItemIndex = -1;
            int itemCount = GetItemCount();
            int itemCountPerRow = GetItemCountPerRow(0, false);    // 每行显示的项数
            int itemCountPerColumn = GetItemCountPerColumn();             // 每列显示的项数

            // 根据不同显示类型计算可显示元素索引信息
            if (Orientation == Orientation.Vertical)
            {
                // 面板垂直偏移
                double fOffsetY = m_Offset.Y;
                // 面板垂直大小
                double fViewportHeight = m_Viewport.Height;

                if (ScrollOwner == null)
                {
                    fOffsetY = this.UserOffset.Y;
                    fViewportHeight = this.UserViewport.Height;
                    if (fOffsetY < 0)
                    {
                        fOffsetY = 0;
                    }
                }

                // 第一项可视Item的索引
                firstVisibleItemIndex = (int)Math.Ceiling(fOffsetY / this.ItemSize.Height) * itemCountPerRow;

                // Rounding the first row up skips a partly hidden top row: offset 400, height 180
                // and 4 per row give ceil(2.22)*4 = 12. A zero item height starts at 0 instead.
                if (this.ItemSize.Height == 0)
                {
                    firstVisibleItemIndex = 0;
                }
                // 最后一项可视Item的索引
                if (Double.IsInfinity(Math.Ceiling((fOffsetY + fViewportHeight) / this.ItemSize.Height)))
                {
                    lastVisibleItemIndex = itemCount - 1;
                }
                else if (isIntersect == true)
                {
                    // With isIntersect the last row is rounded up to include a partly visible row;
                    // without it, only whole rows count. Offset 400 plus viewport 600 over height
                    // 180 gives last 23 with it and 19 without.
                    lastVisibleItemIndex = (int)Math.Ceiling((fOffsetY + fViewportHeight) / this.ItemSize.Height) * itemCountPerRow - 1;
                }
                else
                {
                    lastVisibleItemIndex = (int)Math.Floor((fOffsetY + fViewportHeight) / this.ItemSize.Height) * itemCountPerRow - 1;
                }
            }
            else
            {
                double fOffsetX = m_Offset.X;
                double fViewportWidth = m_Viewport.Width;

                if (ScrollOwner == null)
                {
                    fOffsetX = this.UserOffset.X;
                    fViewportWidth = this.UserViewport.Width;
                    if (fOffsetX < 0)
                    {
                        fOffsetX = 0;
                    }
                }

                firstVisibleItemIndex = (int)Math.Ceiling(fOffsetX / this.ItemSize.Width) * itemCountPerColumn;
                if (this.ItemSize.Width == 0)
                {
                    firstVisibleItemIndex = 0;
                }

                if (Double.IsInfinity(Math.Ceiling((fOffsetX + fViewportWidth) / this.ItemSize.Width)))
                {
                    lastVisibleItemIndex = itemCount - 1;
                }
                else if (isIntersect == true)
                {
                    lastVisibleItemIndex = (int)Math.Ceiling((fOffsetX + fViewportWidth) / this.ItemSize.Width) * itemCountPerColumn - 1;
                }
                else
                {
                    lastVisibleItemIndex = (int)Math.Floor((fOffsetX + fViewportWidth) / this.ItemSize.Width) * itemCountPerColumn - 1;
                }
            }

            // 修正以防出界
            if (isIntersect == true)
            {
                // isIntersect also moves the first index back by one item, not one row.
                firstVisibleItemIndex = firstVisibleItemIndex - 1;
            }

            if (firstVisibleItemIndex < 0)
            {
                firstVisibleItemIndex = 0;
            }
            // A first index past the end becomes -1, while last is still clamped below, so callers
            // can receive -1 together with a valid last.
            if (firstVisibleItemIndex >= itemCount)
            {
                firstVisibleItemIndex = -1;
            }

            if (lastVisibleItemIndex < 0)
            {
                // A negative last returns -1 at once. Viewport 100 at offset 0 with height 180
                // gives 0 times n, minus 1.
                lastVisibleItemIndex = -1;
                return;

            }

            lastVisibleItemIndex = itemCount <= lastVisibleItemIndex ? itemCount - 1 : lastVisibleItemIndex;


        }

        /// <summary>
        /// 获取最大的项目大小
        /// </summary>
        /// <param name="constraint"></param>
        /// <returns></returns>
        protected Size GetLargestItemSize(Size constraint)
        {
            if (m_ItemsControl == null)
            {
                return new Size(0, 0);
            }
            int itemCount = GetItemCount();
            if (itemCount == 0)
            {
                return new Size(0, 0);
            }
            // Measures a single container, the one at m_StartItemIndex clamped into 0..count-1.
            // Despite the name, the result is that one item's desired size.
            int min = Math.Min(m_StartItemIndex, itemCount - 1);
            if (min < 0)
            {
                min = 0;
            }
            GeneratorPosition pos = GetGenerator().GeneratorPositionFromIndex(min);
            Size size;
            using (GetGenerator().StartAt(pos, GeneratorDirection.Forward, true))
            {
                bool newlyRealized = false;
                UIElement child = this.GetGenerator().GenerateNext(out newlyRealized) as UIElement;
                if (newlyRealized)
                {
                    // A newly generated container is appended at the end of the visual children
                    // rather than at its item's slot. An existing container is just measured
                    // again.
                    this.AddInternalChild(child);
                    this.GetGenerator().PrepareItemContainer(child);
                }

                // 测量大小
                child.Measure(constraint);
                // The result depends on the constraint passed in: the plain measure constraint, or
                // one widened by a scroll bar during the extent corrections.
                size = new Size(child.DesiredSize.Width, child.DesiredSize.Height);
            }
            return size;

        }

        private void UnregisterEvent()
        {
            // Detaches the handlers attached in OnInitialized and by the ScrollOwner setter for
            // the current owner.
            if (m_ItemsControl != null)
            {
                m_ItemsControl.SizeChanged -= this.ItemsControl_SizeChanged;
                m_ItemsControl.Items.CurrentChanged -= ItemsControl_CurrentChanged;
            }
            if (scrollOwner != null)
            {
                scrollOwner.ScrollChanged -= scrollOwner_ScrollChanged;

            }
        }

        private static void OnIsStackChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LanneliaVirtualizingPanel panel = d as LanneliaVirtualizingPanel;
            if (panel == null)
            {
                return;
            }

            // Forwards each IsStack change to the virtual SetStackPanel.
            bool isStack = (bool)e.NewValue;
            panel.SetStackPanel(isStack);
        }

        /// <summary>
        /// Defaults to true, so a panel without a thumbnail parent stacks its items. The metadata
        /// has no layout flags, so a change does not by itself invalidate measure.
        /// </summary>
        public static readonly DependencyProperty IsStackProperty = DependencyProperty.Register("IsStack", typeof(bool), typeof(LanneliaVirtualizingPanel), new PropertyMetadata(true, new PropertyChangedCallback(OnIsStackChanged)));
    }
}

/*
 * Lays out a vertical list of master thumbnails, each followed by its layout rows, and virtualizes
 * it: only containers for master items near the viewport are generated, measured and arranged,
 * while layout rows are sized and placed by arithmetic. Items are addressed by a flattened index
 * (a master, then its layouts, then the next master), which GetMasterIndex, GetItemAt and the
 * range helpers convert for the generator, since the generator only knows master items.
 * MeasureOverride derives one cached master size and one layout-row size from a single measured
 * container and builds the extent from them; ArrangeOverride then picks the visible range plus a
 * preload margin, realizes and cleans up containers, and places each at its computed offset.
 * Scrolling goes through IScrollInfo with offsets clamped to the extent, and a stop-measure mode
 * freezes the offset and later rescales it when the extent changes. Code that adds, removes,
 * measures or arranges children takes one shared lock object.
 */
#region Using Directives

using Hsl.Controls.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Threading;

#endregion Using Directives

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// 页面
    /// </summary>
    internal class HslThumbnailTreeViewCtrlVirtualizingPanel : VirtualizingPanel, IHslThumbnailPanel, IScrollInfo, IDisposable
    {
        #region 成员变量

        /// <summary>
        /// Cached from the owner's container generator on first use by GetGenerator; it maps
        /// master-item indices to container positions among the realized children.
        /// </summary>
        private IRecyclingItemContainerGenerator m_Generator;
        /// <summary>
        /// The ItemsControl that owns this panel, found in OnInitialized; its Items are the master
        /// items, and while it is null measure falls back to the base panel.
        /// </summary>
        private ItemsControl m_ItemsControl;
        /// <summary>
        /// Number of extra flattened items realized before and after the visible range in
        /// ArrangeOverride, so nearby containers exist before they scroll into view.
        /// </summary>
        private const int m_ExtraCount = 25;
        /// <summary>
        /// Supplies ListItemMargin; its top plus bottom is added as spacing around master items in
        /// the offset, rect and extent calculations.
        /// </summary>
        private HslThumbnailMasterItemMargin m_Margin;
        /// <summary>
        /// While true, SetHorizontalOffset and SetVerticalOffset discard requests, and
        /// MeasureOverride rescales the offset from OriginOffset and OriginExtent.
        /// </summary>
        private bool m_IsStopMeasureChild;
        /// <summary>
        /// Set when IsStopMeasureChild turns on from off; the next MeasureOverride consumes it and
        /// returns the base measure without touching extent or children.
        /// </summary>
        private bool m_IsFirstStopMeasureChild;
        /// <summary>
        /// Flattened range last computed in ArrangeOverride, including the preload margin;
        /// GetItemsSize also reads the start as the generator index at which to produce a container
        /// when none is realized.
        /// </summary>
        private int m_StartItemIndex;
        private int m_EndItemIndex;
        /// <summary>
        /// Records that the extent was forced one unit past the viewport to keep an auto vertical
        /// scroll bar visible; the next measure with the bar hidden applies the same extent once
        /// and clears it.
        /// </summary>
        private bool m_IsCorrect;
        private bool disposed;
        /// <summary>
        /// Lock taken around the code that adds, removes, measures or arranges InternalChildren.
        /// </summary>
        private object m_ThisLock = new object();
        /// <summary>
        /// Current scroll offset in unscrolled panel coordinates; GetMasterItemOffset subtracts its
        /// Y from each master position.
        /// </summary>
        private Point m_Offset = new Point(0, 0);
        /// <summary>
        /// Viewport and extent reported through IScrollInfo; both are set in MeasureOverride, where
        /// the extent width is always made equal to the viewport width.
        /// </summary>
        private Size m_Viewport = new Size(0, 0);
        private Size m_Extent = new Size(0, 0);
        /// <summary>
        /// Offset and extent captured whenever IsStopMeasureChild is set to true; MeasureOverride
        /// scales the offset by the ratio of the new extent height to this extent height.
        /// </summary>
        private Point OriginOffset = new Point(0, 0);
        private Size OriginExtent = new Size(0, 0);
        /// <summary>
        /// Cached size of one master thumbnail (container width, content height) and of one layout
        /// row; zero in either dimension means not yet measured, and several resets set them back
        /// to zero to force GetItemsSize to run again.
        /// </summary>
        private Size m_MasterItemSize = new Size(0, 0);
        private Size m_LayoutItemSize = new Size(0, 0);

        /// <summary>
        /// 用户视口
        /// </summary>
        public Size UserViewport = new Size(0, 0);
        /// <summary>
        /// 用户偏移
        /// </summary>
        public Point UserOffset = new Point(0, 0);

        #endregion 成员变量

        /// <summary>
        /// 构造函数
        /// </summary>
        public HslThumbnailTreeViewCtrlVirtualizingPanel()
        {
            // The measure and arrange arithmetic places items along Y only, matching this vertical
            // setting.
            Orientation = Orientation.Vertical;
            UserViewport = new Size(0, 0);
            UserOffset = new Point(0, 0);
            m_Margin = new HslThumbnailMasterItemMargin();
        }

        #region IDisposable Support

        /// <summary>
        /// 处置
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 处置
        /// </summary>
        /// <param name="disposing">释放托管资源</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call returns here, so events are unsubscribed and the generator emptied
            // only once.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // Handlers are removed before m_ItemsControl is cleared, because UnregisterEvent
                // needs that reference to reach the SizeChanged and ItemsChanged events.
                UnregisterEvent();

                if (m_ItemsControl != null)
                {
                    m_ItemsControl = null;
                }

                if (m_Generator != null)
                {
                    // Releases every realized container from the generator before the cached
                    // reference is dropped.
                    m_Generator.RemoveAll();
                    m_Generator = null;
                }

                if (ScrollOwner != null)
                {
                    ScrollOwner = null;
                }
            }
            disposed = true;
        }

        #endregion IDisposable Support

        #region Windows Member - 3

        /// <summary>
        /// 滚动视图
        /// </summary>
        private ScrollViewer scrollOwner;
        /// <summary>
        /// 滚动视图
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get
            {
                return scrollOwner;
            }
            set
            {
                // Each non-null assignment adds the ScrollChanged handler; UnregisterEvent removes
                // it from whichever owner is held at that time.
                scrollOwner = value;

                if (scrollOwner != null)
                {
                    scrollOwner.ScrollChanged += scrollOwner_ScrollChanged;
                }
            }
        }

        /// <summary>
        /// 是否可水平滚动
        /// </summary>
        public bool CanHorizontallyScroll { get; set; }
        /// <summary>
        /// 是否可垂直滚动
        /// </summary>
        public bool CanVerticallyScroll { get; set; }

        /// <summary>
        /// 滚动水平偏移
        /// </summary>
        public double HorizontalOffset
        {
            get
            {
                return m_Offset.X;
            }
        }

        /// <summary>
        /// 滚动垂直偏移
        /// </summary>
        public double VerticalOffset
        {
            get
            {
                return m_Offset.Y;
            }
        }

        /// <summary>
        /// 高度值
        /// </summary>
        public double ViewportHeight
        {
            get
            {
                return m_Viewport.Height;
            }
        }

        /// <summary>
        /// 宽度值
        /// </summary>
        public double ViewportWidth
        {
            get
            {
                return m_Viewport.Width;
            }
        }

        /// <summary>
        /// 高度值
        /// </summary>
        public double ExtentHeight
        {
            get
            {
                return m_Extent.Height;
            }
        }

        /// <summary>
        /// 宽度值
        /// </summary>
        public double ExtentWidth
        {
            get
            {
                return m_Extent.Width;
            }
        }

        public void LineDown()
        {
            // A line step is one master thumbnail height, so while the cached height is 0 the line
            // methods do not move the view.
            SetVerticalOffset(VerticalOffset + m_MasterItemSize.Height);
        }

        public void LineLeft()
        {
            // Horizontal line steps use the master width; since the extent width equals the
            // viewport width, SetHorizontalOffset settles them at 0.
            SetHorizontalOffset(HorizontalOffset - m_MasterItemSize.Width);
        }

        public void LineRight()
        {
            SetHorizontalOffset(HorizontalOffset + m_MasterItemSize.Width);
        }

        public void LineUp()
        {
            SetVerticalOffset(VerticalOffset - m_MasterItemSize.Height);
        }

        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            return new Rect();
        }

        public void MouseWheelDown()
        {
            // Each wheel notch scrolls one line, that is one master height.
            LineDown();
        }

        public void MouseWheelUp()
        {
            LineUp();
        }

        public void MouseWheelLeft()
        {
            LineLeft();
        }

        public void MouseWheelRight()
        {
            LineRight();
        }

        public void PageDown()
        {
            // A page step is 80 percent of the viewport, leaving part of the previous page in
            // view; a 500-high viewport moves 400.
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

        public void SetHorizontalOffset(double offset)
        {
            // NaN, negative offsets and content that fits the viewport all collapse to 0;
            // otherwise the offset is capped at extent minus viewport.
            if (double.IsNaN(offset) || offset < 0 || m_Extent.Width <= m_Viewport.Width)
            {
                offset = 0.0;
            }
            else if (m_Extent.Width <= offset + m_Viewport.Width)
            {
                offset = m_Extent.Width - m_Viewport.Width;
            }

            var isChange = false;
            // While measuring is stopped the request is discarded entirely, not stored for later.
            if (!m_IsStopMeasureChild)
            {
                // Invalidation happens only when the rounded difference is above 0; Math.Round
                // rounds 0.5 to 0, so a move from 100 to 100.4 or 100.5 is stored but does not
                // start a new layout.
                if (Math.Round(Math.Abs(m_Offset.X - offset)) > 0)
                {
                    isChange = true;
                }

                m_Offset.X = offset;
            }
            else
            {
                return;
            }

            if (isChange)
            {
                if (ScrollOwner != null)
                {
                    ScrollOwner.InvalidateScrollInfo();
                }
                InvalidateArrange();
                InvalidateMeasure();
            }
        }

        public void SetVerticalOffset(double offset)
        {
            // Clamps to the range 0 to extent minus viewport; with extent 2000 and viewport 500, a
            // request of 1800 becomes 1500.
            if (double.IsNaN(offset) || offset < 0 || m_Extent.Height <= m_Viewport.Height)
            {
                offset = 0.0;
            }
            else if (m_Extent.Height <= offset + m_Viewport.Height)
            {
                offset = m_Extent.Height - m_Viewport.Height;
            }

            var isChange = false;
            // Same stop-measure and rounded-change rules as SetHorizontalOffset.
            if (!m_IsStopMeasureChild)
            {
                if (Math.Round(Math.Abs(m_Offset.Y - offset)) > 0)
                {
                    isChange = true;
                }

                m_Offset.Y = offset;
            }
            else
            {
                return;
            }

            if (isChange)
            {
                if (ScrollOwner != null)
                {
                    ScrollOwner.InvalidateScrollInfo();
                }
                // Children are positioned relative to m_Offset.Y in ArrangeOverride, so a real
                // change must re-run layout to move them and realize the newly visible range.
                InvalidateArrange();
                InvalidateMeasure();
            }
        }

        public bool IsStopMeasureChild
        {
            get
            {
                return m_IsStopMeasureChild;
            }
            set
            {
                // The first-pass flag is cleared on every set and raised again only on a
                // false-to-true transition, so setting true twice in a row does not make
                // MeasureOverride skip a second pass.
                m_IsFirstStopMeasureChild = false;
                if (value)
                {
                    if (m_IsStopMeasureChild != true)
                    {
                        // 第一次
                        m_IsFirstStopMeasureChild = true;
                    }
                    // The snapshot is retaken on every true assignment, even when measuring is
                    // already stopped.
                    OriginOffset = m_Offset;
                    OriginExtent = m_Extent;
                }
                else if (ScrollOwner != null)
                {
                    // When measuring resumes, the animated viewer's target is synced to the
                    // current offset in a callback queued at Render priority; IsAnimate is
                    // switched off around the assignment so the viewer jumps instead of animating,
                    // and m_Offset.Y is read when the callback runs, not when it is queued.
                    ScrollOwner.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (ScrollOwner is HslAnimationScrollViewer)
                        {
                            var sender = ScrollOwner as HslAnimationScrollViewer;
                            var isAnimate = sender.IsAnimate;
                            sender.IsAnimate = false;
                            sender.TargetVerticalOffset = m_Offset.Y;
                            sender.IsAnimate = isAnimate;
                        }
                    }), DispatcherPriority.Render);
                }

                m_IsStopMeasureChild = value;
            }
        }
        #endregion Windows Member

        #region HslObjectMouldPageNavigator - 6

        /// <summary>
        /// 排序
        /// </summary>
        public Orientation Orientation { get; set; }

        public void InitItemSize()
        {
            // Clears both cached sizes so the next MeasureOverride calls GetItemsSize and rebuilds
            // the extent from a freshly measured container.
            m_MasterItemSize = new Size(0, 0);
            m_LayoutItemSize = new Size(0, 0);
            InvalidateMeasure();
            InvalidateArrange();
            InvalidateVisual();
        }

        /// <summary>
        /// 获取对象数量（单行）
        /// </summary>
        /// <param name="index">序号（基于0）</param>
        /// <param name="isMax">是否为最大（序号 - 1）</param>
        /// <returns>对象数量</returns>
        public int GetItemCountPerRow(int index, bool isMax)
        {
            // Each row holds a single thumbnail in this panel, whatever the index.
            return 1;
        }

        /// <summary>
        /// 相交元素
        /// </summary>
        /// <param name="isIntersect">是否相交</param>
        /// <returns>第一个键，最后一个键</returns>
        public KeyValuePair<int, int> GetVisibleThumbnailIndex(bool isIntersect)
        {
            int firstVisibleItemIndex = -1;
            int lastVisibleItemIndex = -1;
            // Uses the contained range without the preload margin; with isIntersect true the last
            // index is the last item still intersecting the viewport, otherwise the last one fully
            // inside. The first index stays -1 when no item lies fully inside the viewport.
            GetVisibleRangeContained(out firstVisibleItemIndex, out lastVisibleItemIndex, isIntersect);
            return new KeyValuePair<int, int>(firstVisibleItemIndex, lastVisibleItemIndex);
        }

        /// <summary>
        /// Walks the flattened list adding heights to find one item's rectangle in unscrolled
        /// coordinates; layout rows use m_LayoutItemSize, masters use m_MasterItemSize plus the
        /// margin before every master but the first. With master 100, layout 40 and margin 10,
        /// index 0 is at Y 0, its layout at 100 and the next master at 100 + 40 + 10 = 150. An
        /// out-of-range index gives an empty rect, and items of unknown size are skipped without
        /// advancing Y.
        /// </summary>
        public Rect GetItemRect(int itemIndex)
        {
            Rect rect = new Rect(0, 0, 0, 0);
            int count = GetItemCount();
            if (itemIndex < 0 || itemIndex >= count)
            {
                return rect;
            }

            for (int nIndex = 0; nIndex < count; nIndex++)
            {
                HslThumbnailTreeItem data = GetItemAt(nIndex);
                if (data == null)
                {
                    continue;
                }
                double y = 0.0;
                if (data.IsLayout)
                {
                    if (m_LayoutItemSize.Width == 0 || m_LayoutItemSize.Height == 0)
                    {
                        continue;
                    }
                    rect.Width = m_LayoutItemSize.Width;
                    rect.Height = m_LayoutItemSize.Height;
                    y = m_LayoutItemSize.Height;
                }
                else
                {
                    if (m_MasterItemSize.Width == 0 || m_MasterItemSize.Height == 0)
                    {
                        continue;
                    }
                    rect.Width = m_MasterItemSize.Width;
                    rect.Height = m_MasterItemSize.Height;
                    y = m_MasterItemSize.Height;
                    if (nIndex != 0)
                    {
                        rect.Y += m_Margin.ListItemMargin.Top + m_Margin.ListItemMargin.Bottom;
                    }
                }

                if (nIndex == itemIndex)
                {
                    break;
                }

                rect.Y += y;
            }

            return rect;
        }

        public Size GetItemSize()
        {
            return GetItemSize(false);
        }

        /// <summary>
        /// isSubItem selects the layout-row size, otherwise the master size; both are zero until
        /// MeasureOverride has measured a container.
        /// </summary>
        public Size GetItemSize(bool isSubItem)
        {
            if (isSubItem)
            {
                return m_LayoutItemSize;
            }

            return m_MasterItemSize;
        }

        #endregion HslObjectMouldPageNavigator Member

        #region ItemsControl或VirtualizingPanel

        private void scrollOwner_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (sender == null || e == null)
            {
                return;
            }

            // Only out-of-range offsets are corrected here: a negative offset or content that fits
            // sets 0, and an offset past the end is capped at extent minus viewport; in-range
            // offsets from the event are not copied into m_Offset.
            if (e.VerticalOffset < 0 || m_Extent.Height <= m_Viewport.Height)
            {
                m_Offset.Y = 0.0;
            }
            else if (m_Extent.Height <= e.VerticalOffset + m_Viewport.Height)
            {
                m_Offset.Y = m_Extent.Height - m_Viewport.Height;
            }

            // Any viewport or extent change drops the cached sizes, because the container is
            // measured against the available width; the next measure re-measures one through
            // GetItemsSize.
            if ((e.ViewportWidthChange != 0) || (e.ViewportHeightChange != 0) ||
                (e.ExtentWidthChange != 0) || (e.ExtentHeightChange != 0))
            {
                m_LayoutItemSize = new Size(0, 0);
                m_MasterItemSize = new Size(0, 0);
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
        }

        private void ItemsControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender == null || e == null)
            {
                return;
            }

            // Only width changes trigger a new measure, since item sizes are derived from the
            // width constraint.
            if (e.WidthChanged)
            {
                InvalidateMeasure();
            }
        }

        private void ItemsControl_ItemsChanged(object sender, System.Windows.Controls.Primitives.ItemsChangedEventArgs args)
        {
            if (sender == null || args == null)
            {
                return;
            }

            var generator = GetGenerator();
            if (generator == null)
            {
                return;
            }

            lock (m_ThisLock)
            {
                // Converts the generator position to a child slot: offset 0 means the item itself
                // is realized at Index, a non-zero offset means the slot after the realized
                // container at Index.
                int index = (args.Position.Offset == 0) ? args.Position.Index :
                    (args.Position.Index + 1);

                switch (args.Action)
                {
                    // Replace and Remove only drop the UI children; generating any needed
                    // container is left to MeasureChildren when the range is next realized.
                    case NotifyCollectionChangedAction.Replace:
                    case NotifyCollectionChangedAction.Remove:
                        {
                            RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                            break;
                        }

                    // Move removes the children at the old position and, when the new slot is
                    // valid, generates the container at the new position and inserts it there,
                    // appending when the slot is past the current children.
                    case NotifyCollectionChangedAction.Move:
                        {
                            RemoveInternalChildRange(args.OldPosition.Index, args.ItemUICount);
                            if (index >= 0)
                            {
                                using (generator.StartAt(args.Position, GeneratorDirection.Forward, true))
                                {
                                    bool isNewlyRealized = false;
                                    UIElement child = generator.GenerateNext(out isNewlyRealized) as UIElement;
                                    if (isNewlyRealized)
                                    {
                                        if (InternalChildren.Count <= index)
                                        {
                                            AddInternalChild(child);
                                        }
                                        else
                                        {
                                            InsertInternalChild(index, child);
                                        }
                                        generator.PrepareItemContainer(child);
                                    }
                                }
                            }
                            break;
                        }

                    // Other actions, such as Add and Reset, change no children here.
                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // The owner is looked up once here; without it MeasureOverride falls back to the base
            // measure and GetGenerator returns null, so ArrangeOverride places nothing.
            m_ItemsControl = ItemsControl.GetItemsOwner(this);
            if (m_ItemsControl != null)
            {
                m_ItemsControl.SizeChanged += ItemsControl_SizeChanged;
                if (m_ItemsControl.ItemContainerGenerator != null)
                {
                    m_ItemsControl.ItemContainerGenerator.ItemsChanged += ItemsControl_ItemsChanged;
                }
            }
        }

        /// <summary>
        /// 度量
        /// </summary>
        /// <param name="constraint"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size constraint)
        {
            if (m_ItemsControl == null)
            {
                return base.MeasureOverride(constraint);
            }

            // The first measure after measuring is stopped returns the base result and leaves
            // extent, viewport and children untouched; the flag is consumed so later passes run
            // the code below.
            if (m_IsStopMeasureChild && m_IsFirstStopMeasureChild)
            {
                m_IsFirstStopMeasureChild = false;

                return base.MeasureOverride(constraint);
            }


            var childCollection = GetMasterItems();
            if (childCollection == null)
            {
                return base.MeasureOverride(constraint);
            }

            // The difference is the total number of layout rows across all masters.
            int masterCount = childCollection.Count;
            int layoutCount = GetItemCount() - masterCount;
            // Layout is virtualized only when there is at least one slide. Otherwise the base
            // measure is used and no extent is computed here.
            if (masterCount <= 0)
            {
                return base.MeasureOverride(constraint);
            }

            // 计算子元素大小
            if (m_MasterItemSize.Width == 0
                || m_MasterItemSize.Height == 0
                || ((layoutCount > 0) && (m_LayoutItemSize.Width == 0 || m_LayoutItemSize.Height == 0)))
            {
                // Sizes are measured only when unknown: the master size is missing, or layout rows
                // exist and their size is missing; if no container can be measured, the base
                // measure is returned.
                if (GetItemsSize(out m_MasterItemSize, out m_LayoutItemSize, constraint) == false)
                {
                    return base.MeasureOverride(constraint);
                }
            }

            // After measuring, a zero master size, or a zero layout size while layout rows exist,
            // still means the extent cannot be computed.
            if (m_MasterItemSize.Width == 0 || m_MasterItemSize.Height == 0)
            {
                return base.MeasureOverride(constraint);
            }

            if (m_LayoutItemSize.Width == 0 || m_LayoutItemSize.Height == 0)
            {
                if (layoutCount > 0)
                {
                    return base.MeasureOverride(constraint);
                }
            }

            // An infinite constraint is replaced by UserViewport, so an unbounded layout depends
            // on that field being set.
            if (double.IsInfinity(constraint.Width))
            {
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

            // With extent width equal to viewport width there is no horizontal scroll range.
            m_Extent.Width = m_Viewport.Width;
            var marginHeightTotal = 0.0;
            if (m_Margin != null)
            {
                // The margin is counted once per master; 3 masters of height 100, 5 layout rows of
                // height 40 and a margin of 5 + 5 give 300 + 200 + 30 = 530.
                marginHeightTotal = (m_Margin.ListItemMargin.Top + m_Margin.ListItemMargin.Bottom) * masterCount;
            }

            m_Extent.Height = masterCount * m_MasterItemSize.Height + layoutCount * m_LayoutItemSize.Height + marginHeightTotal;

            // When an auto vertical bar is showing but the content now fits, items are re-measured
            // as if the bar were gone (width plus the bar width, taken from the animated viewer's
            // bar when present); if the content would then overflow again, the extent is set one
            // unit past the viewport so the bar stays and the layout does not flip between the two
            // states.
            if (ScrollOwner != null && ScrollOwner.VerticalScrollBarVisibility == ScrollBarVisibility.Auto)
            {
                if (ScrollOwner.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                {
                    if (m_Viewport.Height >= m_Extent.Height)
                    {
                        double scrollWidth = SystemParameters.ScrollWidth;
                        HslAnimationScrollViewer tScrollOwner = ScrollOwner as HslAnimationScrollViewer;
                        if (tScrollOwner != null && tScrollOwner.AniVerticalScrollBar != null)
                        {
                            scrollWidth = tScrollOwner.AniVerticalScrollBar.ActualWidth + tScrollOwner.AniVerticalScrollBar.Margin.Left + tScrollOwner.AniVerticalScrollBar.Margin.Right;
                        }

                        Size newConstraint = constraint;
                        newConstraint.Width += scrollWidth;
                        Size masterItemSize = new Size(0, 0);
                        Size layoutItemSize = new Size(0, 0);
                        GetItemsSize(out masterItemSize, out layoutItemSize, newConstraint);
                        if ((masterCount * masterItemSize.Height + layoutCount * layoutItemSize.Height + marginHeightTotal) > m_Viewport.Height)
                        {
                            m_Extent.Height = m_Viewport.Height + 1;
                            m_IsCorrect = true;
                        }
                    }
                }
                else if (m_IsCorrect)
                {
                    // On the next pass with the bar not visible, the forced extent is applied once
                    // more and the flag cleared, after which the real extent is used.
                    m_Extent.Height = m_Viewport.Height + 1;
                    m_IsCorrect = false;
                }
            }

            // Each realized child is measured at the master width with unbounded height, so each
            // container takes its natural height including its layout rows.
            Size size = new Size(m_MasterItemSize.Width, double.PositiveInfinity);
            lock(m_ThisLock)
            {
                foreach (UIElement internalChild in InternalChildren)
                {
                    internalChild.Measure(size);
                }
            }

            // If the extent shrank below the current offset, the setters clamp it back; the
            // horizontal one always ends at 0 because extent width equals viewport width.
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
                if (m_IsFirstStopMeasureChild)
                {
                    // 第一次 停止度量子元素
                    m_IsFirstStopMeasureChild = false;
                }
                else if(ScrollOwner != null && ScrollOwner is HslAnimationScrollViewer)
                {
                    // 第二次 重新计算TargetVerticalOffset

                    var sender = ScrollOwner as HslAnimationScrollViewer;
                    var isAnimate = sender.IsAnimate;
                    sender.IsAnimate = false;

                    // The frozen offset is scaled by how much the extent height changed since the
                    // snapshot; offset 400 of extent 2000 becomes 600 when the extent grows to
                    // 3000. A zero original extent gives scale 0 and offset 0.
                    var heightScale = OriginExtent.Height == 0 ? 0 : (m_Extent.Height/OriginExtent.Height);
                    m_Offset.Y = OriginOffset.Y * heightScale;

                    if (m_Extent.Height < m_Viewport.Height)
                    {
                        m_Offset.Y = 0;//可以显示全部（不滚动）
                    }
                    else if (m_Extent.Height < m_Offset.Y)
                    {
                        m_Offset.Y = m_Extent.Height;//超出下界（全部滚动）
                    }
                    else if (m_Extent.Height - m_Offset.Y < m_Viewport.Height)
                    {
                        m_Offset.Y = m_Extent.Height - m_Viewport.Height;//可滚动但已到下界
                    }


                    // Animation is off for this assignment so the viewer jumps to the rescaled
                    // offset; its previous IsAnimate value is restored right after.
                    sender.TargetVerticalOffset = m_Offset.Y;

                    sender.IsAnimate = isAnimate;
                }
            }

            if (ScrollOwner != null)
            {
                ScrollOwner.InvalidateScrollInfo();
            }

            // The extent is returned as the desired size, so the panel asks for the full
            // scrollable height.
            return m_Extent;
        }

        /// <summary>
        /// 排列
        /// </summary>
        /// <param name="finalSize"></param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var generator = GetGenerator();
            if (generator == null)
            {
                return finalSize;
            }

            int itemCount = GetItemCount();
            if (itemCount <= 0)
            {
                return finalSize;
            }

            // Realization needs a known viewport, so before the first full measure only children
            // already in the panel are arranged.
            if (ViewportWidth > 0 && ViewportHeight > 0)
            {
                // The range is in flattened indices, padded by m_ExtraCount; MeasureChildren and
                // CleanUpChildren convert it to master indices themselves.
                GetVisibleRange(out m_StartItemIndex, out m_EndItemIndex, m_ExtraCount);

                if ((m_StartItemIndex >= 0) && (m_EndItemIndex >= 0))
                {
                    // New containers are generated and measured before those outside the padded
                    // master range are removed, so after both calls the children cover that range.
                    MeasureChildren(m_StartItemIndex, m_EndItemIndex);
                    CleanUpChildren(m_StartItemIndex, m_EndItemIndex);
                }
            }

            lock (m_ThisLock)
            {
                for (int itemIndex = 0; itemIndex < InternalChildren.Count; itemIndex++)
                {
                    // Each child's master index comes from its generator position and its Y from
                    // GetMasterItemOffset, which already subtracts the scroll offset; X is always
                    // 0 and the size is the child's desired size. Children whose index is not
                    // found get NaN and are left unarranged.
                    int masterIndex = generator.IndexFromGeneratorPosition(new GeneratorPosition(itemIndex, 0));
                    double offset = GetMasterItemOffset(masterIndex);
                    if (!double.IsNaN(offset))
                    {
                        Rect rect = new Rect(0, offset, 0, 0);
                        rect.Width = InternalChildren[itemIndex].DesiredSize.Width;
                        rect.Height = InternalChildren[itemIndex].DesiredSize.Height;
                        InternalChildren[itemIndex].Arrange(rect);
                    }
                }
            }

            return finalSize;
        }

        /// <summary>
        /// 注销
        /// </summary>
        private void UnregisterEvent()
        {
            // Mirrors the subscriptions made in the ScrollOwner setter and OnInitialized.
            if (scrollOwner != null)
            {
                scrollOwner.ScrollChanged -= scrollOwner_ScrollChanged;
            }

            if (m_ItemsControl != null)
            {
                m_ItemsControl.SizeChanged -= ItemsControl_SizeChanged;

                if (m_ItemsControl.ItemContainerGenerator != null)
                {
                    m_ItemsControl.ItemContainerGenerator.ItemsChanged -= ItemsControl_ItemsChanged;
                }
            }
        }

        #endregion ItemsControl或VirtualizingPanel

        #region 辅助方法

        /// <summary>
        /// Realizes and measures containers for every master touched by a flattened range. With
        /// masters having 2, 0 and 3 layouts, flattened range 2 to 4 maps to masters 0 through 2,
        /// because index 2 is a layout row of master 0 and index 4 is master 2.
        /// </summary>
        private void MeasureChildren(int startItemIndex, int endItemIndex)
        {
            lock(m_ThisLock)
            {
                if (InternalChildren == null)
                {
                    return;
                }

                var generator = GetGenerator();
                if (generator == null)
                {
                    return;
                }

                int firstVisibleMasterIndex = GetMasterIndex(startItemIndex);
                int lastVisibleMasterIndex = GetMasterIndex(endItemIndex);
                if (lastVisibleMasterIndex < 0)
                {
                    return;
                }

                // A start that maps to no master is clamped to the first master, but an unmappable
                // end stops here with nothing realized.
                if (firstVisibleMasterIndex < 0)
                {
                    firstVisibleMasterIndex = 0;
                }

                GeneratorPosition generatorPosition = generator.GeneratorPositionFromIndex(firstVisibleMasterIndex);
                // The child slot for the first master is its own slot when realized, or the slot
                // after the preceding realized container; generation then walks forward one slot
                // per master.
                int childIndex = (generatorPosition.Offset == 0) ? generatorPosition.Index : (generatorPosition.Index + 1);
                if (childIndex < 0)
                {
                    return;
                }

                using (generator.StartAt(generatorPosition, GeneratorDirection.Forward, true))
                {
                    for (int masterIndex = firstVisibleMasterIndex;
                        masterIndex <= lastVisibleMasterIndex;
                        ++masterIndex, ++childIndex)
                    {
                        var isNewlyRealized = false;
                        UIElement child = generator.GenerateNext(out isNewlyRealized) as UIElement;
                        // Generation stops at the first null container, leaving later masters
                        // unrealized for this pass.
                        if (child == null)
                        {
                            return;
                        }

                        // A new container is inserted at its slot (or appended past the end) and
                        // prepared; a recycled container known to the generator but not in the
                        // panel is put back at the slot. Inserting at the running slot keeps the
                        // children in master order.
                        if (isNewlyRealized)
                        {
                            if (InternalChildren.Count <= childIndex)
                            {
                                AddInternalChild(child);
                            }
                            else
                            {
                                InsertInternalChild(childIndex, child);
                            }
                            generator.PrepareItemContainer(child);
                        }
                        else if(!InternalChildren.Contains(child))
                        {
                            InsertInternalChild(childIndex, child);
                            generator.PrepareItemContainer(child);
                        }

                        Size childConstraint = new Size(m_MasterItemSize.Width, double.PositiveInfinity);
                        child.Measure(childConstraint);
                    }
                }
            }
        }

        private void CleanUpChildren(int startItemIndex, int endItemIndex)
        {
            lock (m_ThisLock)
            {
                if (InternalChildren == null)
                {
                    return;
                }

                var generator = GetGenerator();
                if (generator == null)
                {
                    return;
                }

                int firstVisibleMasterIndex = GetMasterIndex(startItemIndex);
                int lastVisibleMasterIndex = GetMasterIndex(endItemIndex);
                if (lastVisibleMasterIndex < 0)
                {
                    return;
                }

                if (firstVisibleMasterIndex < 0)
                {
                    firstVisibleMasterIndex = 0;
                }

                // Walking backwards keeps the indices of children not yet visited valid while
                // children are removed.
                for (int itemIndex = InternalChildren.Count - 1; itemIndex >= 0; itemIndex--)
                {
                    GeneratorPosition generatorPosition = new GeneratorPosition(itemIndex, 0);
                    int masterIndex = generator.IndexFromGeneratorPosition(generatorPosition);

                    if (masterIndex != -1)
                    {
                        // Containers outside the padded master range are removed from the
                        // generator and from the panel.
                        if ((masterIndex < firstVisibleMasterIndex) || (lastVisibleMasterIndex < masterIndex))
                        {
                            generator.Remove(generatorPosition, 1);
                            RemoveInternalChildRange(itemIndex, 1);
                        }
                    }
                    else if (masterIndex == -1)
                    {
                        // A child with no item behind it is removed from the panel only, since the
                        // generator has no entry for it.
                        RemoveInternalChildRange(itemIndex, 1);
                    }
                }
            }
        }

        /// <summary>
        /// 获取全部子对象个数（主对象和布局子对象）
        /// </summary>
        /// <returns>子对象个数</returns>
        private int GetItemCount()
        {
            var masterItems = GetMasterItems();
            if (masterItems == null)
            {
                return 0;
            }

            // One per master plus the size of each master's Layouts; null masters or null Layouts
            // add no layout rows.
            int itemCount = masterItems.Count;
            foreach (HslThumbnailTreeItem data in masterItems)
            {
                if (data == null || data.Layouts == null)
                {
                    continue;
                }
                itemCount += data.Layouts.Count;
            }

            return itemCount;
        }

        private ItemCollection GetMasterItems()
        {
            if (m_ItemsControl == null)
            {
                return null;
            }

            return m_ItemsControl.Items;
        }

        /// <summary>
        /// 获取主对象序号
        /// </summary>
        /// <param name="index">子对象序号</param>
        /// <returns>主对象序号</returns>
        private int GetMasterIndex(int index)
        {
            var masterItems = GetMasterItems();
            if (masterItems == null || masterItems.Count == 0 || index < 0)
            {
                return -1;
            }

            int masterIndex = 0;
            foreach (HslThumbnailTreeItem data in masterItems)
            {
                if (data == null)
                {
                    continue;
                }

                // Each master spans itself plus its layouts; subtracting spans until the index
                // goes negative lands on the owning master. With 2, 0 and 3 layouts (spans 3, 1,
                // 4), index 4 leaves 1, then 0, then -4 at the third master, so the result is 2.
                // Null masters are skipped and not counted, and an index past the end returns -1.
                index -= (data.Layouts == null) ? 1 : (data.Layouts.Count + 1);
                if (index < 0)
                {
                    return masterIndex;
                }
                masterIndex++;
            }

            return -1;
        }

        private HslThumbnailTreeItem GetItemAt(int index)
        {
            var masterItems = GetMasterItems();
            if (masterItems == null)
            {
                return null;
            }

            int targetIndex = index;
            int count = 0;
            // Same span walk as GetMasterIndex, but returns the item: remainder 0 is the master
            // itself, otherwise the layout at remainder minus 1. Each master and its Layouts are
            // dereferenced directly here, so both must be non-null.
            foreach (HslThumbnailTreeItem data in masterItems)
            {
                count = data.Layouts.Count+1;
                if (count > targetIndex)
                {
                    if (targetIndex == 0)
                    {
                        return data;
                    }
                    else
                    {
                        return data.GetItemAt(targetIndex -1);
                    }
                }
                

                targetIndex -= count;
            }

            return null;
        }

        private HslThumbnailTreeViewItem GetViewItem(int index)
        {
            HslThumbnailTreeItem item = GetItemAt(index);
            return GetViewItem(item);
        }

        private HslThumbnailTreeViewItem GetViewItem(HslThumbnailTreeItem item)
        {
            if (item == null || m_ItemsControl == null || m_ItemsControl.ItemContainerGenerator == null)
            {
                return null;
            }

            // Layout rows have no generator container of their own; their view is found through
            // the master's container, which must be realized, or null is returned.
            if(item.IsLayout)
            {
                var masterView = m_ItemsControl.ItemContainerGenerator.ContainerFromItem(item.MasterItem) as HslThumbnailTreeViewItem;
                if(masterView != null)
                {
                    return masterView.GetChildItem(item);
                }
            }
            else
            {
                return m_ItemsControl.ItemContainerGenerator.ContainerFromItem(item) as HslThumbnailTreeViewItem;
            }

            return null;
        }

        /// <summary>
        /// Measures one master container to derive both cached sizes, preferring an already
        /// realized container with at least one layout row; returns false when there are no master
        /// items, no generator, or no container can be produced.
        /// </summary>
        private bool GetItemsSize(out Size masterSize, out Size layoutSize, Size constraint)
        {
            // Height is unbounded so the container reports its full natural height with all its
            // layout rows.
            constraint.Height = double.PositiveInfinity;
            masterSize = new Size(0, 0);
            layoutSize = new Size(0, 0);

            var masterItems = GetMasterItems();
            if (masterItems == null || masterItems.Count <= 0)
            {
                return false;
            }

            lock (m_ThisLock)
            {
                var generator = GetGenerator();
                if (generator == null)
                {
                    return false;
                }

                // 回收
                int itemCount = 0;
                HslThumbnailTreeViewItem tItem = null;

                foreach (HslThumbnailTreeItem data in masterItems)
                {
                    tItem = GetViewItem(data);
                    if (tItem != null)
                    {
                        itemCount = tItem.GetChildCount();
                        if (itemCount > 0)
                        {
                            break;
                        }
                    }
                    tItem = null;
                }

                if ((tItem != null) && itemCount > 0)
                {
                    tItem.Measure(constraint);
                    masterSize.Width = tItem.DesiredSize.Width;
                    // The master size uses the container's width but only its Content height; the
                    // remainder of the container height is split among the layout rows.
                    masterSize.Height = tItem.Content.DesiredSize.Height;
                    layoutSize = CalculateLayoutItemSize(tItem.DesiredSize, tItem.Content.DesiredSize, (itemCount == 0) ? 1 : itemCount);
                    return true;
                }

                // 强制回收处理
                int childIndex = m_StartItemIndex;
                // Otherwise a container is generated at the last arranged start index, clamped to
                // 0, and measured directly.
                if (childIndex < 0)
                {
                    childIndex = 0;
                }

                GeneratorPosition generatorPosition = generator.GeneratorPositionFromIndex(childIndex);
                using (generator.StartAt(generatorPosition, GeneratorDirection.Forward, true))
                {
                    bool isNewlyRealized = false;
                    // The child count before insertion, used below to choose between appending and
                    // inserting.
                    int binChildPosition = InternalChildren.Count;
                    tItem = generator.GenerateNext(out isNewlyRealized) as HslThumbnailTreeViewItem;
                    if (tItem == null)
                    {
                        return false;
                    }

                    HslThumbnailTreeItem data = tItem.DataContext as HslThumbnailTreeItem;
                    if (data == null)
                    {
                        return false;
                    }

                    itemCount = data.Layouts.Count;
                    HslThumbnailTreeItem dummyItem = null;
                    // A master without layouts would yield no layout-row height, so a temporary
                    // layout item is attached to give one row to measure; it is removed again
                    // after measuring.
                    if (itemCount == 0)
                    {
                        dummyItem = new HslThumbnailTreeItem(HslControlEngineSite.Instance.Engine, "", 0, true);
                        dummyItem.MasterItem = data;
                        dummyItem.PageAspectRatio = data.PageAspectRatio;
                        data.AddItem(dummyItem);
                    }

                    int newChildPosition = (generatorPosition.Index < 0) ? 0 : generatorPosition.Index;
                    if (isNewlyRealized || (dummyItem != null))
                    {
                        // For a reused container that gets a dummy, the child at the target slot
                        // is removed before the container is inserted there.
                        if (!isNewlyRealized && binChildPosition > newChildPosition)
                        {
                            RemoveInternalChildRange(newChildPosition, 1);
                        }

                        if (newChildPosition >= binChildPosition)
                        {
                            AddInternalChild(tItem);
                        }
                        else
                        {
                            InsertInternalChild(newChildPosition, tItem);
                        }
                    }

                    if (isNewlyRealized || (dummyItem != null))
                    {
                        // Preparation happens before the measure below so the container reflects
                        // its item, including any dummy row.
                        generator.PrepareItemContainer(tItem);
                    }

                    tItem.Measure(constraint);
                    masterSize.Width = tItem.DesiredSize.Width;
                    masterSize.Height = tItem.Content.DesiredSize.Height;
                    // With the dummy present itemCount is 0, so the divisor becomes 1 for the
                    // single dummy row.
                    layoutSize = CalculateLayoutItemSize(tItem.DesiredSize, tItem.Content.DesiredSize, (itemCount == 0) ? 1 : itemCount);

                    // The dummy is detached and the container taken out of the panel; a reused
                    // container is put back at its previous position, and the container is
                    // prepared again for the item without the dummy.
                    if (dummyItem != null)
                    {
                        dummyItem.MasterItem = null;
                        data.RemoveItem(dummyItem);

                        int nDummyPos = InternalChildren.IndexOf(tItem);
                        if (nDummyPos >= 0)
                        {
                            RemoveInternalChildRange(nDummyPos, 1);
                        }

                        if (!isNewlyRealized)
                        {
                            InsertInternalChild(nDummyPos, tItem);
                        }

                        generator.PrepareItemContainer(tItem);
                    }
                }
            }
            return true;
        }

        private Size CalculateLayoutItemSize(Size masterItemSize, Size masterItemContentSize, int layoutCount)
        {
            Size size = new Size(0, 0);
            if (layoutCount <= 0)
            {
                return size;
            }

            size.Width = masterItemSize.Width;
            var panelLayoutSpacing = 0.0;
            if (m_Margin != null)
            {
                panelLayoutSpacing = (m_Margin.ListItemMargin.Top + m_Margin.ListItemMargin.Bottom);
            }
            // Container height 300, content height 100, margin 5 + 5 and 4 layouts give (300 - 100
            // - 10) / 4 = 47.5; the width is the container width.
            size.Height = (masterItemSize.Height - masterItemContentSize.Height - panelLayoutSpacing) / layoutCount;

            return size;
        }

        /// <summary>
        /// 获取主对象在panel上的Y坐标
        /// </summary>
        private double GetMasterItemOffset(int masterIndex)
        {
            if (masterIndex < 0)
            {
                return double.NaN;
            }

            var masterItems = GetMasterItems();
            if (masterItems == null || masterItems.Count <= 0 || masterIndex >= masterItems.Count)
            {
                return double.NaN;
            }

            // Starts at minus the scroll offset so results are viewport-relative; each master adds
            // its height plus its layout rows, and the margin is added before every master but the
            // first. With master 100, layout rows 40, margin 10 and offset 50, master 0 with 2
            // rows is at -50 and master 1 at -50 + 100 + 80 + 10 = 140.
            double offset = -m_Offset.Y;
            int index = 0;
            foreach (HslThumbnailTreeItem data in masterItems)
            {
                if (index != 0)
                {
                    offset += m_Margin.ListItemMargin.Top + m_Margin.ListItemMargin.Bottom;
                }

                if (index == masterIndex)
                {
                    return offset;
                }

                offset += m_MasterItemSize.Height;
                if (data.Layouts != null)
                {
                    offset += (m_LayoutItemSize.Height * data.Layouts.Count);
                }

                index++;
            }

            return double.NaN;
        }

        private void GetVisibleRange(out int firstVisibleItemIndex, out int lastVisibleItemIndex, int preLoadCount)
        {
            firstVisibleItemIndex = -1;
            lastVisibleItemIndex = -1;

            var itemCount = GetItemCount();
            if (itemCount <= 0)
            {
                return;
            }

            GetVisibleRangeContained(out firstVisibleItemIndex, out lastVisibleItemIndex, true);
            if (preLoadCount <= 0)
            {
                return;
            }

            // The start moves back and the end forward by preLoadCount, and any shortfall below 0
            // is added to the end so the window keeps its size. With visible 10 to 20 and 25
            // extra, start -15 becomes 0 and the end 45 + 15 = 60, capped at itemCount - 1.
            var tempFirstVisibleItemIndex = firstVisibleItemIndex - preLoadCount;
            firstVisibleItemIndex = firstVisibleItemIndex - preLoadCount;
            lastVisibleItemIndex = lastVisibleItemIndex + preLoadCount;
            if (tempFirstVisibleItemIndex < 0)
            {
                lastVisibleItemIndex = lastVisibleItemIndex + (-tempFirstVisibleItemIndex);
            }

            firstVisibleItemIndex = firstVisibleItemIndex < 0 ? 0 : firstVisibleItemIndex;
            lastVisibleItemIndex = (itemCount <= lastVisibleItemIndex) ? itemCount - 1 : lastVisibleItemIndex;
            // The final minimum keeps start from passing end; when nothing was fully visible, the
            // start of -1 pads out to cover the whole list.
            firstVisibleItemIndex = Math.Min(firstVisibleItemIndex, lastVisibleItemIndex);
        }

        private void GetVisibleRangeContained(out int firstVisibleItemIndex, out int lastVisibleItemIndex, bool isIntersect)
        {
            bool main = false;
            bool layout = false;

            firstVisibleItemIndex = -1;
            lastVisibleItemIndex = -1;

            // The viewport rectangle is in unscrolled coordinates starting at m_Offset.Y, and as
            // wide as the wider cached item, so width never excludes an item.
            Rect Viewport = new Rect(
                0,
                m_Offset.Y,
                Math.Max(m_MasterItemSize.Width, m_LayoutItemSize.Width),
                ViewportHeight);
            Rect item = new Rect(0, 0, 0, 0);
            int itemCount = GetItemCount();

            for (int childIndex = 0; childIndex < itemCount; childIndex++)
            {
                HslThumbnailTreeItem data = GetItemAt(childIndex);
                if (data == null)
                {
                    continue;
                }
                double offset = 0.0;
                if (data.IsLayout)
                {
                    if (m_LayoutItemSize.Width == 0 || m_LayoutItemSize.Height == 0)
                    {
                        continue;
                    }
                    item.Width = m_LayoutItemSize.Width;
                    item.Height = m_LayoutItemSize.Height;
                    offset = m_LayoutItemSize.Height;
                }
                else
                {
                    if (m_MasterItemSize.Width == 0 || m_MasterItemSize.Height == 0)
                    {
                        continue;
                    }
                    item.Width = m_MasterItemSize.Width;
                    item.Height = m_MasterItemSize.Height;
                    offset = m_MasterItemSize.Height;
                    if (childIndex != 0)
                    {
                        item.Y += m_Margin.ListItemMargin.Top + m_Margin.ListItemMargin.Bottom;
                    }
                }

                // The first index is the first item lying entirely inside the viewport; items
                // partly above the top are skipped.
                if (!main)
                {
                    if (Viewport.Contains(item))
                    {
                        firstVisibleItemIndex = childIndex;
                        main = true;
                    }
                }
                else
                {
                    // After the first, the scan stops at the first item that no longer intersects
                    // (or, with isIntersect false, is no longer contained) and the last index is
                    // the one before it. If the scan never stops, the last index is the final
                    // item, even when no first item was found.
                    if (isIntersect)
                    {
                        if (!Viewport.IntersectsWith(item))
                        {
                            lastVisibleItemIndex = childIndex - 1;
                            layout = true;
                            break;
                        }
                    }
                    else
                    {
                        if (!Viewport.Contains(item))
                        {
                            lastVisibleItemIndex = childIndex - 1;
                            layout = true;
                            break;
                        }
                    }
                }

                // Y advances only for items with a known size, matching the arithmetic in
                // GetItemRect.
                item.Y += offset;
            }

            if (!layout)
            {
                lastVisibleItemIndex = itemCount - 1;
            }
        }

        private IRecyclingItemContainerGenerator GetGenerator()
        {
            // The generator is cached on first call and kept until Dispose; before OnInitialized
            // has found the owner this returns null.
            if (m_Generator == null)
            {
                if (m_ItemsControl == null)
                {
                    return null;
                }

                m_Generator = m_ItemsControl.ItemContainerGenerator;
            }
            return m_Generator;
        }
        #endregion 辅助方法
    }
}

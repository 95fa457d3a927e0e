/*
 * Lays out thumbnail containers for a virtualizing items panel and, while a drag is in progress,
 * reflows them around the dragged element. A reorder session runs StartReordering, then repeated
 * DoReordering calls that move the dragged element's Order slot based on the pointer, then
 * StopReordering. Each Order change invalidates measure. MeasureOverride then renumbers the other
 * children around the dragged slot, asks the layout strategy for slot rectangles and stores them
 * as DesiredPosition, which animates Position toward the target. ArrangeOverride places children
 * at Position during a session; outside one, the base panel's measure and arrange results are
 * used.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// 썸네일뷰 컨트롤 가상 패널
    /// </summary>
    class HslThumbnailViewCtrlVirtualizingPanel : HslVirtualizingPanel, IHslReorderPanel
    {
        #region --- 변수 ---

        /// <summary>
        /// Slot the dragged element currently occupies; -1 when no drag is active.
        /// </summary>
        private int m_DragObjectIndex = -1;
        /// <summary>
        /// Slot where the drag began; DoReordering with no arguments moves the dragged element back
        /// here, and it is also returned when the pointer hits no slot.
        /// </summary>
        private int m_StartIndex = -1;

        /// <summary>
        /// Filled by MeasureOverride during a session; DoReordering hit-tests against the
        /// rectangles it last computed.
        /// </summary>
        private readonly IHslThumbnailLayoutStrategy m_LayoutStrategy = new HslThumbnailLayoutStrategy();
        
        /// <summary>
        /// Switches MeasureOverride and ArrangeOverride to the reordering path.
        /// </summary>
        private bool m_IsStartReordering;
        private UIElement m_DragObject;
        /// <summary>
        /// Per-item sizes handed to the layout strategy, one entry per item from GetItemCount;
        /// cleared on stop and reset.
        /// </summary>
        private Size[] m_ChildMeasures;
        /// <summary>
        /// When true, MeasureChildren may reuse m_ChildMeasures or fill it with ItemSize; when
        /// false the array entries are passed on unchanged.
        /// </summary>
        private bool m_ValidChildMeasuresCache;

        /// <summary>
        /// Enables the extra last-slot rule in DoReordering.
        /// </summary>
        private bool isExistNewItem = false;

        private bool disposed;
        #endregion

        /// <summary>
        /// Order is each child's slot number, where -1 means unassigned and such children get no
        /// position. AffectsParentMeasure makes every SetOrder invalidate this panel's measure,
        /// which is what reflows the layout after DoReordering moves the dragged element. Position
        /// is the animated rectangle used for arranging; its all-NaN default marks a child never
        /// placed.
        /// </summary>
        public static readonly DependencyProperty OrderProperty = DependencyProperty.RegisterAttached("Order", typeof(int), typeof(HslThumbnailViewCtrlVirtualizingPanel), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
        public static readonly DependencyProperty PositionProperty = DependencyProperty.RegisterAttached("Position", typeof(Rect), typeof(HslThumbnailViewCtrlVirtualizingPanel), new FrameworkPropertyMetadata(new Rect(double.NaN, double.NaN, double.NaN, double.NaN), FrameworkPropertyMetadataOptions.AffectsParentArrange));
        /// <summary>
        /// Target rectangle from the layout strategy; changing it starts the animation of Position.
        /// </summary>
        public static readonly DependencyProperty DesiredPositionProperty = DependencyProperty.RegisterAttached("DesiredPosition", typeof(Rect), typeof(HslThumbnailViewCtrlVirtualizingPanel), new FrameworkPropertyMetadata(new Rect(double.NaN, double.NaN, double.NaN, double.NaN), OnDesiredPositionChanged));

        /// <summary>
        /// True when the panel hosts one group: the item count then comes from a
        /// CollectionViewGroup DataContext and scroll offsets are not applied to positions.
        /// </summary>
        public static readonly DependencyProperty IsSectionProperty = DependencyProperty.Register("IsSection", typeof(bool), typeof(HslThumbnailViewCtrlVirtualizingPanel), new PropertyMetadata(false));

        public bool IsSection
        {
            get { return (bool)GetValue(IsSectionProperty); }
            set { SetValue(IsSectionProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (Children.Count == 0)
            {
                return base.MeasureOverride(constraint);
            }

            // The base measure always runs. Orders are then refreshed: during a session the other
            // children are renumbered around the dragged slot, otherwise they are numbered
            // sequentially from StartItemIndex.
            Size size = base.MeasureOverride(constraint);

            if (m_IsStartReordering)
            {
                ReorderOthers();
            }
            else
            {
                InitializeEmptyOrder();
            }

            if (m_IsStartReordering)
            {
                m_LayoutStrategy.Calculate(constraint, MeasureChildren(constraint));

                int order;
                Rect position;
                foreach (UIElement child in Children.OfType<UIElement>().OrderBy(GetOrder))
                {
                    order = GetOrder(child);

                    // Unassigned children keep their previous position.
                    if (order == -1)
                        continue;

                    position = m_LayoutStrategy.GetPosition(order);

                    // Outside section mode the strategy works in scrolled content coordinates, so
                    // the scroll offset is subtracted to get viewport coordinates; DoReordering
                    // adds the same offsets back before hit-testing.
                    if (!IsSection)
                    {
                        position.Offset(-HorizontalOffset, -VerticalOffset);
                    }

                    // Triggers OnDesiredPositionChanged, which animates Position.
                    SetDesiredPosition(child, position);
                    order++;
                }

                // Only during a session is the strategy's size reported instead of the base size.
                return m_LayoutStrategy.ResultSize;
            }

            return size;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (Children.Count == 0)
            {
                return base.ArrangeOverride(finalSize);
            }

            if (m_IsStartReordering)
            {
                Rect bounds;
                foreach (UIElement child in Children.OfType<UIElement>().OrderBy(GetOrder))
                {
                    // Prefer the animated Position; a child whose Position is still NaN falls back
                    // to its target, and a child with neither is left unarranged.
                    bounds = GetPosition(child);

                    if (double.IsNaN(bounds.Top))
                    {
                        bounds = GetDesiredPosition(child);
                    }

                    if (!double.IsNaN(bounds.Top))
                    {
                        child.Arrange(bounds);
                    }
                }

                return finalSize;
            }

            return base.ArrangeOverride(finalSize);
        }

        // ItemsControl에서 아이템이 추가되었을때 호출되는 이벤트 핸들러
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            base.OnItemsChanged(sender, args);

            NotifyCollectionChangedAction anAction = args.Action;

            // Only additions are handled here; other actions are left to the base class.
            if (NotifyCollectionChangedAction.Add != anAction)
            {
                return;
            }

            int generatorIndex          = 0;
            GeneratorPosition position  = args.Position;

            // Offset 0 points at a realized container, so the new item goes at that child index; a
            // non-zero offset refers to an item after Index, so it goes one further. Example:
            // Index 3, Offset 1 gives child index 4.
            if (position.Offset == 0)
            {
                generatorIndex = position.Index;
            }
            else
            {
                generatorIndex = position.Index + 1;
            }

            if (generatorIndex < 0)
            {
                return;
            }

            // Generates a single container from the added position; allowStartAtRealizedItem is
            // true so a realized start position is accepted.
            using (IDisposable disposable = GetGenerator().StartAt(args.Position, GeneratorDirection.Forward, true))
            {
                bool isNew;
                var nwElement = GetGenerator().GenerateNext(out isNew) as UIElement;

                if (false != isNew)
                {
                    // An index at or past the current child count appends instead of inserting.
                    if (generatorIndex >= InternalChildren.Count)
                    {
                        AddInternalChild(nwElement);
                    }
                    else
                    {
                        InsertInternalChild(generatorIndex, nwElement);
                    }
                    GetGenerator().PrepareItemContainer(nwElement);
                }
            }
        }

        /// <summary>
        /// Refuses removal only when the index points at the element being dragged; with no drag or
        /// an out-of-range index, removal is allowed.
        /// </summary>
        protected override bool IsAvaliableRemove(int index)
        {
            // Resetting 상태에서는 Remove를 할수 없습니다. 주로 드래그 상태에서 썸네일 삭제 시 체크합니다.
            if (null == m_DragObject)
            {
                return true;
            }

            if (index < 0 || index >= InternalChildren.Count)
            {
                return true;
            }

            if (InternalChildren[index] == m_DragObject)
            {
                return false;
            }

            return true;
        }

        protected override void SetStackPanel(bool isStack)
        {
            base.SetStackPanel(isStack);

            // Keeps the strategy's slot geometry in the same stack mode as the base panel.
            if (null != m_LayoutStrategy)
            {
                m_LayoutStrategy.SetStackPanel(isStack);
            }
        }

        public override int GetItemCount()
        {
            // Section mode counts the CollectionViewGroup in DataContext and yields 0 when
            // DataContext is not one; otherwise the owning ItemsControl's items are counted, 0
            // when it or its Items is missing.
            if (IsSection == true)
            {
                CollectionViewGroup cvg = this.DataContext as CollectionViewGroup;

                if( cvg != null )
                {
                    return cvg.ItemCount;
                }
            }
            else
            {
                if (null == ItemsControl)
                {
                    return 0;  
                }

                if (null == ItemsControl.Items)
                {
                    return 0; 
                }

                return ItemsControl.Items.Count;
            }

            return 0;
        }

        ~HslThumbnailViewCtrlVirtualizingPanel()
        {
            // Finalizer path: only the base dispose runs and the drag reference is left as is.
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposal runs once; later calls return immediately.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                m_DragObject        = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        #region --- IReorderPanel 멤버 ---

        public void StartReordering(UIElement dragObject, int startIndex, bool isValidChildCache, bool isExistNewItem)
        {
            // Every child gets a sequential order from StartItemIndex before the session flag is
            // set, so the first reordering measure starts from the current visual order.
            InitializeOrder();
            InitializeEmptyOrder();

            m_IsStartReordering         = true;

            m_DragObject                = dragObject;
            m_DragObjectIndex           = startIndex;
            m_StartIndex                = startIndex; // 드래그를 시작한 인덱스(UI 상태)

            m_ValidChildMeasuresCache   = isValidChildCache;
            this.isExistNewItem = isExistNewItem;
        }

        public int DoReordering(Point adornerPosition, Point mousePosition, MouseEventArgs e)
        {
            // Returns the slot the dragged element now occupies. The adorner point is turned into
            // content coordinates, hit-tested against the strategy, and the element's Order is set
            // to the chosen slot, which reflows the panel through the Order metadata.
            if (null == m_DragObject)
            {
                m_DragObjectIndex = -1;
                return m_DragObjectIndex;
            }

            // DragAdorner으로 이동한 상대적인 위치를 절대적인 위치로 변경
            if (IsSection == false)
            {
                adornerPosition.X += HorizontalOffset;
                adornerPosition.Y += VerticalOffset; 
            }
            else
            {
                // In section mode Y is shifted by the gap between the supplied mouse position and
                // the pointer relative to this panel. Example: mouse Y 300, pointer here at 40,
                // adorner Y 280 becomes 280 - 260 = 20.
                adornerPosition.Y = adornerPosition.Y - (mousePosition.Y - e.GetPosition(this).Y);
            }

            int newIndex = m_LayoutStrategy.GetIndex(adornerPosition);
            // A miss leaves the order unchanged and reports the start slot.
            if (-1 == newIndex)
            {
                return m_StartIndex;
            }

            // A point above the first slot's top snaps to slot 0.
            if (newIndex == 0)
            {
                var startRect = m_LayoutStrategy.GetPosition(newIndex);
                if (startRect.Top > adornerPosition.Y)
                {
                    SetOrder(m_DragObject, newIndex);
                    m_DragObjectIndex = newIndex;
                    return m_DragObjectIndex;
                }
            }

            // With a new item present, a hit on the last item index is handled separately: outside
            // section mode the target moves back one slot (10 items: 9 becomes 8), and the element
            // goes there only when the point is below that slot's top.
            if (isExistNewItem == true)
            {
                if (newIndex == GetItemCount() - 1)
                {
                    if (IsSection == false)
                    {
                        newIndex -= 1;
                    }
                    var lastOneRect = m_LayoutStrategy.GetPosition(newIndex);
                    if (lastOneRect.Top < adornerPosition.Y)
                    {
                        SetOrder(m_DragObject, newIndex);
                        m_DragObjectIndex = newIndex;
                        return m_DragObjectIndex;
                    }
                }

            }

            if (m_DragObjectIndex == newIndex)
            {
                return m_DragObjectIndex;
            }

            // Moving backward, the element takes newIndex + 1 only when at least two slots away
            // and the point is at or above that slot's top. Example: at 5, hit 2, slot 3 is
            // checked. A one-slot backward move keeps the current slot.
            if (m_DragObjectIndex > newIndex)
            {
                if (m_DragObjectIndex - newIndex >= 2)
                {
                    Rect newIndexPlusOneRect = m_LayoutStrategy.GetPosition(newIndex + 1);

                    if (newIndexPlusOneRect.Top >= adornerPosition.Y)
                    {
                        SetOrder(m_DragObject, newIndex + 1);

                        m_DragObjectIndex = newIndex + 1;
                    }
                }
            }
            else
            {
                // Moving forward takes the hit slot directly.
                SetOrder(m_DragObject, newIndex);
                m_DragObjectIndex = newIndex;
            }

            return m_DragObjectIndex;
        }

        public int DoReordering()
        {
            // Cancels a move by putting the dragged element back on its start slot.
            SetOrder(m_DragObject, m_StartIndex);
      
            m_DragObjectIndex = m_StartIndex;
            
            return m_StartIndex;
        }

        public void StopReordering()
        {
            // All drag state is cleared; the measure invalidation sends the next pass through the
            // non-reordering path, which renumbers children sequentially.
            m_DragObject                = null;
            m_DragObjectIndex           = -1;
            m_IsStartReordering         = false;
            m_StartIndex                = -1;
            m_ChildMeasures             = null;
            m_ValidChildMeasuresCache   = false;
            isExistNewItem              = false;

            InvalidateMeasure();
        }

        public void ResetReordering()
        {
            // Renumbers children and drops cached sizes without ending the session.
            InitializeOrder();
            InitializeEmptyOrder(); 

            m_ChildMeasures = null;
        }

        public void ResetMeasureCache()
        {
            // Marks the cache valid but empty, so the next MeasureChildren allocates it and fills
            // it with ItemSize.
            m_ChildMeasures             = null;
            m_ValidChildMeasuresCache   = true;
        }

        #endregion --- IReorderPanel 멤버 ---

        private static void OnDesiredPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Rect desiredPosition = (Rect)e.NewValue;

            AnimateToPosition(d, desiredPosition);
        }

        private static void AnimateToPosition(DependencyObject d, Rect desiredPosition)
        {
            // A child placed for the first time has a NaN Position, so it jumps straight to the
            // target instead of animating from NaN; later targets animate over 50 ms, decelerating
            // during the second half.
            Rect oldPosition = GetPosition(d);

            if (double.IsNaN(oldPosition.X))
            {
                SetPosition(d, desiredPosition);
                return;
            }

            TimeSpan duration   = TimeSpan.FromMilliseconds(50);
            var anim            = new RectAnimation(oldPosition, desiredPosition, new Duration(duration));

            anim.DecelerationRatio = 0.5;

            ((UIElement)d).BeginAnimation(PositionProperty, anim);
        }

        private Size[] MeasureChildren(Size constraint)
        {
            // Returns null outside a session; otherwise returns the size array for the layout
            // strategy.
            if (!m_IsStartReordering)
            {
                return null;
            }

            int itemCount = GetItemCount();

            // Reuse the cached array while it is valid and still matches the item count.
            if (m_ValidChildMeasuresCache && m_ChildMeasures != null && itemCount == m_ChildMeasures.Length)
            {
                return m_ChildMeasures;
            }

            if (m_ChildMeasures == null || itemCount != m_ChildMeasures.Length)
            {
                m_ChildMeasures = new Size[itemCount];
            }

            // With a valid cache every entry gets the uniform ItemSize; otherwise a new array
            // keeps default zero sizes and an existing one keeps its values.
            if (m_ValidChildMeasuresCache)
            {
                for (int index = 0; index < m_ChildMeasures.Length; index++)
                {
                    m_ChildMeasures[index] = ItemSize;
                }
            }

            return m_ChildMeasures;
        }

        private void ReorderOthers()
        {
            // Assigns consecutive orders to the non-dragged children in child order, skipping the
            // dragged element's slot. Example: StartItemIndex 0, children A, B, X, C with X at
            // order 0: A gets 1, B 2, C 3.
            if (null == m_DragObject)
            {
                return;
            }

            int order = StartItemIndex;

            // When the drag started before StartItemIndex, numbering starts one lower.
            if (m_StartIndex < StartItemIndex)
            {
                order--;
            }

            // Order 값이 0보다 작으면 StackPanel에 래핑, 해제시 문제가 생김. IndexOf에서 문제발생.
            if (order < 0)
            {
                order = 0;
            }

            int nDragObjectOrder = GetOrder(m_DragObject);

            foreach (UIElement child in Children)
            {
                // Orders only increase, so the dragged slot is skipped at most once.
                if (order == nDragObjectOrder)
                {
                    order++;
                }

                if (child != m_DragObject)
                {
                    SetOrder(child, order);
                    order++;
                }
            }
        }

        private void InitializeOrder()
        {
            // Marks every child unassigned (-1).
            foreach (UIElement child in Children)
            {
                SetOrder(child, -1);
            }
        }

        private void InitializeEmptyOrder()
        {
            int nOrder = StartItemIndex;

            // Numbers children consecutively from StartItemIndex in child order.
            foreach (UIElement child in Children)
            {
                SetOrder(child, nOrder++);
            }
        }

        /// <summary>
        /// Each setter goes through the property metadata: SetOrder invalidates measure and
        /// SetDesiredPosition starts an animation.
        /// </summary>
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
    }
}

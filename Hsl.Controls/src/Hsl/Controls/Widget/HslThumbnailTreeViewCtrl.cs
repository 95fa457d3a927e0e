using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Hsl.Controls.Util;
using Hsl.Controls.ViewModel;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// 썸네일 트리 뷰 컨트롤
    /// </summary>
    public class HslThumbnailTreeViewCtrl : TreeView, IDisposable, IHslThumbnailEventHandler
    {
        static HslThumbnailTreeViewCtrl()
        {
            // Lets the theme supply a default style keyed to this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslThumbnailTreeViewCtrl),
                new FrameworkPropertyMetadata(typeof(HslThumbnailTreeViewCtrl)));
        }

        #region field

        private HslAnimationScrollViewer m_ScrollViewer = null;
        private FrameworkElement m_RootPartPanel = null;
        private AdornerLayer m_CaretAdornerLayer = null;
        private HslThumbnailCaretAdorner m_CaretAdorner = null;
        private HslThumbnailMasterItemMargin m_Margin = null;
        private HslThumbnailTreeItem m_MoveSelectItem = null;
        private MouseMoveStyle m_MouseMoveStyle = MouseMoveStyle.Default;
        private bool m_DragCopyState = false;
        private Point? m_LButtonDownStartPoint = null;
        private DispatcherTimer m_AutoScrollTimer = null;
        private Point m_MousePosition;

        private readonly double m_DragScrollTolerance = 20;
        private readonly double m_DragScrollOffset = 50;
        private HslThumbnailMoveData m_MoveData;
        private double ItemNumberMinWidth = 12;

        private int m_ScrollPosIndex = -1;
        private Size m_MasterItemSize = Size.Empty;
        private Size m_LayoutItemSize = Size.Empty;

        private bool disposed = false;

        #endregion

        #region property

        /// <summary>
        /// Gets the selected items
        /// </summary>
        /// <value>The selected items.</value>
        public SelectedItemsCollection SelectedItems
        {
            get
            {
                return m_SelectedItems;
            }
        }

        private SelectedItemsCollection m_SelectedItems = new SelectedItemsCollection();

        /// <summary>
        /// Gets the thumbnail items.
        /// </summary>
        /// <value>The thumbnail items.</value>
        public HslThumbnailTreeViewCtrlItems ThumbnailItems
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is event lock.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is event lock; otherwise, <c>false</c>.
        /// </value>
        public bool IsEventLock
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the view site.
        /// </summary>
        /// <value>The view site.</value>
        public IHslThumbnailTreeViewCtrlSite ViewSite
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the insert data.
        /// </summary>
        /// <value>The insert data.</value>
        public HslThumbnailInsertData InsertData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the zoom model.
        /// </summary>
        /// <value>The zoom model.</value>
        public HslThumbnailViewZoomModel ZoomModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the is cancel drag.
        /// </summary>
        /// <value>The is cancel drag.</value>
        public bool IsCancelDrag
        {
            get;
            set;
        }

        #endregion

        #region event

        /// <summary>
        /// Occurs when [view loaded event].
        /// </summary>
        public event RoutedEventHandler ViewLoadedEvent;

        /// <summary>
        /// Occurs when [set focus event].
        /// </summary>
        public event RoutedEventHandler SetFocusEvent;

        /// <summary>
        /// Occurs when [execute add select page].
        /// </summary>
        public event HslThumbnailViewCtrlEvent.AddSelectPageHandler ExecuteAddSelectPage;

        /// <summary>
        /// Occurs when [execute context menu].
        /// </summary>
        public event HslThumbnailViewCtrlEvent.ContextMenuHandler ExecuteContextMenu;

        /// <summary>
        /// Occurs when [execute key event].
        /// </summary>
        public event KeyEventHandler ExecuteKeyEvent;

        /// <summary>
        /// Occurs when [execute insert cursor].
        /// </summary>
        public event HslThumbnailViewCtrlEvent.InsertCursorHandler ExecuteInsertCursor;

        /// <summary>
        /// Occurs when [execute action].
        /// </summary>
        public event HslThumbnailViewCtrlEvent.ActionHandler ExecuteAction;

        /// <summary>
        /// Occurs when [execute preview animation].
        /// </summary>
        public event HslThumbnailViewCtrlEvent.PreviewAnimationHandler ExecutePreviewAnimation;

        /// <summary>
        /// Occurs when [execute move item].
        /// </summary>
        public event HslThumbnailViewCtrlEvent.MoveItemHandler ExecuteMoveItem;

        /// <summary>
        /// Occurs when [execute copy move item].
        /// </summary>
        public event HslThumbnailViewCtrlEvent.MoveItemHandler ExecuteCopyMoveItem;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="HslThumbnailTreeViewCtrl" /> class.
        /// </summary>
        public HslThumbnailTreeViewCtrl()
        {
            m_ScrollViewer = null;
            m_RootPartPanel = null;
            ThumbnailItems = new HslThumbnailTreeViewCtrlItems();
            IsEventLock = false;
            ViewSite = null;
            ZoomModel = new HslThumbnailViewZoomModel();
            m_Margin = new HslThumbnailMasterItemMargin();
            m_MoveSelectItem = null;

            // The skin entry must exist and hold a boxed double, or construction throws. The
            // engine must therefore be set up before this control is created.
            ItemNumberMinWidth = (double)HslControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.NumberMinSize"];
            IsCancelDrag = false;
        }

        /// <summary>
        /// Called when [apply template].
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Items are bound only here, once the template is applied.
            ItemsSource = ThumbnailItems;

            // Scroll viewer events are hooked in RegisterEvent only when a viewer is set.
            HslAnimationScrollViewer obj = GetTemplateChild("PART_ScrollViewer") as HslAnimationScrollViewer;
            if (obj != null)
            {
                m_ScrollViewer = obj;
            }

            m_RootPartPanel = GetTemplateChild("PART_RootPanel") as FrameworkElement;

            RegisterEvent();
        }

        /// <summary>
        /// Creates or identifies the element that is used to display the given item.
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Containers are always HslThumbnailTreeViewItem, and the casts on ContainerFromItem
            // elsewhere rely on this.
            return new HslThumbnailTreeViewItem();
        }

        /// <summary>
        /// Determines if the specified item is (or is eligible to be) its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>true if the item is (or is eligible to be) its own container; otherwise, false.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items of the container type are used directly, without a separate wrapper.
            return item is HslThumbnailTreeViewItem;
        }

        /// <summary>
        /// The empty body means the base implementation does not run.
        /// </summary>
        protected override void OnIsMouseCapturedChanged(DependencyPropertyChangedEventArgs e)
        {

        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the resources used by this instance.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        private void Dispose(bool disposing)
        {
            // A second call returns immediately.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed first, so none of them runs against the fields cleared
                // below.
                UnregisterEvent();
                RemoveCaretAdorner(true);

                if (m_AutoScrollTimer != null)
                {
                    m_AutoScrollTimer.Stop();
                    m_AutoScrollTimer = null;
                }

                ZoomModel = null;
                ViewSite = null;

                m_SelectedItems.Clear();
                m_SelectedItems = null;

                if (m_MoveSelectItem != null)
                {
                    m_MoveSelectItem.Dispose();
                    m_MoveSelectItem = null;
                }

                // Disposes every top-level item before clearing. Afterwards ZoomModel,
                // ThumbnailItems and SelectedItems are null, so the control cannot be used again.
                if (ThumbnailItems != null)
                {
                    foreach (HslThumbnailTreeItem item in ThumbnailItems)
                    {
                        item.Dispose();
                    }
                    ThumbnailItems.Clear();
                    ThumbnailItems = null;
                }

                m_Margin = null;
                m_CaretAdorner = null;
                m_CaretAdornerLayer = null;
                m_RootPartPanel = null;
                m_ScrollViewer = null;
            }

            disposed = true;
        }

        #endregion

        #region IHslThumbnailEventHandler Members

        /// <summary>
        /// Called when [mouse button down].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        /// <returns></returns>
        public bool OnMouseButtonDown(HslThumbnailItemBase item, MouseButtonEventArgs e)
        {
            if (item == null)
            {
                return false;
            }

            AddSelectType type = AddSelectType.None;
            if (Keyboard.IsKeyDown(Key.LeftShift) ||
                Keyboard.IsKeyDown(Key.RightShift))
            {
                type = AddSelectType.Shift;
            }
            else if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                     Keyboard.IsKeyDown(Key.RightCtrl))
            {
                type = AddSelectType.Ctrl;
            }
            else
            {
                // 마우스 버튼만 누른 상태일 때, 선택 불가
                type = AddSelectType.Default;
                HslThumbnailTreeViewItem viewItem = GetViewItem(item as HslThumbnailTreeItem);
                if (viewItem != null)
                {
                    // A plain press on an item that is already selected sends None, so the
                    // existing selection is kept at press time. The single selection for that
                    // click is sent on button up by OnMouseLeftLButtonUp.
                    if (SelectedItems.Contains(viewItem))
                    {
                        type = AddSelectType.None;
                    }
                }
            }

            OnExecuteAddSelectPage(type, item.PageGUID);

            // 선택된 항목 변경 시 마우스를 클릭 했을때
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
            {
                // Only a press with ClickCount 1 sets the drag source. A double click leaves
                // m_MoveSelectItem unchanged.
                m_MoveSelectItem = item as HslThumbnailTreeItem;
            }

            return true;
        }

        /// <summary>
        /// Called when [mouse button left up].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool OnMouseLeftLButtonUp(HslThumbnailItemBase item)
        {
            if (item == null)
            {
                return false;
            }

            // Applies the plain-click selection deferred by OnMouseButtonDown. It is skipped in
            // Drag mode and while Shift or Ctrl is held, so modifier clicks keep the selection
            // built on press. Returns true only when it sent the selection.
            if (m_MouseMoveStyle == MouseMoveStyle.Default)
            {
                if (!Keyboard.IsKeyDown(Key.LeftShift) &&
                    !Keyboard.IsKeyDown(Key.RightShift) &&
                    !Keyboard.IsKeyDown(Key.LeftCtrl) &&
                    !Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    HslThumbnailTreeItem thumbItem = item as HslThumbnailTreeItem;
                    if (thumbItem == null)
                    {
                        return false;
                    }

                    var viewItem = GetViewItem(thumbItem);
                    if (SelectedItems.Contains(viewItem) ||
                        m_MoveSelectItem == item)
                    {
                        OnExecuteAddSelectPage(AddSelectType.Default, item.PageGUID);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Called when [mouse enter image].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool OnMouseEnterImage(HslThumbnailItemBase item)
        {
            if (item == null)
            {
                return false;
            }

            item.IsMouseHover = true;

            return true;
        }

        /// <summary>
        /// Called when [mouse leave image].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool OnMouseLeaveImage(HslThumbnailItemBase item)
        {
            if (item == null)
            {
                return false;
            }

            item.IsMouseHover = false;
            return true;
        }

        /// <summary>
        /// Gets the thumbnail tooltip.
        /// </summary>
        /// <param name="pageGUID">The page GUID.</param>
        /// <returns></returns>
        public string GetThumbnailTooltip(string pageGUID)
        {
            if (ViewSite != null)
            {
                return ViewSite.GetTooltip(pageGUID);
            }

            return null;
        }

        /// <summary>
        /// Called when [click animation icon].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool OnClickAnimationIcon(HslThumbnailItemBase item)
        {
            HslThumbnailTreeItem thumbnailItem = item as HslThumbnailTreeItem;
            if (thumbnailItem == null)
            {
                return false;
            }

            HslPreviewAnimationEventArgs e = new HslPreviewAnimationEventArgs();
            // PageIndex is the flat index.
            e.PageIndex = IndexOf(thumbnailItem);
            if (ExecutePreviewAnimation != null)
            {
                ExecutePreviewAnimation(this, e);
            }

            return true;
        }

        #endregion

        #region event handler

        /// <summary>
        /// Handles the Loaded event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again whenever the control re-enters the visual tree, so listeners
            // may receive ViewLoadedEvent more than once.
            if (!IsEventLock)
            {
                if (ViewLoadedEvent != null)
                {
                    ViewLoadedEvent(this, e);
                }
            }
        }

        /// <summary>
        /// Handles the GotKeyboardFocus event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyboardFocusChangedEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OnSetFocusEvent(e);
        }

        /// <summary>
        /// Handles the LayoutUpdated event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_LayoutUpdated(object sender, EventArgs e)
        {
            UpdateZoom();

            // UpdateZoom runs first so the item sizes used for the scroll are current.
            if (m_ScrollPosIndex != -1)
            {
                if (ResetScrollPos(true))
                {
                    m_ScrollPosIndex = -1;
                }
            }
        }

        /// <summary>
        /// Handles the SelectedItemChanged event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs<System.Object>"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A selection change made by the TreeView itself drops the insert caret and its data.
            RemoveCaretAdorner(true);
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                EndDrag();

                // A left press during a drag cancels the drag. IsCancelDrag stays set until
                // MouseDown clears it on the next normal press.
                IsCancelDrag = true;
                e.Handled = true;
                return;
            }

            // A new single press drops the previous drag source. A press on a thumbnail sets it
            // again in OnMouseButtonDown.
            if (e.ClickCount == 1)
            {
                m_MoveSelectItem = null;
            }

            // Recorded in this control's coordinates, because MouseMove measures the drag
            // threshold from this point.
            m_LButtonDownStartPoint = e.GetPosition(this);

            OnSetFocusEvent(e);
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonUp event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_LButtonDownStartPoint = null;
        }

        /// <summary>
        /// Handles the PreviewMouseRightButtonDown event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                EndDrag();

                // A right press during a drag cancels the drag. IsCancelDrag tells the matching
                // right button up not to open the context menu.
                IsCancelDrag = true;
                e.Handled = true;
                return;
            }

            OnSetFocusEvent(e);
        }

        /// <summary>
        /// Handles the MouseDown event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Cancelling presses are marked handled in the preview handlers, so a press reaching
            // this point is a normal one and the cancel flag is reset.
            IsCancelDrag = false;

            // Taken relative to the scroll viewer because GetItemRect reports rectangles in that
            // space.
            Point pt = e.GetPosition(m_ScrollViewer);

            HslThumbnailInsertData insertData = GetInsertIndex(pt);
            OnMouseDownInsertCursor(insertData);
        }

        /// <summary>
        /// Handles the MouseLeftButtonUp event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag &&
                m_MoveSelectItem != null)
            {
                Point pos = e.GetPosition(this);

                // A drop counts only inside the scroll viewer's size measured from this control's
                // origin. Outside that area the drag just ends.
                Rect clientRect = new Rect(new Point(0, 0), m_ScrollViewer.RenderSize);
                if (clientRect.Contains(pos))
                {
                    // The drop index is a flat index, in the same numbering as IndexOf, computed
                    // from the last m_MoveData. isMaster tells the handler whether the dragged
                    // item was a master.
                    int insertIndex = GetDragInsertIndex(m_MoveData);
                    if (insertIndex >= 0)
                    {
                        // m_DragCopyState is changed only by the Ctrl key handlers during the
                        // drag.
                        if (m_DragCopyState)
                        {
                            // Ctrl 키 누른 상태 복사
                            OnExecuteCopyMoveItem(insertIndex, !m_MoveSelectItem.IsLayout);
                        }
                        else
                        {
                            OnExecuteMoveItem(insertIndex, !m_MoveSelectItem.IsLayout);
                        }
                    }
                }

                // The drag ends whether or not anything was dropped.
                EndDrag();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the MouseRightButtonUp event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Consumes the flag left by a right press that cancelled a drag, so that release shows
            // no context menu.
            if (IsCancelDrag)
            {
                IsCancelDrag = false;
                e.Handled = true;

                return;
            }

            OnExecuteContextMenu(SelectItemType.None);
            e.Handled = true;
        }

        /// <summary>
        /// Handles the PreviewMouseMove event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (m_ScrollViewer == null)
                return;

            // m_LButtonDownStartPoint is cleared by the preview left-up handler, so this block
            // stops running once the button is released.
            if (m_MouseMoveStyle == MouseMoveStyle.Drag &&
                m_LButtonDownStartPoint != null)
            {
                // The cursor reads the Ctrl keys directly, while the drop itself uses
                // m_DragCopyState.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                    Keyboard.IsKeyDown(Key.RightCtrl))
                    SetCursor((int)MouseCursorType.CopyMoveCur);
                else
                    SetCursor((int)MouseCursorType.MoveCur);

                Point pos = e.GetPosition(this);
                Rect clientRect = new Rect(new Point(0, 0), m_ScrollViewer.RenderSize);
                if (clientRect.Contains(pos))
                {
                    m_MoveData = GetMoveItem(pos);
                    if (m_MoveData.IsValid)
                    {
                        System.Diagnostics.Trace.WriteLine(
                                        string.Format("Move Data: {0}, {1}",
                                        m_MoveData.ThumbnailIndex, m_MoveData.IsTop));
                    }
                    UpdateMoveAdorner();

                    if (m_ScrollViewer != null && sender == this)
                    {
                        // Auto scroll reads this stored position on every timer tick, so holding
                        // the pointer still near an edge keeps scrolling.
                        m_MousePosition = pos;
                        AutoScrollWithDrag();
                    }
                }
                else
                {
                    // Outside the viewer the insert data is invalidated. m_MoveData keeps its last
                    // value, but a release out there drops nothing.
                    InsertData = new HslThumbnailInsertData(-1, -1, false);
                    SetCursor((int)MouseCursorType.NoDropCur);
                }
            }
        }

        /// <summary>
        /// Handles the MouseMove event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Default && e.LeftButton == MouseButtonState.Pressed && m_LButtonDownStartPoint != null)
            {
                Point pos = e.GetPosition(this);

                // A drag starts only once the pointer moves past the system drag threshold from
                // the press point. Both points are in this control's coordinates.
                if (Math.Abs(pos.X - m_LButtonDownStartPoint.Value.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(pos.Y - m_LButtonDownStartPoint.Value.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // A press on a Thumb, such as the scroll bar's, never starts a thumbnail drag.
                    if (!(e.OriginalSource is Thumb))
                    {
                        if (m_MoveSelectItem != null)
                        {
                            BeginDrag(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the PreviewMouseWheel event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseWheelEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // ctrl, 마우스 wheel
            if (m_MouseMoveStyle == MouseMoveStyle.Default)
            {
                // Ctrl+wheel becomes a zoom command and is marked handled, so the list does not
                // also scroll. A zero delta sends nothing.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                    Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    string notify = "";
                    if (e.Delta > 0)
                    {
                        notify = "ZoomInc";
                    }
                    else if (e.Delta < 0)
                    {
                        notify = "ZoomDec";
                    }
                    else
                        return;

                    OnExecuteAction(notify);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Handles the MouseWheel event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseWheelEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag &&
            m_ScrollViewer != null)
            {
                // During a drag each wheel event moves the target offset by a fixed 50. Only the
                // sign of the delta counts, not its size.
                if (e.Delta > 0)
                {
                    m_ScrollViewer.TargetVerticalOffset = m_ScrollViewer.VerticalOffset - m_DragScrollOffset;
                }
                else if (e.Delta < 0)
                {
                    m_ScrollViewer.TargetVerticalOffset = m_ScrollViewer.VerticalOffset + m_DragScrollOffset;
                }
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // During a drag, keys are not forwarded. Ctrl switches to copy and Escape cancels.
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (e.IsDown)
                {
                    if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                    {
                        if (m_DragCopyState == false)
                        {
                            // Ctrl 키 누른 상태 복사 마크
                            m_DragCopyState = true;
                            SetCursor((int)MouseCursorType.CopyMoveCur);
                        }
                    }
                    else if (e.Key == Key.Escape)
                    {
                        // 드래그 종료
                        EndDrag();
                    }
                }
            }
            else
            {
                // Outside a drag, every key goes to the listener first. When the listener handles
                // it, focus is taken back to this control.
                OnExecuteKeyEvent(e);
                if (e.Handled == true)
                {
                    Focus();
                }
            }
        }

        /// <summary>
        /// Handles the PreviewKeyUp event of the HslThumbnailTreeViewCtrl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void HslThumbnailTreeViewCtrl_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (m_MouseMoveStyle == MouseMoveStyle.Drag)
            {
                if (!e.IsDown)
                {
                    if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                    {
                        // Releasing Ctrl switches the drag back to a plain move.
                        if (m_DragCopyState)
                        {
                            // Ctrl 키 누른 상태 복사 언마크
                            m_DragCopyState = false;
                            SetCursor((int)MouseCursorType.MoveCur);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the VisibleChanged event of the ScrollViewer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ScrollViewer_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewSite != null)
            {
                ViewSite.NotifyUpdateViewLayout();
            }
        }

        /// <summary>
        /// Handles the ScrollChanged event of the ScrollViewer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.ScrollChangedEventArgs"/> instance containing the event data.</param>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.VerticalChange != 0 || e.HorizontalChange != 0 ||
                e.ExtentWidthChange != 0 || e.ExtentHeightChange != 0 ||
                e.ViewportWidthChange != 0 || e.ViewportHeightChange != 0)
            {
                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateThumbnail();
                }
            }
        }

        /// <summary>
        /// Handles the ComplateAnimate event of the m_ScrollViewer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_ScrollViewer_ComplateAnimate(object sender, EventArgs e)
        {
            if (ViewSite != null)
            {
                ViewSite.NotifyUpdateThumbnail();
            }
        }


        #endregion

        #region method



        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void AddItem(HslThumbnailTreeItem item)
        {
            // ItemsSource is assigned only in OnApplyTemplate. Before the template is applied,
            // this and the other list methods do nothing.
            if (ItemsSource == null)
            {
                return;
            }

            // IsEventLock mutes this control's outgoing events while the collection changes. It is
            // a plain flag, so nested lock sections end at the first reset.
            IsEventLock = true;

            if (ThumbnailItems != null)
            {
                ThumbnailItems.Add(item);
            }

            IsEventLock = false;
        }

        /// <summary>
        /// Inserts the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="index">The index.</param>
        public void InsertItem(HslThumbnailTreeItem item, int index)
        {
            if (ItemsSource == null)
            {
                return;
            }

            // index may equal Count, which appends.
            if (index < 0 || index > ThumbnailItems.Count)
            {
                return;
            }

            IsEventLock = true;

            if (ThumbnailItems != null)
            {
                ThumbnailItems.Insert(index, item);
            }

            IsEventLock = false;
        }

        /// <summary>
        /// Moves the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="index">The index.</param>
        public void MoveItem(HslThumbnailTreeItem item, int index)
        {
            RemoveCaretAdorner(true);
            if (ItemsSource == null)
            {
                return;
            }

            IsEventLock = true;

            if (ThumbnailItems != null)
            {
                Debug.Assert(index != -1);

                // index is a position among top-level items, not a flat index. An item that is not
                // in the list is left where it is, but IsAnimationEffect is still cleared.
                int currentIndex = ThumbnailItems.IndexOf(item);
                if (currentIndex != -1)
                {
                    ThumbnailItems.Move(currentIndex, index);
                }
            }
            item.IsAnimationEffect = false;
            IsEventLock = false;
        }

        /// <summary>
        /// Sets the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="index">The index.</param>
        public void SetItem(HslThumbnailTreeItem item, int index)
        {
            RemoveCaretAdorner(true);
            if (ItemsSource == null)
            {
                return;
            }
            IsEventLock = true;
            if (ThumbnailItems != null)
            {
                // index is a top-level position here as well.
                ThumbnailItems[index] = item;
            }
            item.IsAnimationEffect = false;
            IsEventLock = false;
        }

        /// <summary>
        /// Removes the item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void RemoveItem(HslThumbnailTreeItem item)
        {
            RemoveCaretAdorner(true);
            if (ItemsSource == null)
            {
                return;
            }

            if (ThumbnailItems == null)
            {
                return;
            }

            IsEventLock = true;
            ThumbnailItems.Remove(item);
            IsEventLock = false;
        }

        /// <summary>
        /// Removes the item.
        /// </summary>
        /// <param name="pageID">The page ID.</param>
        public void RemoveItem(string pageID)
        {
            RemoveCaretAdorner(true);
            if (ItemsSource == null)
            {
                return;
            }

            if (ThumbnailItems == null)
            {
                return;
            }

            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                // Only top-level items are searched. The loop stops right after Remove, so
                // enumeration never continues over the changed collection.
                if (item.PageGUID == pageID)
                {
                    IsEventLock = true;
                    ThumbnailItems.Remove(item);
                    IsEventLock = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Clears the specified is dispose.
        /// </summary>
        /// <param name="isDispose">if set to <c>true</c> [is dispose].</param>
        public void Clear(bool isDispose)
        {
            RemoveCaretAdorner(true);
            if (ItemsSource == null)
            {
                return;
            }

            if (ThumbnailItems == null)
            {
                return;
            }

            IsEventLock = true;
            if (isDispose)
            {
                // Items are disposed before the list is emptied. With isDispose false they are
                // only removed and stay usable by the caller.
                foreach (HslThumbnailTreeItem item in ThumbnailItems)
                {
                    item.Dispose();
                }
            }
            ThumbnailItems.Clear();

            IsEventLock = false;
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            if (ItemsSource == null)
            {
                return 0;
            }

            if (ThumbnailItems == null)
            {
                return 0;
            }

            return ThumbnailItems.Count;
        }

        /// <summary>
        /// Indexes the of.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public int IndexOf(HslThumbnailTreeItem item)
        {
            if (ItemsSource == null)
            {
                return -1;
            }

            if (ThumbnailItems == null)
            {
                return -1;
            }

            if (item.IsLayout)
            {
                if (item.MasterItem != null)
                {
                    // Flat indexes count every master and every layout in display order. For a
                    // layout, the index is its MasterItem.IndexOf position plus one for the master
                    // itself. Each earlier master then adds one plus its layout count. Example:
                    // master A has 2 layouts and master B has 3. B's second layout starts at 1 + 1
                    // = 2, and A adds 1 + 2, giving 5. The full order is A=0, A's layouts 1-2,
                    // B=3, B's layouts 4-6.
                    int indexTotal = item.MasterItem.IndexOf(item) + 1;

                    int masterIndex = ThumbnailItems.IndexOf(item.MasterItem);
                    for (int i = 0; i < masterIndex; i++)
                    {
                        indexTotal++;
                        indexTotal += ThumbnailItems[i].Layouts.Count;
                    }

                    return indexTotal;
                }
            }
            else
            {
                // A master's flat index is the sum, over all earlier masters, of one plus their
                // layout count. In the example above, B is 1 + 2 = 3.
                int indexTotal = 0;

                int masterIndex = ThumbnailItems.IndexOf(item);
                for (int i = 0; i < masterIndex; i++)
                {
                    indexTotal++;
                    indexTotal += ThumbnailItems[i].Layouts.Count;
                }

                return indexTotal;
            }

            // Reached only for a layout whose MasterItem is null.
            return -1;
        }

        /// <summary>
        /// Gets the item at.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public HslThumbnailTreeItem GetItemAt(int index)
        {
            // This is the inverse of IndexOf. Each master occupies Layouts.Count + 1 slots, with
            // the master in the first slot. Example with A (2 layouts) and B (3): index 4 skips
            // A's 3 slots, leaves 1 and returns B's layout 0. An index at or past GetItemCount
            // returns null.
            int cur = index;

            int count = 0;
            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                count = item.Layouts.Count + 1;
                if (count > cur)
                {
                    if (cur == 0)
                    {
                        return item;
                    }

                    return item.GetItemAt(cur - 1);
                }

                cur -= count;
            }

            return null;
        }

        /// <summary>
        /// Gets the item at.
        /// </summary>
        /// <param name="pageID">The page ID.</param>
        /// <returns></returns>
        public HslThumbnailTreeItem GetItemAt(string pageID)
        {
            if (ThumbnailItems == null)
            {
                return null;
            }

            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                // Only top-level items are searched; layouts are not.
                if (item.PageGUID == pageID)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the item count.
        /// </summary>
        /// <returns></returns>
        public int GetItemCount()
        {
            // Total number of flat slots. The same value is used as the insert position meaning
            // after the last item.
            int count = 0;

            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                count += item.Layouts.Count + 1;
            }

            return count;
        }

        /// <summary>
        /// Gets the size of the item.
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        /// <returns></returns>
        public Size GetItemSize(int itemIndex)
        {
            // Out-of-range indexes give 0 by 0. Sizes come from the cache filled by UpdateZoom,
            // not from containers.
            int count = GetItemCount();
            if (itemIndex < 0 || itemIndex >= count)
            {
                return new Size(0, 0);
            }

            Size rt = new Size(0, 0);

            HslThumbnailTreeItem item = GetItemAt(itemIndex);
            if (item != null)
            {
                if (item.IsLayout)
                {
                    rt.Width = m_LayoutItemSize.Width;
                    rt.Height = m_LayoutItemSize.Height;
                }
                else
                {
                    rt.Width = m_MasterItemSize.Width;
                    rt.Height = m_MasterItemSize.Height;
                }
            }

            return rt;
        }

        /// <summary>
        /// Gets the visible items.
        /// </summary>
        /// <returns></returns>
        public List<HslThumbnailItemBase> GetVisibleItems()
        {

            // Returns null when the scroll viewer or the items are missing, and an empty list when
            // nothing is visible.
            if (m_ScrollViewer == null)
            {
                return null;
            }

            if (ThumbnailItems == null)
            {
                return null;
            }

            // Items are in display order, so visible ones form a single run. The loop stops at the
            // first invisible item after a visible one. A master whose own part has scrolled away
            // still contributes its visible layouts.
            bool isBreak = false;
            List<HslThumbnailItemBase> rt = new List<HslThumbnailItemBase>();
            bool foundVisible = false;
            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                if (item == null)
                    continue;

                HslThumbnailTreeViewItem viewItem = ItemContainerGenerator.ContainerFromItem(item) as HslThumbnailTreeViewItem;
                if (viewItem == null)
                {
                    continue;
                }

                if (IsVisibleItem(viewItem))
                {
                    if (IsVisibleItem(viewItem.Content))
                    {
                        foundVisible = true;
                        rt.Add(item);
                    }

                    // 마스터에 속한 layout 비교
                    for (int i = 0; i < item.Layouts.Count; i++)
                    {
                        HslThumbnailTreeViewItem viewChildItem = viewItem.GetChildItem(i);

                        if (viewChildItem != null)
                        {
                            if (IsVisibleItem(viewChildItem))
                            {
                                foundVisible = true;
                                rt.Add(item.Layouts[i]);
                            }
                            else if (foundVisible == true)
                            {
                                isBreak = true;
                                break;
                            }
                        }
                    }

                    if (isBreak)
                    {
                        break;
                    }
                }
                else if (foundVisible == true)
                {
                    break;
                }
            }

            return rt;
        }

        /// <summary>
        /// Gets the visible master items.
        /// </summary>
        /// <param name="isOnlyContent">if set to <c>true</c> [is only content].</param>
        /// <returns></returns>
        public List<HslThumbnailItemBase> GetVisibleMasterItems(bool isOnlyContent)
        {
            if (m_ScrollViewer == null)
            {
                return null;
            }

            if (ThumbnailItems == null)
            {
                return null;
            }

            List<HslThumbnailItemBase> rt = new List<HslThumbnailItemBase>();

            bool foundVisible = false;
            foreach (HslThumbnailTreeItem item in ThumbnailItems)
            {
                if (item == null)
                    continue;

                HslThumbnailTreeViewItem viewItem = ItemContainerGenerator.ContainerFromItem(item) as HslThumbnailTreeViewItem;
                if (viewItem == null)
                {
                    continue;
                }

                if (IsVisibleItem(viewItem))
                {
                    // With isOnlyContent true, a master counts only when its own part is visible.
                    // With false, it counts when any part of its container, layouts included, is
                    // visible.
                    if (isOnlyContent)
                    {
                        if (IsVisibleItem(viewItem.Content))
                        {
                            foundVisible = true;
                            rt.Add(item);
                        }
                    }
                    else
                    {
                        foundVisible = true;
                        rt.Add(item);
                    }
                }
                else if (foundVisible == true)
                {
                    break;
                }
            }

            return rt;
        }

        /// <summary>
        /// Resets the scroll pos.
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        /// <param name="isForce">if set to <c>true</c> [is force].</param>
        /// <param name="isAnimate">if set to <c>true</c> [is animate].</param>
        public void ResetScrollPos(int itemIndex, bool isForce, bool isAnimate)
        {
            // The request is stored and retried from LayoutUpdated until it completes. Requests
            // that are not forced are served there with animation, whatever isAnimate says.
            m_ScrollPosIndex = itemIndex;

            if (isForce)
            {
                if (ResetScrollPos(isAnimate))
                {
                    m_ScrollPosIndex = -1;
                }
            }
        }

        /// <summary>
        /// Called when [set focus event].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        public void OnSetFocusEvent(RoutedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (SetFocusEvent != null)
                {
                    SetFocusEvent(this, e);
                }
            }
        }

        /// <summary>
        /// Called when [execute context menu].
        /// </summary>
        /// <param name="type">The type.</param>
        public void OnExecuteContextMenu(SelectItemType type)
        {
            if (!IsEventLock)
            {
                if (ExecuteContextMenu != null)
                {
                    HslContextMenuEventArgs e = new HslContextMenuEventArgs();
                    e.ItemType = type;
                    ExecuteContextMenu(this, e);
                }
            }
        }

        /// <summary>
        /// Called when [execute key event].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        public void OnExecuteKeyEvent(KeyEventArgs e)
        {
            if (!IsEventLock)
            {
                if (ExecuteKeyEvent != null)
                {
                    ExecuteKeyEvent(this, e);
                }
            }
        }

        /// <summary>
        /// Called when [execute insert cursor].
        /// </summary>
        /// <param name="sectionIndex">Index of the section.</param>
        /// <param name="thumbnailIndex">Index of the thumbnail.</param>
        /// <param name="isValid">if set to <c>true</c> [is valid].</param>
        private void OnExecuteInsertCursor(int sectionIndex, int thumbnailIndex, bool isValid)
        {
            if (!IsEventLock)
            {
                if (ExecuteInsertCursor != null)
                {
                    HslInsertCursorEventArgs e = new HslInsertCursorEventArgs();
                    e.SectionIndex = sectionIndex;
                    e.ThumbnailIndex = thumbnailIndex;
                    e.IsValid = isValid;
                    ExecuteInsertCursor(this, e);
                }
            }
        }

        /// <summary>
        /// Called when [execute action].
        /// </summary>
        /// <param name="command">The command.</param>
        public void OnExecuteAction(string command)
        {
            if (!IsEventLock)
            {
                if (ExecuteAction != null)
                {
                    HslActionEventArgs e = new HslActionEventArgs();
                    e.Command = command;
                    ExecuteAction(this, e);
                }
            }
        }

        /// <summary>
        /// Called when [execute move item].
        /// </summary>
        /// <param name="moveIndex">Index of the move.</param>
        /// <param name="isMaster">if set to <c>true</c> [is master].</param>
        public void OnExecuteMoveItem(int moveIndex, bool isMaster)
        {
            if (!IsEventLock)
            {
                if (ExecuteMoveItem != null)
                {
                    HslMoveItemEventArgs e = new HslMoveItemEventArgs();
                    e.MoveIndex = moveIndex;
                    e.SectionIndex = -1;
                    e.IsMaster = isMaster;
                    ExecuteMoveItem(this, e);
                }
            }
        }

        /// <summary>
        /// Called when [execute copy move item].
        /// </summary>
        /// <param name="moveIndex">Index of the move.</param>
        /// <param name="isMaster">if set to <c>true</c> [is master].</param>
        public void OnExecuteCopyMoveItem(int moveIndex, bool isMaster)
        {
            if (!IsEventLock)
            {
                if (ExecuteCopyMoveItem != null)
                {
                    HslMoveItemEventArgs e = new HslMoveItemEventArgs();
                    e.MoveIndex = moveIndex;
                    e.SectionIndex = -1;
                    e.IsMaster = isMaster;
                    ExecuteCopyMoveItem(this, e);
                }
            }
        }

        /// <summary>
        /// Sets the selected items index.
        /// </summary>
        /// <param name="indexs">The indexs.</param>
        public void SetSelectedItemsIndex(IList<int> indexs)
        {
            // Selecting containers here raises no events from this control. indexs are flat
            // indexes, the existing selection is not cleared, and items without a realized
            // container are skipped.
            IsEventLock = true;
            HslThumbnailTreeViewItem viewItem;
            foreach (int pageIndex in indexs)
            {
                viewItem = GetViewItem(pageIndex);
                if (viewItem != null)
                {
                    viewItem.IsItemSelected = true;
                }
            }

            IsEventLock = false;
        }

        /// <summary>
        /// Clears the selected items.
        /// </summary>
        public void ClearSelectedItems()
        {
            foreach (HslThumbnailTreeViewItem item in SelectedItems)
            {
                // Each item's own IsEventLock is held while it is deselected. The collection is
                // emptied after the loop so the foreach is not disturbed.
                item.IsEventLock = true;
                item.IsItemSelected = false;
                item.IsEventLock = false;
            }

            SelectedItems.Clear();
        }

        /// <summary>
        /// Updates the adorner.
        /// </summary>
        public void UpdateAdorner()
        {
            if (m_MouseMoveStyle != MouseMoveStyle.Default)
            {
                RemoveCaretAdorner(false);
                return;
            }

            if (!InsertData.IsValid)
            {
                RemoveCaretAdorner(true);
                return;
            }

            RemoveCaretAdorner(false);

            if (InsertData.ThumbnailIndex != -1)
            {
                bool bMaster = false;
                int viewIndex = InsertData.ThumbnailIndex;
                // An insert index equal to GetItemCount has no item of its own. The caret is
                // therefore attached to the last item and marked IsEnd, so it is drawn below that
                // item.
                if (GetItemCount() == InsertData.ThumbnailIndex)
                {
                    // 맨 끝일 경우
                    viewIndex--;
                    bMaster = true;
                }
                var renderItem = GetViewItem(viewIndex);

                if (renderItem != null)
                {
                    m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(renderItem);
                    Point adjust = new Point(0, 0);
                    adjust.Y = -2;
                    if (!renderItem.IsMaster())
                    {
                        adjust.X = -5;
                    }
                    m_CaretAdorner = new HslThumbnailCaretAdorner(renderItem, m_RootPartPanel, this, adjust);
                    m_CaretAdorner.IsEnd = bMaster;
                    m_CaretAdornerLayer.Add(m_CaretAdorner);
                }
            }
        }

        /// <summary>
        /// Gets the insert index.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="isUp">if set to <c>true</c> [is up].</param>
        /// <returns></returns>
        public HslThumbnailInsertData GetInsertIndex(HslThumbnailTreeItem item, bool isUp)
        {
            int index = IndexOf(item);

            // Inserting after an item uses its flat index plus one, which for a master means
            // before its first layout. Example: a master at 3 gives 4.
            if (!isUp)
            {
                index++;
            }

            return new HslThumbnailInsertData(-1, index, true);
        }

        /// <summary>
        /// Called when [mouse down insert cursor].
        /// </summary>
        /// <param name="insertData">The insert data.</param>
        public void OnMouseDownInsertCursor(HslThumbnailInsertData insertData)
        {
            bool bUpdate = false;
            // Only a changed position is reported. InsertData is not set from insertData here:
            // after a change, RemoveCaretAdorner leaves it invalid until something else sets it.
            if (!insertData.Equals(InsertData))
            {
                RemoveCaretAdorner(true);
                bUpdate = true;
            }

            if (bUpdate)
            {
                OnExecuteInsertCursor(insertData.SectionIndex, insertData.ThumbnailIndex, insertData.IsValid);
            }
        }

        /// <summary>
        /// Gets the size of the zoom.
        /// </summary>
        /// <param name="zoom">The zoom.</param>
        /// <returns></returns>
        public Size GetZoomSize(float zoom)
        {
            Size rt = new Size(ActualWidth, ActualHeight);
            // Both sizes are zero until the control has been laid out.
            if (rt.Width == 0 && rt.Height == 0)
            {
                return new Size(0, 0);
            }


            double val = ZoomModel.BaseSize.Width * zoom;
            if (val == 0)
            {
                return new Size(0, 0);
            }

            // This is the inverse of UpdateZoom and gives the control width needed for a given
            // zoom. Example: base width 960 at zoom 0.25 with margins 40 and number column 20
            // gives 320. The scroll bar width is added if the bar is visible, and the height is
            // returned unchanged.
            rt.Width = val + (m_Margin.GetItemTotalMarginWidth() + m_Margin.NumberWidth);

            // VerticalScrollbar 폭을 추가.
            if (m_ScrollViewer != null)
            {
                if (m_ScrollViewer.AniVerticalScrollBar.Visibility == Visibility.Visible)
                {
                    rt.Width += SystemParameters.VerticalScrollBarWidth;
                }
            }
            return rt;
        }

        /// <summary>
        /// Sets the base size.
        /// </summary>
        /// <param name="baseSize">Size of the base.</param>
        public void SetBaseSize(Size baseSize)
        {
            // Notifies the view site only when the base size actually changes.
            if (ZoomModel.BaseSize != baseSize)
            {
                ZoomModel.SetBaseSize(baseSize);

                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateViewLayout();
                }
            }
        }

        /// <summary>
        /// Loadeds the item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void LoadedItem(HslThumbnailTreeItem item)
        {
            if (item == null)
            {
                return;
            }

            if (item.MasterItem == null)
            {
                return;
            }

            if (ViewSite != null)
            {
                // Items without a MasterItem are ignored. The index passed is the position under
                // the master, not the flat index.
                ViewSite.LoadedItem(item, item.MasterItem.IndexOf(item));
            }
        }

        /// <summary>
        /// Clients to screen.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        public Point ClientToScreen(Point point)
        {
            return this.PointToScreen(point);
        }

        /// <summary>
        /// Registers the event.
        /// </summary>
        private void RegisterEvent()
        {
            Loaded += new RoutedEventHandler(HslThumbnailTreeViewCtrl_Loaded);
            GotKeyboardFocus += new KeyboardFocusChangedEventHandler(HslThumbnailTreeViewCtrl_GotKeyboardFocus);
            LayoutUpdated += new EventHandler(HslThumbnailTreeViewCtrl_LayoutUpdated);

            SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(HslThumbnailTreeViewCtrl_SelectedItemChanged);

            PreviewMouseLeftButtonDown += new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseLeftButtonDown);
            PreviewMouseLeftButtonUp += new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseLeftButtonUp);

            PreviewMouseRightButtonDown += new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseRightButtonDown);

            MouseDown += new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_MouseDown);
            MouseLeftButtonUp += new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_MouseLeftButtonUp);
            MouseRightButtonUp += new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_MouseRightButtonUp);

            PreviewMouseMove += new MouseEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseMove);
            MouseMove += new MouseEventHandler(HslThumbnailTreeViewCtrl_MouseMove);

            PreviewMouseWheel += new MouseWheelEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseWheel);
            MouseWheel += new MouseWheelEventHandler(HslThumbnailTreeViewCtrl_MouseWheel);

            PreviewKeyDown += new KeyEventHandler(HslThumbnailTreeViewCtrl_PreviewKeyDown);
            PreviewKeyUp += new KeyEventHandler(HslThumbnailTreeViewCtrl_PreviewKeyUp);

            if (m_ScrollViewer != null)
            {
                m_ScrollViewer.VisibleChanged += new DependencyPropertyChangedEventHandler(ScrollViewer_VisibleChanged);
                m_ScrollViewer.ScrollChanged += new ScrollChangedEventHandler(ScrollViewer_ScrollChanged);
                m_ScrollViewer.ComplateAnimate += new EventHandler(m_ScrollViewer_ComplateAnimate);
            }
        }

        /// <summary>
        /// Unregisters the event.
        /// </summary>
        private void UnregisterEvent()
        {
            Loaded -= new RoutedEventHandler(HslThumbnailTreeViewCtrl_Loaded);
            GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(HslThumbnailTreeViewCtrl_GotKeyboardFocus);
            LayoutUpdated -= new EventHandler(HslThumbnailTreeViewCtrl_LayoutUpdated);

            SelectedItemChanged -= new RoutedPropertyChangedEventHandler<object>(HslThumbnailTreeViewCtrl_SelectedItemChanged);

            PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseLeftButtonDown);
            PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseLeftButtonUp);

            PreviewMouseRightButtonDown -= new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseRightButtonDown);

            MouseDown -= new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_MouseDown);
            MouseLeftButtonUp -= new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_MouseLeftButtonUp);
            MouseRightButtonUp -= new MouseButtonEventHandler(HslThumbnailTreeViewCtrl_MouseRightButtonUp);

            PreviewMouseMove -= new MouseEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseMove);
            MouseMove -= new MouseEventHandler(HslThumbnailTreeViewCtrl_MouseMove);

            PreviewMouseWheel -= new MouseWheelEventHandler(HslThumbnailTreeViewCtrl_PreviewMouseWheel);
            MouseWheel -= new MouseWheelEventHandler(HslThumbnailTreeViewCtrl_MouseWheel);

            PreviewKeyDown -= new KeyEventHandler(HslThumbnailTreeViewCtrl_PreviewKeyDown);
            PreviewKeyUp -= new KeyEventHandler(HslThumbnailTreeViewCtrl_PreviewKeyUp);

            if (m_ScrollViewer != null)
            {
                m_ScrollViewer.VisibleChanged -= new DependencyPropertyChangedEventHandler(ScrollViewer_VisibleChanged);
                m_ScrollViewer.ScrollChanged -= new ScrollChangedEventHandler(ScrollViewer_ScrollChanged);
                m_ScrollViewer.ComplateAnimate -= new EventHandler(m_ScrollViewer_ComplateAnimate);
            }
        }

        /// <summary>
        /// Updates the zoom.
        /// </summary>
        private void UpdateZoom()
        {
            // LayoutUpdated fires after every layout pass, so the work below is skipped when all
            // of these hold: the zoom is set, both item sizes are known, and the width, height and
            // scroll bar visibilities match the values stored below. m_ScrollViewer is used
            // without a null check, so the template must provide PART_ScrollViewer.
            if (ZoomModel.Zoom != 0 && m_MasterItemSize != Size.Empty && m_LayoutItemSize != Size.Empty &&
                m_Margin.IsSame(ActualWidth, ActualHeight, m_ScrollViewer.AniHorizontalScrollBar.Visibility, m_ScrollViewer.AniVerticalScrollBar.Visibility))
            {
                return;
            }

            m_Margin.ThumbnailViewWidth = ActualWidth;
            m_Margin.ThumbnailViewHeight = ActualHeight;
            m_Margin.HorizontalScrollBarVisibility = m_ScrollViewer.AniHorizontalScrollBar.Visibility;
            m_Margin.VerticalScrollBarVisibility = m_ScrollViewer.AniVerticalScrollBar.Visibility;

            double numberWidth = m_Margin.NumberWidth;
            if (ThumbnailItems.Count > 0)
            {
                // Only the first top-level item with a realized container is measured. Every
                // master is sized like it, and its first realized child gives the layout size.
                foreach (HslThumbnailTreeItem item in ThumbnailItems)
                {
                    if (item.IsLayout == true)
                    {
                        continue;
                    }

                    HslThumbnailTreeViewItem viewItem = ItemContainerGenerator.ContainerFromItem(item) as HslThumbnailTreeViewItem;
                    if (viewItem == null)
                    {
                        continue;
                    }

                    Grid numberPanel = HslSearchControl.GetDescendantByName(viewItem, "InfoPane") as Grid;
                    if (numberPanel != null)
                    {
                        // The number column takes the measured InfoPane width only when that width
                        // is above the skin minimum. Otherwise the current NumberWidth stays.
                        if (numberPanel.ActualWidth > ItemNumberMinWidth)
                        {
                            numberWidth = numberPanel.ActualWidth;  // Visibility 값에 상관없이 전체 폭엔 무조건 할당
                        }
                    }

                    m_MasterItemSize = viewItem.ContentBorder.RenderSize;

                    for (int i = 0; i < viewItem.GetChildCount(); i++)
                    {
                        HslThumbnailTreeViewItem childItem = viewItem.GetChildItem(i);
                        if (childItem != null)
                        {
                            m_LayoutItemSize = childItem.RenderSize;
                            break;
                        }
                    }

                    break;
                }
            }

            // Notifies the view site only when the width actually changes.
            SetMarginNumberWidth(numberWidth);

            // Zoom is the width left for the image divided by the base width. Example: ActualWidth
            // 300, margins 40, number column 20 and a 17-wide vertical scroll bar leave 223. With
            // base width 960 the zoom is about 0.232.
            double val = ActualWidth - (m_Margin.GetItemTotalMarginWidth() + numberWidth);

            if (m_ScrollViewer.AniVerticalScrollBar.Visibility == Visibility.Visible)
            {
                val -= SystemParameters.VerticalScrollBarWidth;
            }

            Size baseSize = ZoomModel.BaseSize;
            if (baseSize.Width > 0)
            {
                ZoomModel.Zoom = val / ZoomModel.BaseSize.Width;
            }
            else
            {
                // A zero zoom also keeps the early return above from firing, so a base size set
                // later is picked up.
                ZoomModel.Zoom = 0;
            }
        }

        /// <summary>
        /// Called when [execute add select page].
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="pageGuid">The page unique id.</param>
        private void OnExecuteAddSelectPage(AddSelectType type, string pageGuid)
        {
            if (!IsEventLock)
            {
                if (ExecuteAddSelectPage != null)
                {
                    HslAddSelectPageEventArgs e = new HslAddSelectPageEventArgs();
                    e.Type = type;
                    e.PageGuid = pageGuid;
                    ExecuteAddSelectPage(this, e);
                }
            }
        }

        /// <summary>
        /// Gets the item rect.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private Rect GetItemRect(UIElement item)
        {
            if (item == null)
            {
                return new Rect();
            }

            if (m_ScrollViewer == null)
            {
                return new Rect();
            }

            Rect rt = new Rect();
            try
            {
                // TransformToAncestor throws when item is not under the scroll viewer. The
                // exception text is logged and a zero-size rectangle at the origin
                // is returned.
                GeneralTransform transform = item.TransformToAncestor(m_ScrollViewer);
                rt = transform.TransformBounds(new Rect(new Point(0, 0), item.RenderSize));
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return new Rect();
            }

            return rt;
        }

        /// <summary>
        /// Gets the item rect.
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        /// <returns></returns>
        private Rect GetItemRect(int itemIndex)
        {
            // Out-of-range indexes give Rect.Empty, which ResetScrollPos skips.
            int count = GetItemCount();
            if (itemIndex < 0 || itemIndex >= count)
            {
                return Rect.Empty;
            }

            Rect rt = new Rect(0, 0, 0, 0);
            // Computed from cached sizes rather than from containers, so it also works for items
            // without a realized container. Only masters after the first add the list item margin,
            // and layouts stack without one. Example: master height 100, layout height 60, margin
            // top plus bottom 10, root panel top 5. Index 3, the second master after two layouts,
            // is at 100 + 60 + 60 + 10 + 5 = 235.
            for (int i = 0; i <= itemIndex; i++)
            {
                HslThumbnailTreeItem item = GetItemAt(i);
                if (item != null)
                {
                    double height = 0;
                    if (item.IsLayout)
                    {
                        rt.Width = m_LayoutItemSize.Width;
                        rt.Height = m_LayoutItemSize.Height;
                        height = m_LayoutItemSize.Height;
                    }
                    else
                    {
                        rt.Width = m_MasterItemSize.Width;
                        rt.Height = m_MasterItemSize.Height;
                        height = m_MasterItemSize.Height;

                        if (i != 0)
                        {
                            rt.Y += m_Margin.ListItemMargin.Top + m_Margin.ListItemMargin.Bottom;
                        }
                    }

                    if (i != itemIndex)
                    {
                        rt.Y += height;
                    }
                }
            }

            rt.Y = rt.Y + m_RootPartPanel.Margin.Top;

            return rt;
        }

        /// <summary>
        /// Determines whether [is visible item] [the specified item].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// 	<c>true</c> if [is visible item] [the specified item]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsVisibleItem(UIElement item)
        {
            if (item == null)
            {
                return false;
            }

            if (m_ScrollViewer == null)
            {
                return false;
            }

            Rect itemRect = GetItemRect(item);

            // Any overlap with the scroll viewer's area counts, not full containment.
            Rect rt = new Rect(new Point(0, 0), m_ScrollViewer.RenderSize);

            return rt.IntersectsWith(itemRect);
        }

        /// <summary>
        /// Gets the view item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private HslThumbnailTreeViewItem GetViewItem(int index)
        {
            HslThumbnailTreeItem item = GetItemAt(index);
            if (item == null)
            {
                return null;
            }

            return GetViewItem(item);
        }

        /// <summary>
        /// Gets the view item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private HslThumbnailTreeViewItem GetViewItem(HslThumbnailTreeItem item)
        {
            if (item == null)
            {
                return null;
            }

            HslThumbnailTreeViewItem viewItem = null;
            if (item.IsLayout)
            {
                if (item.MasterItem != null)
                {
                    HslThumbnailTreeViewItem parentItem = ItemContainerGenerator.ContainerFromItem(item.MasterItem) as HslThumbnailTreeViewItem;
                    if (parentItem != null)
                    {
                        viewItem = parentItem.GetChildItem(item);
                    }
                }
            }
            else
            {
                viewItem = ItemContainerGenerator.ContainerFromItem(item) as HslThumbnailTreeViewItem;
            }

            return viewItem;
        }

        /// <summary>
        /// Gets the index of the insert.
        /// </summary>
        /// <param name="pt">The pt.</param>
        /// <returns></returns>
        private HslThumbnailInsertData GetInsertIndex(Point pt)
        {
            // Uses whole containers (false), so a point among a master's layouts still finds that
            // master.
            List<HslThumbnailItemBase> itemArray = GetVisibleMasterItems(false);
            if (itemArray == null)
            {
                return new HslThumbnailInsertData(-1, -1, false);
            }

            foreach (HslThumbnailTreeItem item in itemArray)
            {
                if (item == null)
                    continue;

                HslThumbnailTreeViewItem viewItem = ItemContainerGenerator.ContainerFromItem(item) as HslThumbnailTreeViewItem;
                if (viewItem == null)
                {
                    continue;
                }

                Rect rect = GetItemRect(viewItem);
                // The container rectangle covers the master and all its layouts, while Content
                // covers only the master's own part.
                if (rect.Contains(pt))
                {
                    Rect childRect = GetItemRect(viewItem.Content);

                    int index = IndexOf(item);

                    // A point above the master's own part means insert before the master.
                    if (childRect.Top > pt.Y)
                    {
                        return new HslThumbnailInsertData(-1, index, true);
                    }

                    // A point below it, in the layouts area, means insert after the whole group.
                    // Example: a master at 3 with 3 layouts gives 7, which is the next master's
                    // index.
                    if (childRect.Bottom < pt.Y)
                    {
                        // 마스터에 속한 layout의 수 만큼 더한다.
                        index += item.Layouts.Count + 1;

                        return new HslThumbnailInsertData(-1, index, true);
                    }

                    continue;
                }

                // 가장 위에있는 아이템은 위로 더 마우스를 이동할 경우에도 범위에 들어가도록한다.
                int itemIndex = IndexOf(item);
                if (itemIndex == 0)
                {
                    if (rect.Y >= 0)
                    {
                        rect.Height = rect.Y;
                        rect.Y = 0;
                        if (rect.Contains(pt))
                        {
                            return new HslThumbnailInsertData(-1, 0, true);
                        }
                    }
                }
            }

            // If nothing matched, insert at the end, at GetItemCount.
            return new HslThumbnailInsertData(-1, GetItemCount(), true);
        }

        /// <summary>
        /// Removes the caret adorner.
        /// </summary>
        /// <param name="isClearData">if set to <c>true</c> [is clear data].</param>
        private void RemoveCaretAdorner(bool isClearData)
        {
            if (m_CaretAdornerLayer != null)
            {
                if (m_CaretAdorner != null)
                {
                    m_CaretAdornerLayer.Remove(m_CaretAdorner);
                    m_CaretAdorner = null;
                }
            }

            // With false, InsertData and m_MoveData are kept so a caret can be rebuilt from them.
            // With true, both are reset to invalid.
            if (isClearData)
            {
                InsertData = new HslThumbnailInsertData(-1, -1, false);
                m_MoveData = new HslThumbnailMoveData(-1, false, false, false);
            }
        }

        /// <summary>
        /// Called when [begin drag].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void BeginDrag(MouseEventArgs e)
        {
            if (m_MoveSelectItem == null)
            {
                return;
            }

            // The mode must be Drag before UpdateMoveAdorner runs, which otherwise only removes
            // the caret. It must also be Drag before GetMoveItem, which compares drop indexes
            // through GetDragInsertIndex.
            m_MouseMoveStyle = MouseMoveStyle.Drag;
            // Clears the click insert caret and its data. It also resets m_MoveData, so the first
            // GetMoveItem compares against an invalid value and always builds a caret.
            RemoveCaretAdorner(true);

            m_MoveData = GetMoveItem(e.GetPosition(this));

            UpdateMoveAdorner();

            // Capturing the mouse keeps move and button-up events coming to this control while the
            // pointer is outside it. The drop, the no-drop cursor and auto scroll all depend on
            // those events.
            CaptureMouse();
        }

        /// <summary>
        /// [ 기능 ]
        /// - 드래그 상태를 종료한다.
        /// </summary>
        private void EndDrag()
        {
            // Resets everything a drag set up. It is called on drop, on Escape and on a press
            // during a drag. Clearing the start point means a new drag needs a new press.
            ReleaseMouseCapture();

            RemoveCaretAdorner(true);

            if (m_AutoScrollTimer != null)
            {
                if (m_AutoScrollTimer.IsEnabled)
                {
                    m_AutoScrollTimer.Stop();
                }
            }

            m_DragCopyState = false;

            m_LButtonDownStartPoint = null;

            m_MoveSelectItem = null;

            m_MouseMoveStyle = MouseMoveStyle.Default;
        }

        /// <summary>
        /// Gets the move item.
        /// </summary>
        /// <param name="pt">The pt.</param>
        /// <returns></returns>
        private HslThumbnailMoveData GetMoveItem(Point pt)
        {
            List<HslThumbnailItemBase> itemArray = GetVisibleItems();
            if (itemArray == null)
            {
                return default(HslThumbnailMoveData);
            }

            foreach (HslThumbnailTreeItem item in itemArray)
            {
                if (item == null)
                    continue;

                HslThumbnailTreeViewItem viewItem = GetViewItem(item);
                if (viewItem == null)
                {
                    continue;
                }

                Rect rect = GetItemRect(viewItem.Content);
                rect.X = 0;
                rect.Width = ActualWidth;
                // The hit band spans the full control width and grows by 10 above and below, so
                // the gaps between thumbnails still hit a neighbour. Example: content at Y 200
                // with height 100 becomes a band from 190 to 310.
                rect.Inflate(0, 10);
                if (rect.Contains(pt))
                {
                    // The upper half of the grown band means insert before this item. In the
                    // example above, that is 190 to 250.
                    rect.Height = rect.Height / 2.0;

                    bool isTop = false;
                    if (rect.Contains(pt))
                    {
                        isTop = true;
                    }

                    int index = IndexOf(item);
                    // The lower half of a master means before its first layout. It is expressed as
                    // the next flat index with IsTop true, so only layouts ever keep IsTop false.
                    // Example: a master at flat 3, hit in its lower half, gives 4 with IsTop true.
                    if (!item.IsLayout && !isTop)
                    {
                        index++;
                        isTop = true;
                    }

                    HslThumbnailMoveData data = new HslThumbnailMoveData(index, isTop, true);
                    // IsUpdate is false when the effective drop index has not changed.
                    // UpdateMoveAdorner then keeps the existing caret instead of rebuilding it on
                    // every mouse move. This comparison relies on GetDragInsertIndex returning -1
                    // outside Drag mode.
                    if (GetDragInsertIndex(m_MoveData) == GetDragInsertIndex(data))
                    {
                        data.IsUpdate = false;
                    }

                    return data;
                }
            }

            return default(HslThumbnailMoveData);
        }

        /// <summary>
        /// Auto scroll width drag.
        /// </summary>
        private void AutoScrollWithDrag()
        {
            // The timer is created once and reused. Each tick scrolls by 50 every 50 ms while the
            // last pointer position is within 20 of this control's top or bottom edge. It stops
            // itself once the position is outside that band. EndDrag also stops it.
            if (m_AutoScrollTimer == null)
            {
                m_AutoScrollTimer = new DispatcherTimer();
                m_AutoScrollTimer.Interval = TimeSpan.FromMilliseconds(50);

                m_AutoScrollTimer.Tick += (sender, e) =>
                {
                    if (m_MousePosition.Y < m_DragScrollTolerance)
                    {
                        m_ScrollViewer.TargetVerticalOffset = m_ScrollViewer.VerticalOffset - m_DragScrollOffset;
                    }
                    else if (m_MousePosition.Y > ActualHeight - m_DragScrollTolerance)
                    {
                        m_ScrollViewer.TargetVerticalOffset = m_ScrollViewer.VerticalOffset + m_DragScrollOffset;
                    }
                    else
                    {
                        if (m_AutoScrollTimer.IsEnabled)
                        {
                            m_AutoScrollTimer.Stop();
                        }
                    }
                };
            }

            // The timer is started only from here, so scrolling resumes only after another mouse
            // move into the band.
            if (m_MousePosition.Y < m_DragScrollTolerance ||
                m_MousePosition.Y > ActualHeight - m_DragScrollTolerance)
            {
                if (!m_AutoScrollTimer.IsEnabled)
                {
                    m_AutoScrollTimer.Start();
                }
            }
        }

        /// <summary>
        /// Sets the cursor.
        /// </summary>
        /// <param name="type">The type.</param>
        private void SetCursor(int type)
        {
            if (ViewSite == null)
            {
                return;
            }

            Mouse.SetCursor(ViewSite.GetCursor(type));
        }

        /// <summary>
        /// Updates the move adorner.
        /// </summary>
        private void UpdateMoveAdorner()
        {
            if (m_MouseMoveStyle != MouseMoveStyle.Drag)
            {
                RemoveCaretAdorner(false);
                return;
            }

            if (!m_MoveData.IsValid)
            {
                RemoveCaretAdorner(true);
                return;
            }

            if (!m_MoveData.IsUpdate)
            {
                return;
            }

            RemoveCaretAdorner(false);

            if (m_MoveData.ThumbnailIndex != -1)
            {
                int viewIndex = m_MoveData.ThumbnailIndex;
                // Same end-of-list rule as UpdateAdorner, but here IsEnd comes from IsTop rather
                // than from the end test.
                if (GetItemCount() == m_MoveData.ThumbnailIndex)
                {
                    viewIndex--;
                }
                var renderItem = GetViewItem(viewIndex);

                if (renderItem != null)
                {
                    m_CaretAdornerLayer = AdornerLayer.GetAdornerLayer(renderItem);
                    Point adjust = new Point(0, 0);
                    adjust.Y = -2;
                    if (!renderItem.IsMaster())
                    {
                        adjust.X = -5;
                    }
                    m_CaretAdorner = new HslThumbnailCaretAdorner(renderItem, m_RootPartPanel, this, adjust);
                    m_CaretAdorner.IsEnd = !m_MoveData.IsTop;
                    m_CaretAdorner.IsLoadAnimation = false;
                    m_CaretAdornerLayer.Add(m_CaretAdorner);
                }
            }
        }

        /// <summary>
        /// Gets the index of the drag insert.
        /// </summary>
        /// <param name="moveData">The move data.</param>
        /// <returns></returns>
        private int GetDragInsertIndex(HslThumbnailMoveData moveData)
        {
            if (m_MouseMoveStyle != MouseMoveStyle.Drag)
            {
                return -1;
            }

            if (!moveData.IsValid)
            {
                return -1;
            }

            int index = moveData.ThumbnailIndex;

            // IsTop false means after the item. Example: a layout at 5 hit in its lower half gives
            // 6. The method returns -1 outside Drag mode or for invalid data, and
            // MouseLeftButtonUp treats that as no drop.
            if (!moveData.IsTop)
            {
                index++;
            }

            return index;
        }

        /// <summary>
        /// Sets the width of the margin number.
        /// </summary>
        /// <param name="width">The width.</param>
        private void SetMarginNumberWidth(double width)
        {
            // This runs on every layout pass that gets past UpdateZoom's early return. Notifying
            // only on change keeps repeated passes quiet.
            if (m_Margin.NumberWidth != width)
            {
                m_Margin.SetNumberWidth(width);
                if (ViewSite != null)
                {
                    ViewSite.NotifyUpdateViewLayout();
                }
            }
        }

        /// <summary>
        /// Gets the visible thumbnail index.
        /// </summary>
        /// <returns></returns>
        private KeyValuePair<int, int> GetVisibleThumbnailIndex()
        {
            if (m_ScrollViewer == null)
            {
                return new KeyValuePair<int, int>(-1, -1);
            }

            bool start = false;
            bool end = false;
            int minIndex = -1;
            int maxIndex = -1;
            // The viewport rectangle is in content coordinates, shifted down by VerticalOffset, to
            // match the arithmetic walk below.
            Rect scrollViewerRect = new Rect(0, m_ScrollViewer.VerticalOffset,
                m_ScrollViewer.RenderSize.Width,
                m_ScrollViewer.RenderSize.Height);

            Rect itemRect = new Rect(0, m_RootPartPanel.Margin.Top, 0, 0);
            int count = GetItemCount();
            for (int i = 0; i < count; i++)
            {
                HslThumbnailTreeItem item = GetItemAt(i);
                if (item != null)
                {
                    double height = 0;
                    if (item.IsLayout)
                    {
                        itemRect.Width = m_LayoutItemSize.Width;
                        itemRect.Height = m_LayoutItemSize.Height;
                        height = m_LayoutItemSize.Height;
                    }
                    else
                    {
                        itemRect.Width = m_MasterItemSize.Width;
                        itemRect.Height = m_MasterItemSize.Height;
                        height = m_MasterItemSize.Height;

                        if (i != 0)
                        {
                            itemRect.Y += m_Margin.ListItemMargin.Top + m_Margin.ListItemMargin.Bottom;
                        }
                    }

                    // Key is the first item fully inside the viewport. Value is the last fully
                    // inside item before the first one that is not. If no item is fully inside,
                    // Key stays -1.
                    if (!start)
                    {
                        if (scrollViewerRect.Contains(itemRect))
                        {
                            minIndex = i;
                            start = true;
                        }
                    }
                    else
                    {
                        if (!scrollViewerRect.Contains(itemRect))
                        {
                            maxIndex = i - 1;
                            end = true;
                            break;
                        }
                    }

                    itemRect.Y += height;
                }
            }

            // If the walk reaches the end without leaving the viewport, the last item counts as
            // visible.
            if (!end)
            {
                maxIndex = count - 1;
            }

            return new KeyValuePair<int, int>(minIndex, maxIndex);
        }

        /// <summary>
        /// Resets the scroll pos.
        /// </summary>
        /// <param name="isAnimate">if set to <c>true</c> [is animate].</param>
        /// <returns></returns>
        private bool ResetScrollPos(bool isAnimate)
        {
            // True means the request is finished or dropped, and false leaves it pending for the
            // next LayoutUpdated. An out-of-range index counts as finished.
            if (GetItemCount() <= m_ScrollPosIndex || m_ScrollPosIndex < 0)
            {
                return true;
            }

            // While an animated vertical scroll is running, the request waits.
            if (m_ScrollViewer.IsAnimateVerticalScroll)
            {
                return false;
            }

            KeyValuePair<int, int> visibleInfo = GetVisibleThumbnailIndex();
            // A target that is already fully visible, or a layout with nothing fully visible to
            // measure, needs no scroll.
            if (visibleInfo.Key == -1 || visibleInfo.Value == -1)
            {
                return true;
            }
            else if (m_ScrollPosIndex >= visibleInfo.Key && m_ScrollPosIndex <= visibleInfo.Value)
            {
                return true;
            }

            m_ScrollViewer.IsAnimate = isAnimate;

            Rect resetRect = GetItemRect(m_ScrollPosIndex);
            double dVal = 0;
            // For a target above the viewport, scroll so its top is at the top. The first item
            // goes to 0 instead, so the root panel's top margin is shown as well.
            if (resetRect.Top < m_ScrollViewer.VerticalOffset)
            {
                dVal = resetRect.Top;
                if (m_ScrollPosIndex == 0)
                {
                    dVal = 0;
                }
            }
            else
            {
                // For a target below the viewport, adjust is the shift that would put the target's
                // centre at half the scroll bar's height. The loop walks back over earlier items
                // and takes the top of the earliest one still intersecting the viewport after that
                // shift, so the view starts on an item edge. Example with offset 0, a 100-high
                // target at 600, earlier items 100 high and a 400-high bar: adjust is 600 + 50 -
                // 200 = 450. Items at 500 and 400 still intersect after the shift and the one at
                // 300 does not, so the offset becomes 400.
                double adjust = (resetRect.Top - m_ScrollViewer.VerticalOffset) + resetRect.Height / 2.0 - m_ScrollViewer.AniVerticalScrollBar.ActualHeight / 2.0;

                Rect scrollViewerRect = new Rect(0, m_ScrollViewer.VerticalOffset,
                            m_ScrollViewer.RenderSize.Width,
                            m_ScrollViewer.RenderSize.Height);

                double checkY = resetRect.Top;
                for (int i = m_ScrollPosIndex - 1; i >= 0; i--)
                {
                    Rect itemRect = GetItemRect(i);
                    if (itemRect.IsEmpty)
                    {
                        continue;
                    }

                    Rect visibleRect = itemRect;
                    visibleRect.Offset(0, -adjust);

                    if (!scrollViewerRect.IntersectsWith(visibleRect))
                    {
                        break;
                    }
                    checkY = itemRect.Top;
                    if (i == 0)
                    {
                        checkY = 0;
                    }
                }

                dVal = checkY;
            }

            // Never scrolls past the scroll bar's Maximum.
            dVal = Math.Min(m_ScrollViewer.AniVerticalScrollBar.Maximum, dVal);
            m_ScrollViewer.TargetVerticalOffset = dVal;

            return true;
        }

        #endregion
    }
}

/*
 * A grid that lays out a workspace pane: a caption bar with a close button above a tab control
 * whose tabs sit at the bottom, plus a 4-DIP thumb along one side for resizing. Handlers turn raw
 * mouse, focus and selection input from these parts into higher-level events: caption drag,
 * release and double click; tab item drag-out and double click; close; selection change; edge drag
 * start, progress and end; and focus entry. Fields carry state between handlers so that a press,
 * its moves and its release form one gesture. Dispose unhooks every handler the constructor
 * attached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Workspace의 native 구현: 제목 줄, 항목 탭, 너비를 바꾸는 가장자리.
    /// </summary>
    public class WorkspaceImpl : Grid, IDisposable
    {
        private readonly Border partCaption;
        private readonly TextBlock partCaptionText;
        private readonly TitleButtonImpl partClose;
        private readonly TabControl partTab;
        private readonly Thumb partEdge;
        /// <summary>
        /// Screen position of the mouse at the previous caption press or move. DragChild receives
        /// it together with the current event.
        /// </summary>
        private Point lastMousePoint;
        /// <summary>
        /// Set by a single-click press on the caption and cleared on release. Caption moves without
        /// it are ignored.
        /// </summary>
        private bool isCaptionPressed = false;
        /// <summary>
        /// Set by a single-click press on a tab item. It is cleared on release or when a drag
        /// leaves the pane, so ItemDrag fires at most once per press.
        /// </summary>
        private bool isItemPressed = false;
        private bool disposed = false;

        public WorkspaceImpl()
        {
            // Row 0 sizes to the caption and row 1 takes the rest of the height.
            this.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            this.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            // Columns 0 and 2 are auto-width slots, one of which holds the edge thumb. Column 1
            // holds the caption and the tabs.
            this.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            this.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            this.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            DockPanel captionPanel = new DockPanel();
            this.partClose = new TitleButtonImpl();
            this.partClose.Content = "\u2715";
            // The close button is docked right and added before the caption text, so the text, as
            // the last child, fills what is left.
            DockPanel.SetDock(this.partClose, System.Windows.Controls.Dock.Right);
            captionPanel.Children.Add(this.partClose);
            this.partCaptionText = new TextBlock();
            captionPanel.Children.Add(this.partCaptionText);
            this.partCaption = new Border();
            this.partCaption.Child = captionPanel;
            // The caption goes in the middle column so it never shares a cell with the edge thumb.
            Grid.SetColumn(this.partCaption, 1);
            this.Children.Add(this.partCaption);

            this.partTab = new TabControl();
            this.partTab.TabStripPlacement = System.Windows.Controls.Dock.Bottom;
            Grid.SetRow(this.partTab, 1);
            Grid.SetColumn(this.partTab, 1);
            this.Children.Add(this.partTab);

            this.partEdge = new Thumb();
            this.partEdge.Width = 4;
            this.partEdge.Cursor = Cursors.SizeWE;
            // The edge spans both rows and starts in column 0, the default, until IsEdgeLeft moves
            // it.
            Grid.SetRowSpan(this.partEdge, 2);
            this.Children.Add(this.partEdge);

            this.partCaption.MouseLeftButtonDown += partCaption_MouseLeftButtonDown;
            this.partCaption.MouseMove += partCaption_MouseMove;
            this.partCaption.MouseLeftButtonUp += partCaption_MouseLeftButtonUp;
            this.partClose.Click += partClose_Click;
            this.partTab.SelectionChanged += partTab_SelectionChanged;
            // Preview handlers see presses and moves on the tab control before the tab items act
            // on them.
            this.partTab.PreviewMouseLeftButtonDown += partTab_PreviewMouseLeftButtonDown;
            this.partTab.PreviewMouseMove += partTab_PreviewMouseMove;
            this.partTab.PreviewMouseLeftButtonUp += partTab_PreviewMouseLeftButtonUp;
            this.partEdge.DragStarted += partEdge_DragStarted;
            this.partEdge.DragDelta += partEdge_DragDelta;
            this.partEdge.DragCompleted += partEdge_DragCompleted;
            // Focused fires whenever keyboard focus enters any element within the pane.
            this.IsKeyboardFocusWithinChanged += WorkspaceImpl_IsKeyboardFocusWithinChanged;
        }

        #region Events

        public event MouseEventHandler CaptionDrag;
        public event MouseButtonEventHandler CaptionUp;
        public event EventHandler CaptionDoubleClick;
        public event MouseEventHandler ItemDrag;
        public event EventHandler ItemDoubleClick;
        public event EventHandler CloseClick;
        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// The three edge events carry a newly made MouseEventArgs for the primary mouse, not the
        /// thumb's drag data. EdgeDelta holds the distance.
        /// </summary>
        public event MouseEventHandler EdgeDragStart;
        public event MouseEventHandler EdgeDrag;
        public event MouseEventHandler EdgeDragEnd;
        public event EventHandler Focused;

        /// <summary>
        /// 제목 줄을 끌 때 창을 옮기도록 마지막 마우스 위치(화면 좌표)와 함께 알린다.
        /// </summary>
        public event WindowMoveEventHandler DragChild;

        #endregion

        #region Properties

        public string Caption
        {
            get { return this.partCaptionText.Text; }
            set { this.partCaptionText.Text = value; }
        }

        public Visibility CaptionVisibility
        {
            get { return this.partCaption.Visibility; }
            set { this.partCaption.Visibility = value; }
        }

        public ItemCollection Items
        {
            // This is the tab control's own collection. Header visibility is only recomputed when
            // UpdateTabStripVisibility is called.
            get { return this.partTab.Items; }
        }

        public int SelectedIndex
        {
            get { return this.partTab.SelectedIndex; }
            set { this.partTab.SelectedIndex = value; }
        }

        /// <summary>
        /// 항목이 하나이면 탭 머리글을 숨긴다.
        /// </summary>
        public bool IsSingleMode { get; set; }

        /// <summary>
        /// 가장자리를 왼쪽에 둘지 (오른쪽 패널에 도킹된 작업창)
        /// </summary>
        public bool IsEdgeLeft
        {
            // Column 0 is the left slot and column 2 the right. A new pane reads true here until
            // the value is set.
            get { return Grid.GetColumn(this.partEdge) == 0; }
            set { Grid.SetColumn(this.partEdge, value ? 0 : 2); }
        }

        public Visibility EdgeVisibility
        {
            get { return this.partEdge.Visibility; }
            set { this.partEdge.Visibility = value; }
        }

        /// <summary>
        /// 가장자리를 끄는 동안 누적된 가로 이동량 (DIP)
        /// </summary>
        public double EdgeDelta { get; private set; }

        public FrameworkElement CaptionElement
        {
            get { return this.partCaption; }
        }

        #endregion

        public void UpdateTabStripVisibility()
        {
            // Headers collapse when IsSingleMode is set or at most one item exists. For example, 1
            // item gives Collapsed, while 3 items give Visible unless IsSingleMode is set. Only
            // TabItem entries are changed, and other item objects are skipped.
            Visibility visibility = (this.IsSingleMode || this.partTab.Items.Count <= 1) ? Visibility.Collapsed : Visibility.Visible;
            foreach (object item in this.partTab.Items)
            {
                TabItem tabItem = item as TabItem;
                if (tabItem != null)
                    tabItem.Visibility = visibility;
            }
        }

        #region Event handlers

        private void partCaption_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double click raises CaptionDoubleClick only. It does not start a drag or capture
            // the mouse.
            if (e.ClickCount == 2)
            {
                EventHandler handler = this.CaptionDoubleClick;
                if (handler != null)
                    handler(this, EventArgs.Empty);
                return;
            }
            this.isCaptionPressed = true;
            // The point is kept in screen coordinates, so it stays comparable while the window
            // moves under the pointer.
            this.lastMousePoint = this.partCaption.PointToScreen(e.GetPosition(this.partCaption));
            // Capture keeps move and up events coming to the caption even when the pointer leaves
            // it during a fast drag.
            this.partCaption.CaptureMouse();
        }

        private void partCaption_MouseMove(object sender, MouseEventArgs e)
        {
            // The button must still be held, so moves after an uncaptured release do not keep
            // dragging.
            if (!this.isCaptionPressed || e.LeftButton != MouseButtonState.Pressed)
                return;

            WindowMoveEventHandler dragChild = this.DragChild;
            // DragChild receives the point from before this move, since the field is only updated
            // afterwards.
            if (dragChild != null)
                dragChild(this, this.lastMousePoint, e);
            this.lastMousePoint = this.partCaption.PointToScreen(e.GetPosition(this.partCaption));

            MouseEventHandler handler = this.CaptionDrag;
            if (handler != null)
                handler(this, e);
        }

        private void partCaption_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releases that did not follow a single-click press are ignored, including the release
            // that ends a double click.
            if (!this.isCaptionPressed)
                return;
            this.isCaptionPressed = false;
            // Capture is released before CaptionUp is raised, so its handlers run with the mouse
            // already free.
            this.partCaption.ReleaseMouseCapture();

            MouseButtonEventHandler handler = this.CaptionUp;
            if (handler != null)
                handler(this, e);
        }

        private void partClose_Click(object sender, RoutedEventArgs e)
        {
            EventHandler handler = this.CloseClick;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void partTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles, so selectors inside tab content would also reach this
            // handler. Only the tab control's own change is reported.
            if (e.OriginalSource != this.partTab)
                return;
            EventHandler handler = this.SelectedIndexChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void partTab_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The press is tracked only when FindParent finds a TabItem above the element that was
            // hit.
            if (!(e.OriginalSource is DependencyObject) || Views.Util.FindParent<TabItem>(e.OriginalSource as DependencyObject) == null)
                return;
            // A double click on an item raises ItemDoubleClick and starts no drag tracking.
            if (e.ClickCount == 2)
            {
                EventHandler handler = this.ItemDoubleClick;
                if (handler != null)
                    handler(this, EventArgs.Empty);
                return;
            }
            this.isItemPressed = true;
        }

        private void partTab_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.isItemPressed || e.LeftButton != MouseButtonState.Pressed)
                return;
            // 탭 머리글 밖으로 끌어 낸 경우만 떼어 낸다.
            Point point = e.GetPosition(this);
            // Nothing happens while the pointer is inside this pane's bounds. For example, with
            // ActualWidth 300, X = 150 is ignored, but X = 301 or X = -1 raises ItemDrag.
            if (point.X >= 0 && point.Y >= 0 && point.X <= this.ActualWidth && point.Y <= this.ActualHeight)
                return;
            // The flag is cleared before the event is raised, so further moves in the same press
            // do not raise ItemDrag again.
            this.isItemPressed = false;
            MouseEventHandler handler = this.ItemDrag;
            if (handler != null)
                handler(this, e);
        }

        private void partTab_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Any release inside the tab control ends a press that never left the pane.
            this.isItemPressed = false;
        }

        private void partEdge_DragStarted(object sender, DragStartedEventArgs e)
        {
            // EdgeDelta restarts at zero for each drag and adds up each DragDelta's
            // HorizontalChange. For example, changes of 3, 5 and -2 leave it at 6.
            this.EdgeDelta = 0;
            MouseEventHandler handler = this.EdgeDragStart;
            if (handler != null)
                handler(this, new MouseEventArgs(Mouse.PrimaryDevice, Environment.TickCount));
        }

        private void partEdge_DragDelta(object sender, DragDeltaEventArgs e)
        {
            this.EdgeDelta += e.HorizontalChange;
            MouseEventHandler handler = this.EdgeDrag;
            if (handler != null)
                handler(this, new MouseEventArgs(Mouse.PrimaryDevice, Environment.TickCount));
        }

        private void partEdge_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            MouseEventHandler handler = this.EdgeDragEnd;
            if (handler != null)
                handler(this, new MouseEventArgs(Mouse.PrimaryDevice, Environment.TickCount));
            // EdgeDelta is reset only after the EdgeDragEnd handlers have run, so they can still
            // read the final total.
            this.EdgeDelta = 0;
        }

        private void WorkspaceImpl_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Losing focus raises nothing. Only gaining focus within the pane raises Focused.
            if (!(bool)e.NewValue)
                return;
            EventHandler handler = this.Focused;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        public void Dispose()
        {
            // A second call returns at once, so no handler is removed twice.
            if (this.disposed)
                return;
            this.disposed = true;
            // Every handler attached in the constructor is removed, so the pane stops reacting to
            // its parts.
            this.partCaption.MouseLeftButtonDown -= partCaption_MouseLeftButtonDown;
            this.partCaption.MouseMove -= partCaption_MouseMove;
            this.partCaption.MouseLeftButtonUp -= partCaption_MouseLeftButtonUp;
            this.partClose.Click -= partClose_Click;
            this.partTab.SelectionChanged -= partTab_SelectionChanged;
            this.partTab.PreviewMouseLeftButtonDown -= partTab_PreviewMouseLeftButtonDown;
            this.partTab.PreviewMouseMove -= partTab_PreviewMouseMove;
            this.partTab.PreviewMouseLeftButtonUp -= partTab_PreviewMouseLeftButtonUp;
            this.partEdge.DragStarted -= partEdge_DragStarted;
            this.partEdge.DragDelta -= partEdge_DragDelta;
            this.partEdge.DragCompleted -= partEdge_DragCompleted;
            this.IsKeyboardFocusWithinChanged -= WorkspaceImpl_IsKeyboardFocusWithinChanged;
            // The close button's Dispose clears its bindings, tooltip and content, and then the
            // tab items are emptied.
            this.partClose.Dispose();
            this.partTab.Items.Clear();
        }
    }
}

/*
 * Holds WorkspaceItems as tabs in a WorkspaceImpl, which is created on first access and hooked to
 * all its events at that moment. Insert and Remove keep three things matched: the children list,
 * the native tab items in the same order, and a map from item to its TabItem. Each of them also
 * refreshes the tab strip and the shown caption. Most impl events are raised again with the
 * Workspace as sender. Two are handled here: edge-drag end resizes the workspace by the clamped
 * delta from GetDelta, and close click closes the selected item. The drag helpers let callers test
 * whether the mouse is over the caption or body, move the cursor, and capture the mouse.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 작업창: WorkspaceItem들을 탭으로 담는 컨테이너. 패널에 도킹되거나 떠 있다.
    /// </summary>
    public class Workspace : View
    {
        private WorkspaceImpl impl;
        private readonly List<WorkspaceItem> children = new List<WorkspaceItem>();
        /// <summary>
        /// Links each item to its tab so that Remove and caption changes can find the tab without
        /// searching the impl's items.
        /// </summary>
        private readonly Dictionary<WorkspaceItem, TabItem> tabItems = new Dictionary<WorkspaceItem, TabItem>();
        private AttrType.Dock dock = AttrType.Dock.Right;
        private WorkspaceMode workspaceMode = WorkspaceMode.MultiSingle;
        /// <summary>
        /// Stays at MaxValue, which means no limit on widening, until SetCapacityDelta is called.
        /// </summary>
        private double capacityDelta = double.MaxValue;
        private bool disposed = false;

        public Workspace(Engine engine)
            : base(engine)
        {
            // The state is only stored here; none of the code in this class reads it.
            this.WorkspaceState = WorkspaceState.None;
        }

        #region Events

        public event EventHandler CaptionDoubleClick;
        public event EventHandler ItemDoubleClick;
        public event MouseEventHandler EdgeDrag;
        public event MouseEventHandler EdgeDragStart;
        public event MouseEventHandler EdgeDragEnd;
        public event MouseEventHandler CaptionDrag;
        public event MouseEventHandler ItemDrag;
        public event MouseButtonEventHandler CaptionUp;
        public event EventHandler Focused;

        /// <summary>
        /// 떠 있는 작업창의 제목 줄을 끌 때. sender는 WorkspaceImpl.
        /// </summary>
        public event WindowMoveEventHandler DragChild;

        #endregion

        #region Properties

        /// <summary>
        /// 담고 있는 항목 (순서대로)
        /// </summary>
        public List<WorkspaceItem> Children
        {
            get { return this.children; }
        }

        public AttrType.Dock Dock
        {
            get { return this.dock; }
            set
            {
                this.dock = value;
                // The impl's edge is marked as being on the left only when the workspace is docked
                // Right; every other dock value clears it.
                this.GetImpl().IsEdgeLeft = (value == AttrType.Dock.Right);
            }
        }

        public bool Floating
        {
            // A workspace counts as floating whenever its edge is not Visible. Setting true
            // collapses the edge, and setting false shows it again.
            get { return this.GetImpl().EdgeVisibility != System.Windows.Visibility.Visible; }
            set { this.GetImpl().EdgeVisibility = value ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible; }
        }

        public WorkspaceMode WorkspaceMode
        {
            get { return this.workspaceMode; }
            set
            {
                this.workspaceMode = value;
                // Only Single sets single mode; MultiSingle and any other value clear it. The tab
                // strip is refreshed at once to match.
                this.GetImpl().IsSingleMode = (value == WorkspaceMode.Single);
                this.GetImpl().UpdateTabStripVisibility();
            }
        }

        public WorkspaceState WorkspaceState { get; set; }

        public int SelectedIndex
        {
            get { return this.GetImpl().SelectedIndex; }
            set { this.GetImpl().SelectedIndex = value; }
        }

        public System.Windows.Media.FontFamily FontFamily
        {
            // This uses TextElement's FontFamily property, which inherits down the element tree.
            // Setting it on the impl therefore changes the font of tab headers and item content
            // that do not set their own.
            get { return this.GetImpl().GetValue(TextElementFontFamilyProperty) as System.Windows.Media.FontFamily; }
            set { this.GetImpl().SetValue(TextElementFontFamilyProperty, value); }
        }

        private static readonly DependencyProperty TextElementFontFamilyProperty = System.Windows.Documents.TextElement.FontFamilyProperty;

        public double Width
        {
            get { return this.GetImpl().Width; }
            set { this.GetImpl().Width = value; }
        }

        public double Height
        {
            get { return this.GetImpl().Height; }
            set { this.GetImpl().Height = value; }
        }

        public double MinWidth
        {
            get { return this.GetImpl().MinWidth; }
            set { this.GetImpl().MinWidth = value; }
        }

        public double ActualWidth
        {
            get { return this.GetImpl().ActualWidth; }
        }

        public FlowDirection FlowDirection
        {
            get { return this.GetImpl().FlowDirection; }
            set { this.GetImpl().FlowDirection = value; }
        }

        /// <summary>
        /// 내용이 넓을 때 가로 스크롤 막대를 자동으로 보일지 여부
        /// </summary>
        public bool IsAutoHorizScrollBar
        {
            get { return ScrollViewer.GetHorizontalScrollBarVisibility(this.GetImpl()) == ScrollBarVisibility.Auto; }
            // Setting false disables horizontal scrolling rather than just hiding the bar.
            set { ScrollViewer.SetHorizontalScrollBarVisibility(this.GetImpl(), value ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled); }
        }

        #endregion

        #region Items

        public void Add(WorkspaceItem item)
        {
            // Appends the item by inserting it at the current count.
            this.Insert(this.children.Count, item);
        }

        public void Insert(int index, WorkspaceItem item)
        {
            // A null item, or one already in this workspace, is ignored, so an item cannot get two
            // tabs.
            if (item == null || this.children.Contains(item))
                return;

            // The list insert comes first. An index outside 0..Count throws here, before the tab,
            // the map or the item's links are touched.
            this.children.Insert(index, item);
            item.Parent = this;
            item.Workspace = this;
            // The handler keeps the tab header and the workspace caption in step with the item's
            // caption. Remove unhooks it.
            item.CaptionChanged += item_CaptionChanged;

            TabItem tabItem = new TabItem();
            tabItem.Header = item.Caption;
            tabItem.Content = item.GetNativeImpl();
            this.tabItems[item] = tabItem;
            // The tab goes in at the same index as the list entry, so tab position and child index
            // stay interchangeable.
            this.GetImpl().Items.Insert(index, tabItem);
            this.GetImpl().UpdateTabStripVisibility();
            this.UpdateCaption();
        }

        public void Remove(WorkspaceItem item)
        {
            // An item that is not in this workspace is ignored.
            int index = this.children.IndexOf(item);
            if (index < 0)
                return;

            item.CaptionChanged -= item_CaptionChanged;
            this.children.RemoveAt(index);
            TabItem tabItem;
            if (this.tabItems.TryGetValue(item, out tabItem))
            {
                // The content is cleared so the item's native element is no longer held by the
                // tab; an element can have only one logical parent in WPF.
                tabItem.Content = null;
                this.GetImpl().Items.Remove(tabItem);
                this.tabItems.Remove(item);
            }
            // The item's Workspace and Parent links are cleared only if they still point here. If
            // they already point to another workspace, they are left alone.
            if (item.Workspace == this)
            {
                item.Workspace = null;
                item.Parent = null;
            }
            this.GetImpl().UpdateTabStripVisibility();
            this.UpdateCaption();
        }

        public int IndexOf(WorkspaceItem item)
        {
            return this.children.IndexOf(item);
        }

        public WorkspaceItem GetWorkspaceItem(int index)
        {
            if (index < 0 || index >= this.children.Count)
                return null;
            return this.children[index];
        }

        public int GetWorkspaceItemCount()
        {
            return this.children.Count;
        }

        /// <summary>
        /// 선택된 항목을 닫는다.
        /// </summary>
        public void Close()
        {
            // When nothing is selected, or the index is out of range, nothing is closed.
            WorkspaceItem item = this.GetWorkspaceItem(this.SelectedIndex);
            if (item != null)
                item.CloseWorkspaceItem();
        }

        /// <summary>
        /// 모든 항목을 닫는다.
        /// </summary>
        public void CloseAll()
        {
            // A copy is looped over, so if closing an item removes it from children, the loop is
            // not broken.
            foreach (WorkspaceItem item in this.children.ToArray())
                item.CloseWorkspaceItem();
        }

        #endregion

        #region Drag & docking

        /// <summary>
        /// 가장자리를 끄는 동안의 너비 변화량. SetCapacityDelta로 준 여유를 넘지 않는다.
        /// </summary>
        public double GetDelta()
        {
            // The raw EdgeDelta is first turned into growth, meaning how much the width increases.
            // Growth is capped at capacityDelta and at least MinWidth − ActualWidth, then turned
            // back into the sign of the raw delta. For example, docked left with EdgeDelta 30 and
            // capacity 20: growth 30 is over 20, so 20 is returned. Docked right with MinWidth
            // 100, ActualWidth 150 and EdgeDelta 80: growth is −80, below −50, so 50 is returned.
            double delta = this.GetImpl().EdgeDelta;
            // 왼쪽에 도킹되면 오른쪽으로 끌 때 넓어진다. 오른쪽 도킹은 반대.
            double growth = this.IsLeftDocking() ? delta : -delta;
            if (growth > this.capacityDelta)
                delta = this.IsLeftDocking() ? this.capacityDelta : -this.capacityDelta;
            double minGrowth = this.GetImpl().MinWidth - this.GetImpl().ActualWidth;
            if (growth < minGrowth)
                delta = this.IsLeftDocking() ? minGrowth : -minGrowth;
            return delta;
        }

        /// <summary>
        /// 가장자리를 끌어 넓힐 수 있는 최대량
        /// </summary>
        public void SetCapacityDelta(double delta)
        {
            this.capacityDelta = delta;
        }

        public bool IsLeftDocking()
        {
            // A floating workspace never counts as docked left, whatever its Dock value is, so it
            // is treated like right docking in the edge arithmetic.
            return !this.Floating && this.dock == AttrType.Dock.Left;
        }

        /// <summary>
        /// 병합 대기 중에 마우스가 제목 줄을 벗어났는지 (떼어 낼지)
        /// </summary>
        public bool CheckSeparating(MouseEventArgs e)
        {
            // The check fails when the caption is hidden, so a hidden caption always counts as
            // separating.
            return !IsInside(this.GetImpl().CaptionElement, e);
        }

        /// <summary>
        /// 다른 작업창을 끌어 이 작업창 위에 놓았는지. 제목 줄 위면 병합, 본문 위면 겹침.
        /// </summary>
        public bool CheckMerging(MouseEventArgs e, out bool overlapping)
        {
            overlapping = false;
            // A workspace that is not visible never takes a merge. The caption is tested before
            // the whole body, so a drop on the caption reports a merge with overlapping false.
            if (!this.GetImpl().IsVisible)
                return false;
            if (IsInside(this.GetImpl().CaptionElement, e))
                return true;
            if (IsInside(this.GetImpl(), e))
            {
                overlapping = true;
                return true;
            }
            return false;
        }

        public void SetCaptureMouse(bool capture)
        {
            if (capture)
                this.GetImpl().CaptionElement.CaptureMouse();
            else
                this.GetImpl().CaptionElement.ReleaseMouseCapture();
        }

        public void ClearCursor()
        {
            this.GetImpl().Cursor = null;
        }

        /// <summary>
        /// 작업창 메뉴의 이동(true)/크기 조절(false)을 고른 뒤 커서를 제목 줄/가장자리로 옮긴다.
        /// </summary>
        public void MoveCursorPos(bool isMove)
        {
            // If the caption is not visible, the cursor is left where it is, even for a resize.
            FrameworkElement target = this.GetImpl().CaptionElement;
            if (!target.IsVisible)
                return;
            // A move puts the cursor at the caption's centre. A resize puts it at mid-height, one
            // unit inside the side that is dragged: the right side when docked left, otherwise the
            // left side. For example, a 300-wide left-docked workspace gives x = 299.
            Point point = isMove
                ? new Point(target.ActualWidth / 2, target.ActualHeight / 2)
                : new Point(this.IsLeftDocking() ? this.GetImpl().ActualWidth - 1 : 1, this.GetImpl().ActualHeight / 2);
            // The point is converted to screen coordinates from the element it was measured in,
            // and then cut to whole pixels for SetCursorPos.
            Point screen = (isMove ? target : this.GetImpl()).PointToScreen(point);
            NativeMethods.SetCursorPos((int)screen.X, (int)screen.Y);
            // This cursor stays on the workspace until ClearCursor resets it.
            this.GetImpl().Cursor = isMove ? Cursors.SizeAll : Cursors.SizeWE;
        }

        public void CloseContextMenu()
        {
            if (this.GetImpl().ContextMenu != null)
                this.GetImpl().ContextMenu.IsOpen = false;
        }

        /// <summary>
        /// 담긴 native 뷰(HwndHost)들을 켜거나 끈다. 가장자리를 끄는 동안 끈다.
        /// </summary>
        public void EnableNativeViews(bool enable)
        {
            foreach (WorkspaceItem item in this.children)
            {
                // Only the first HwndHost found breadth-first in each item is switched. Hidden
                // rather than Collapsed keeps the layout from changing while it is off.
                HwndHost host = Util.FindChild<HwndHost>(item.GetNativeImpl());
                if (host != null)
                    host.Visibility = enable ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
        }

        public void NotifySizeChanged()
        {
            foreach (WorkspaceItem item in this.children)
                item.NotifySizeChanged();
        }

        private static bool IsInside(FrameworkElement element, MouseEventArgs e)
        {
            // A missing or invisible element never contains the mouse. The bounds are inclusive on
            // all four sides.
            if (element == null || !element.IsVisible)
                return false;
            Point point = e.GetPosition(element);
            return point.X >= 0 && point.Y >= 0 && point.X <= element.ActualWidth && point.Y <= element.ActualHeight;
        }

        #endregion

        #region View

        private WorkspaceImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new WorkspaceImpl();
                // The initial edge side is taken from the current dock field, so it matches what
                // the Dock setter would give.
                this.impl.IsEdgeLeft = (this.dock == AttrType.Dock.Right);
                this.impl.CaptionDoubleClick += impl_CaptionDoubleClick;
                this.impl.ItemDoubleClick += impl_ItemDoubleClick;
                this.impl.EdgeDrag += impl_EdgeDrag;
                this.impl.EdgeDragStart += impl_EdgeDragStart;
                this.impl.EdgeDragEnd += impl_EdgeDragEnd;
                this.impl.CaptionDrag += impl_CaptionDrag;
                this.impl.ItemDrag += impl_ItemDrag;
                this.impl.CaptionUp += impl_CaptionUp;
                this.impl.Focused += impl_Focused;
                this.impl.DragChild += impl_DragChild;
                this.impl.CloseClick += impl_CloseClick;
                // Every handler hooked here is unhooked again in Dispose.
                this.impl.SelectedIndexChanged += impl_SelectedIndexChanged;
            }
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.children, id, descendant);
        }

        public override void Update(int flag)
        {
            foreach (WorkspaceItem item in this.children)
            {
                // Items that are shown get a normal update; all others get UpdateInvisible with
                // the same flag.
                if (item.VisibilityStatus == AttrType.Visibility.Show)
                    item.Update(flag);
                else
                    item.UpdateInvisible(flag);
            }
        }

        private void UpdateCaption()
        {
            // When the selected index is out of range, the first item's caption is used instead.
            // With no items the caption is null, and the caption visibility keeps its last value.
            WorkspaceItem selected = this.GetWorkspaceItem(this.SelectedIndex);
            if (selected == null && this.children.Count > 0)
                selected = this.children[0];
            this.GetImpl().Caption = selected != null ? selected.Caption : null;
            if (selected != null)
                this.GetImpl().CaptionVisibility = View.ToNativeVisibility(selected.TitleVisibility);
        }

        private void item_CaptionChanged(object sender, EventArgs e)
        {
            WorkspaceItem item = sender as WorkspaceItem;
            TabItem tabItem;
            // Only the sending item's tab header is refreshed, but the workspace caption is
            // recomputed whatever the sender is.
            if (item != null && this.tabItems.TryGetValue(item, out tabItem))
                tabItem.Header = item.Caption;
            this.UpdateCaption();
        }

        private void impl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateCaption();
        }

        private void impl_CloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void impl_CaptionDoubleClick(object sender, EventArgs e)
        {
            // This and the forwarding handlers below raise the public event again with the
            // Workspace as sender, in place of the impl.
            EventHandler handler = this.CaptionDoubleClick;
            if (handler != null)
                handler(this, e);
        }

        private void impl_ItemDoubleClick(object sender, EventArgs e)
        {
            EventHandler handler = this.ItemDoubleClick;
            if (handler != null)
                handler(this, e);
        }

        private void impl_EdgeDrag(object sender, MouseEventArgs e)
        {
            MouseEventHandler handler = this.EdgeDrag;
            if (handler != null)
                handler(this, e);
        }

        private void impl_EdgeDragStart(object sender, MouseEventArgs e)
        {
            MouseEventHandler handler = this.EdgeDragStart;
            if (handler != null)
                handler(this, e);
        }

        private void impl_EdgeDragEnd(object sender, MouseEventArgs e)
        {
            // 끈 만큼 너비를 바꾼다.
            double width = this.GetImpl().ActualWidth + (this.IsLeftDocking() ? this.GetDelta() : -this.GetDelta());
            if (width > 0)
                this.GetImpl().Width = width;
            MouseEventHandler handler = this.EdgeDragEnd;
            if (handler != null)
                handler(this, e);
        }

        private void impl_CaptionDrag(object sender, MouseEventArgs e)
        {
            MouseEventHandler handler = this.CaptionDrag;
            if (handler != null)
                handler(this, e);
        }

        private void impl_ItemDrag(object sender, MouseEventArgs e)
        {
            MouseEventHandler handler = this.ItemDrag;
            if (handler != null)
                handler(this, e);
        }

        private void impl_CaptionUp(object sender, MouseButtonEventArgs e)
        {
            MouseButtonEventHandler handler = this.CaptionUp;
            if (handler != null)
                handler(this, e);
        }

        private void impl_Focused(object sender, EventArgs e)
        {
            EventHandler handler = this.Focused;
            if (handler != null)
                handler(this, e);
        }

        private void impl_DragChild(object sender, Point lastMousePoint, MouseEventArgs e)
        {
            // Caption drags of a docked workspace are not passed on. The original sender and the
            // last mouse point are forwarded unchanged.
            if (!this.Floating)
                return;
            WindowMoveEventHandler handler = this.DragChild;
            if (handler != null)
                handler(sender, lastMousePoint, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                // A copy is looped over because Remove takes items out of children. Each item is
                // unlinked, and its tab emptied, before the impl is released.
                foreach (WorkspaceItem item in this.children.ToArray())
                    this.Remove(item);
                if (this.impl != null)
                {
                    this.impl.CaptionDoubleClick -= impl_CaptionDoubleClick;
                    this.impl.ItemDoubleClick -= impl_ItemDoubleClick;
                    this.impl.EdgeDrag -= impl_EdgeDrag;
                    this.impl.EdgeDragStart -= impl_EdgeDragStart;
                    this.impl.EdgeDragEnd -= impl_EdgeDragEnd;
                    this.impl.CaptionDrag -= impl_CaptionDrag;
                    this.impl.ItemDrag -= impl_ItemDrag;
                    this.impl.CaptionUp -= impl_CaptionUp;
                    this.impl.Focused -= impl_Focused;
                    this.impl.DragChild -= impl_DragChild;
                    this.impl.CloseClick -= impl_CloseClick;
                    this.impl.SelectedIndexChanged -= impl_SelectedIndexChanged;
                    this.impl.Dispose();
                    this.impl = null;
                }
            }
            this.disposed = true;
            base.Dispose(disposing);
        }

        #endregion
    }
}

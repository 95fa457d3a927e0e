/*
 * Keeps an ordered list of Workspace views and lays them out as equal-height rows in a lazily
 * built Grid, with a placeholder border and a 4-DIP highlight indicator on top. Add, Insert and
 * Remove change the list and then call Arrange, which rebuilds the grid. While IsEventLock is on,
 * Arrange only records that it is pending, and switching the lock off runs it once. The drag
 * helpers measure mouse positions against the grid or each workspace with a 20-DIP margin to
 * decide floating, switching or top/bottom docking. CheckDocking succeeds only after
 * CheckDockingPosition has already shown the same position.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 프레임 좌/우에 도킹되어 Workspace들을 위에서 아래로 담는 패널
    /// </summary>
    public class WorkspacePanel : View, Talretec.Controls.Widgets.IEventLocker
    {
        /// <summary>
        /// 패널 가장자리에서 이 거리(DIP) 안으로 끌어 오면 도킹한다.
        /// </summary>
        private const double DockingMargin = 20;

        /// <summary>
        /// GetImpl creates the grid and both borders together, so members that touch partIndicator
        /// or partPlaceholder call GetImpl first to make sure the borders exist.
        /// </summary>
        private Grid impl;
        private Border partIndicator;
        private Border partPlaceholder;
        /// <summary>
        /// List order is row order: the workspace at index i is placed in grid row i.
        /// </summary>
        private readonly List<Workspace> workspaces = new List<Workspace>();
        private DockingPosition dockingPosition = DockingPosition.None;
        private bool expand = true;
        private bool isEventLock = false;
        /// <summary>
        /// Set when Arrange is skipped under the event lock, so that releasing the lock can catch
        /// up.
        /// </summary>
        private bool isArrangePending = false;
        private bool disposed = false;

        public WorkspacePanel(Engine engine)
            : base(engine)
        {
        }

        #region Properties

        /// <summary>
        /// 프레임에서 도킹된 쪽
        /// </summary>
        public System.Windows.Controls.Dock Dock
        {
            get { return DockPanel.GetDock(this.GetImpl()); }
            set { DockPanel.SetDock(this.GetImpl(), value); }
        }

        /// <summary>
        /// 패널을 펼쳐 보일지 여부
        /// </summary>
        public bool Expand
        {
            get { return this.expand; }
            set
            {
                this.expand = value;
                // Setting this to true still leaves the panel collapsed when it has no workspaces
                // and no visible placeholder.
                this.UpdateVisibility();
            }
        }

        /// <summary>
        /// 끌어 온 작업창이 놓일 자리 표시
        /// </summary>
        public DockingPosition DockingPosition
        {
            get { return this.dockingPosition; }
            set
            {
                this.dockingPosition = value;
                // Called only so that partIndicator exists before it is touched.
                this.GetImpl();
                this.partIndicator.Visibility = (value == DockingPosition.None) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                // None and Top both align the indicator to the top; since it spans every row, it
                // marks the top of the first row or the bottom of the last one.
                this.partIndicator.VerticalAlignment = (value == DockingPosition.Bottom) ? VerticalAlignment.Bottom : VerticalAlignment.Top;
            }
        }

        /// <summary>
        /// 켜 두는 동안(저장된 작업창을 한꺼번에 여는 동안)은 다시 배치하지 않고, 끌 때 한 번 배치한다.
        /// </summary>
        public bool IsEventLock
        {
            get { return this.isEventLock; }
            set
            {
                this.isEventLock = value;
                // Releasing the lock with nothing pending does nothing, and turning the lock on
                // never arranges.
                if (!value && this.isArrangePending)
                    this.Arrange();
            }
        }

        #endregion

        #region Workspaces

        public int GetCount()
        {
            return this.workspaces.Count;
        }

        public Workspace GetAt(int index)
        {
            if (index < 0 || index >= this.workspaces.Count)
                return null;
            return this.workspaces[index];
        }

        public int IndexOf(Workspace workspace)
        {
            return this.workspaces.IndexOf(workspace);
        }

        public void Add(Workspace workspace)
        {
            this.Insert(this.workspaces.Count, workspace);
        }

        public void Insert(int index, Workspace workspace)
        {
            if (workspace == null || this.workspaces.Contains(workspace))
                return;
            // An out-of-range index appends; for example, Insert(7, w) with three workspaces puts
            // w at index 3.
            if (index < 0 || index > this.workspaces.Count)
                index = this.workspaces.Count;
            this.workspaces.Insert(index, workspace);
            workspace.Parent = this;
            this.Arrange();
        }

        public void Remove(Workspace workspace)
        {
            // A workspace that isn't in the list is ignored and causes no rearrange.
            if (!this.workspaces.Remove(workspace))
                return;
            // Parent is cleared only if it still points here, so a workspace already moved to
            // another parent keeps that parent.
            if (workspace.Parent == this)
                workspace.Parent = null;
            this.Arrange();
        }

        /// <summary>
        /// 저장된 작업창을 불러오기 전에 패널 자리를 미리 잡아 둘지 여부
        /// </summary>
        public void SetExpandVisibility(bool visible)
        {
            this.GetImpl();
            // The placeholder shows only while the panel is empty, and Arrange hides it once any
            // workspace is present.
            this.partPlaceholder.Visibility = (visible && this.workspaces.Count == 0) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.UpdateVisibility();
        }

        #endregion

        #region Drag & docking

        /// <summary>
        /// 도킹된 작업창을 패널 밖으로 끌어 냈는지 (띄울지)
        /// </summary>
        public bool CheckFloating(Workspace workspace, MouseEventArgs e)
        {
            Point point = e.GetPosition(this.GetImpl());
            double width = this.GetImpl().ActualWidth;
            // Only horizontal distance counts. With a width of 200, X of -21 or 221 means
            // floating, while anything from -20 to 220 stays docked, whatever Y is.
            return point.X < -DockingMargin || point.X > width + DockingMargin;
        }

        /// <summary>
        /// 도킹된 작업창을 같은 패널의 다른 작업창 위로 끌어 왔는지. index는 바꿀 자리.
        /// </summary>
        public bool CheckSwitching(Workspace workspace, MouseEventArgs e, out int index)
        {
            index = -1;
            for (int i = 0; i < this.workspaces.Count; i++)
            {
                Workspace other = this.workspaces[i];
                // The dragged workspace is skipped so it can never match its own row.
                if (other == workspace)
                    continue;
                FrameworkElement element = other.GetNativeImpl();
                Point point = e.GetPosition(element);
                // Each hit test uses that workspace's own coordinates; the first row containing
                // the point wins, and its list index becomes the target.
                if (point.X >= 0 && point.X <= element.ActualWidth && point.Y >= 0 && point.Y <= element.ActualHeight)
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 떠 있는 작업창을 패널의 위/아래 가장자리로 끌어 왔는지. index는 넣을 자리.
        /// </summary>
        public bool CheckDocking(MouseEventArgs e, out int index)
        {
            index = -1;
            DockingPosition position = this.GetDockingPosition(e);
            if (position == DockingPosition.None)
                return false;
            // Top inserts at 0 and Bottom appends, so the index is set even when the method then
            // returns false.
            index = (position == DockingPosition.Top) ? 0 : this.workspaces.Count;
            // True only when the indicator already shows this position from an earlier
            // CheckDockingPosition call.
            return this.dockingPosition == position;
        }

        /// <summary>
        /// 도킹될 자리를 표시한다. 자리가 있으면 true.
        /// </summary>
        public bool CheckDockingPosition(MouseEventArgs e)
        {
            DockingPosition position = this.GetDockingPosition(e);
            this.DockingPosition = position;
            return position != DockingPosition.None;
        }

        private DockingPosition GetDockingPosition(MouseEventArgs e)
        {
            FrameworkElement element = this.GetImpl();
            // A collapsed panel, either not expanded or with nothing in it, never offers a docking
            // position.
            if (!element.IsVisible)
                return DockingPosition.None;
            Point point = e.GetPosition(element);
            // The width is at least 20, so an empty, zero-width panel still accepts X from -20 to
            // 40.
            double width = Math.Max(element.ActualWidth, DockingMargin);
            if (point.X < -DockingMargin || point.X > width + DockingMargin)
                return DockingPosition.None;
            // Each band is 40 DIP tall and centred on its edge. If the panel is shorter than 40,
            // the bands overlap and Top is checked first.
            if (point.Y >= -DockingMargin && point.Y <= DockingMargin)
                return DockingPosition.Top;
            if (point.Y >= element.ActualHeight - DockingMargin && point.Y <= element.ActualHeight + DockingMargin)
                return DockingPosition.Bottom;
            return DockingPosition.None;
        }

        public void UseRtlLayout(bool useRtl)
        {
            this.GetImpl().FlowDirection = useRtl ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        #endregion

        #region View

        private Grid GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new Grid();
                this.partIndicator = new Border();
                this.partIndicator.Height = 4;
                this.partIndicator.Background = SystemColors.HighlightBrush;
                this.partIndicator.Visibility = System.Windows.Visibility.Collapsed;
                System.Windows.Controls.Panel.SetZIndex(this.partIndicator, 1);
                this.partPlaceholder = new Border();
                this.partPlaceholder.Visibility = System.Windows.Visibility.Collapsed;
                // impl is already assigned here, so the GetImpl call inside Arrange returns it
                // instead of recursing.
                this.Arrange();
            }
            return this.impl;
        }

        /// <summary>
        /// 작업창들을 같은 높이의 줄로 다시 놓는다.
        /// </summary>
        private void Arrange()
        {
            // If the grid doesn't exist yet, arranging goes ahead even under the lock, because
            // this call is what builds it.
            if (this.isEventLock && this.impl != null)
            {
                this.isArrangePending = true;
                return;
            }
            this.isArrangePending = false;
            Grid grid = this.GetImpl();
            // The grid is emptied and rebuilt from the list on every call.
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
            for (int i = 0; i < this.workspaces.Count; i++)
            {
                // Equal star heights share the space evenly; with three workspaces, each row gets
                // a third of the height.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                FrameworkElement element = this.workspaces[i].GetNativeImpl();
                Grid.SetRow(element, i);
                grid.Children.Add(element);
            }
            if (this.workspaces.Count > 0)
                this.partPlaceholder.Visibility = System.Windows.Visibility.Collapsed;
            // The placeholder and indicator are added after the rows. ZIndex 1 draws the indicator
            // over the workspaces.
            grid.Children.Add(this.partPlaceholder);
            // The span is at least 1, so the indicator still has a valid span when there are no
            // rows.
            Grid.SetRowSpan(this.partIndicator, Math.Max(1, this.workspaces.Count));
            grid.Children.Add(this.partIndicator);
            this.UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            // The null check covers calls made before GetImpl has built the placeholder, such as
            // setting Expand first.
            bool hasContent = this.workspaces.Count > 0 || (this.partPlaceholder != null && this.partPlaceholder.Visibility == System.Windows.Visibility.Visible);
            this.GetImpl().Visibility = (this.expand && hasContent) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.workspaces, id, descendant);
        }

        public override void Update(int flag)
        {
            UpdateChildren(this.workspaces, flag);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                // Workspaces are only dropped from the list here and keep their Parent value.
                this.workspaces.Clear();
                if (this.impl != null)
                {
                    this.impl.Children.Clear();
                    this.impl = null;
                }
            }
            // Marks the panel so that a second Dispose call returns at once.
            this.disposed = true;
            base.Dispose(disposing);
        }

        #endregion
    }
}

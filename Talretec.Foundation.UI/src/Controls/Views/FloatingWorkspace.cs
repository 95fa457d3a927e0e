/*
 * Wraps a lazily created FloatingWorkspaceImpl window that hosts a Workspace view, and forwards
 * show, hide, move, resize and top-most calls to it. The impl is built on first use against the
 * current frame's native window and hooked for resize and child mouse-up. The Workspace setter
 * hooks the workspace's DragChild event. Dragging a child moves the whole window by the mouse
 * delta and sets the impl's IsDragging flag; the child's mouse-up clears that flag and raises
 * RectChanged. Dispose unhooks these events, then disposes the workspace and the impl.
 */
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Talretec.Controls.Native;

    /// <summary>
    /// FloatingWorkspace
    /// </summary>
    internal sealed class FloatingWorkspace : View, IDisposable
    {
        #region = Workspace =

        private Workspace workspace;
        /// <summary>
        /// Workspace
        /// </summary>
        public Workspace Workspace
        {
            get { return this.workspace; }
            // DragChild is detached from the old workspace first, so a replaced workspace no
            // longer moves this window. The impl's Workspace is then set to the new view's native
            // element or to null. Either branch creates the impl if it does not exist yet.
            set
            {
                // unregist event.
                if (this.workspace != null)
                {
                    this.workspace.DragChild -= Workspace_DragChild;
                }

                this.workspace = value;
                if (this.workspace != null)
                {
                    this.GetImpl().Workspace = this.workspace.GetNativeImpl();

                    // regist event.
                    this.workspace.DragChild += Workspace_DragChild;
                }
                else
                {
                    this.GetImpl().Workspace = null;
                }
            }
        }
        #endregion

        #region = Hwnd =

        /// <summary>
        /// Hwnd.
        /// </summary>
        public IntPtr Hwnd { get { return this.GetImpl().Hwnd; } }
        #endregion

        #region = IsOpen =

        /// <summary>
        /// Is Open.
        /// </summary>
        public bool IsOpen
        {
            // Reads and writes go straight to the impl, so even reading IsOpen creates the impl on
            // first use.
            get { return this.GetImpl().IsOpen; }
            set { this.GetImpl().IsOpen = value; }
        }
        #endregion

        #region = RectChanged =

        /// <summary>
        /// RectChanged event.
        /// </summary>
        public event EventHandler RectChanged;
        #endregion

        #region = FloatingWorkspace =

        /// <summary>
        /// Initializes a new instance of the <see cref="FloatingWorkspace"/> class.
        /// </summary>
        /// <param name="engine"></param>
        public FloatingWorkspace(Engine engine)
            : base(engine)
        {
        }
        #endregion

        #region = Dispose =

        private bool disposed;
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c>
        /// to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();

                // The workspace is disposed before it is set to null. The setter then clears the
                // impl's Workspace while the impl still exists, and the impl is disposed last.
                if (this.Workspace != null)
                {
                    this.Workspace.Dispose();
                    this.Workspace = null;
                }

                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.workspace != null)
            {
                //.Unregist event.
                this.workspace.DragChild -= Workspace_DragChild;
            }
            if (this.impl != null)
            {
                this.impl.Resized -= impl_Resized;
                if (this.impl.Child != null)
                {
                    this.impl.Child.PreviewMouseUp -= Child_PreviewMouseUp;
                }
            }

            // Drops every RectChanged subscriber in one step.
            this.RectChanged = null;
        }
        #endregion

        #region = Find =
        /// <summary>
        /// Find.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="descendant">Search child descendant.</param>
        /// <returns>ITalretecView interface.</returns>
        public override ITalretecView Find(string id, bool descendant)
        {
            // Searches are delegated to the hosted workspace. With no workspace, nothing is found.
            if (this.workspace != null)
            {
                return this.workspace.Find(id, descendant);
            }
            return null;
        }
        #endregion

        #region = Update =
        /// <summary>
        /// Update view.
        /// </summary>
        public override void Update(int flag)
        {
            // Updates are skipped unless the view is shown, so a hidden floating window does no
            // update work.
            if (this.Visibility != AttrType.Visibility.Show)
            {
                return;
            }
            if (this.workspace != null)
            {
                this.workspace.Update(flag);
            }
        }
        #endregion

        #region = GetNativeImpl =
        /// <summary>
        /// GetNativeImpl
        /// </summary>
        /// <returns>The implement object.</returns>
        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }
        #endregion

        #region Private Methods.

        /// <summary>
        /// FloatingWorkspace window move process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="lastMousePoint"></param>
        /// <param name="e"></param>
        private void Workspace_DragChild(object sender, Point lastMousePoint, MouseEventArgs e)
        {
            // The new window position is its current screen rectangle plus the difference between
            // the mouse's screen point and lastMousePoint, all in DIP. Example: a window at (100,
            // 50), a mouse at (230, 80) and lastMousePoint (200, 70) move the window to (130, 60).
            // When the handle is zero, the window is not moved but IsDragging is still set.
            var sz = sender as WorkspaceImpl;

            Point point = CoordinateUtil.GetScreenPoint(sz, e.GetPosition(sz));

            if (this.Hwnd != IntPtr.Zero)
            {
                var sizz = CoordinateUtil.GetWindowRect(this.Hwnd); // DIP.
                double x = sizz.Left + point.X - lastMousePoint.X;
                double y = sizz.Top + point.Y - lastMousePoint.Y;

                this.Move(x, y); // DIP.
            }
            this.GetImpl().IsDragging = true;
        }

        /// <summary>
        /// Child PreviewMouseUp.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Child_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // fire.
            EventHandler h = this.RectChanged;
            // Subscribers receive the mouse button arguments as the EventArgs.
            if (h != null)
            {
                h(this, e);
            }
            // Cleared on every mouse-up in the child, whether or not a drag happened, after
            // RectChanged has been raised.
            this.GetImpl().IsDragging = false;
        }

        private void impl_Resized(object sender, RoutedEventArgs e)
        {
            // Resizes of the impl window are passed on to the workspace through NotifySizeChanged.
            // Without a workspace nothing happens.
            if (this.workspace != null)
            {
                this.workspace.NotifySizeChanged();
            }
        }
        #endregion

        private FloatingWorkspaceImpl impl;
        private FloatingWorkspaceImpl GetImpl()
        {
            if (this.impl == null)
            {
                // The first call builds the impl against the current frame's native window, so
                // Engine.FrameSite.CurrentFrame must be set by then. The handlers are attached
                // only here, once, and UnregisterEvent removes them.
                var frameImpl = this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as FrameWindowImpl;
                this.impl = new FloatingWorkspaceImpl(this.Engine, frameImpl);

                // register.
                this.impl.Child.PreviewMouseUp += Child_PreviewMouseUp;
                this.impl.Resized += impl_Resized;
            }
            return this.impl;
        }

        #region = Rtl =
        /// <summary>
        /// Use rtl layout.
        /// </summary>
        /// <param name="useRtl">RTL.</param>
        public void UseRtlLayout(bool useRtl)
        {
            // A workspace must be set. The direction is applied to the workspace, not to the
            // window.
            this.Workspace.FlowDirection = (useRtl == true) ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }
        #endregion

        #region = Window =
        /// <summary>
        /// Move.
        /// </summary>
        /// <param name="dipX">DIP X.</param>
        /// <param name="dipY">DIP Y.</param>
        public void Move(double dipX, double dipY)
        {
            // Every window operation goes through GetImpl, so any of them creates the impl if it
            // does not exist yet. Move and Resize take DIP values.
            this.GetImpl().Move(dipX, dipY);
        }

        /// <summary>
        /// Resize.
        /// </summary>
        /// <param name="dipRect">Rectangle (DIP).</param>
        public void Resize(Rect dipRect)
        {
            this.GetImpl().Resize(dipRect);
        }
        /// <summary>
        /// Get rectangle(DIP).
        /// </summary>
        public Rect GetRect()
        {
            return this.GetImpl().GetRect();
        }
        /// <summary>
        /// Show.
        /// </summary>
        public void Show()
        {
            this.GetImpl().Show();
        }
        /// <summary>
        /// Hide.
        /// </summary>
        public void Hide()
        {
            this.GetImpl().Hide();
        }
        /// <summary>
        /// TOP MOST.
        /// </summary>
        public void SetTopMost()
        {
            this.GetImpl().SetTopMost();
        }
        #endregion
    }
}

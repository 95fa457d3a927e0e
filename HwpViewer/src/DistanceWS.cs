/*
 * Hosts a distance view inside a workspace panel, with its own vertical and horizontal scroll bars
 * laid out on a grid that is found by control name. Scroll bar events are turned into engine
 * scroll commands for the view. GetScrollInfo and SetScrollInfo keep the last range set for each
 * bar. Update rebuilds the view on an active-document change outside print modes and split
 * selections, then passes the view proxy to the frame. Initialization must run before parent
 * changes or updates, since both use the grid and view it creates.
 */
using HwpEngineWrapper;
using Hwp.Dlg;
using System;
using System.Windows.Controls.Primitives;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hwp.Updater;
using ScrollBar = Talretec.Controls.Widgets.ScrollBar;

namespace Hwp
{
    public class DistanceWS : WorkspaceItem, IHwpViewSiteCli
    {
        #region Ctor/Init

        private Grid grid;
        private DistanceView distanceView;
        private ScrollBar vertScrollbar;
        private ScrollBar horzScrollbar;
        /// <summary>
        /// Guards Dispose so the view is disposed and base.Dispose runs at most once.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Last range set for each bar; GetScrollInfo answers from these, so a bar only has values
        /// here after SetScrollInfo has run for it.
        /// </summary>
        private ScrollInfo curVertScrollInfo;
        private ScrollInfo curHorzScrollInfo;

        /// <summary>
        /// Frame of the current frame window, resolved in OnInitialized and cleared on dispose;
        /// Update reads its mode and split state.
        /// </summary>
        private HwpFrame Frame { get; set; }

        /// <summary>
        /// All widget lookup waits for the Initialized event; after initialization two
        /// ParentChanged handlers are attached, this one and the one added at its end.
        /// </summary>
        public DistanceWS() : base(HwpApp.ControlEngine)
        {
            Initialized   += OnInitialized;
            ParentChanged += OnParentChanged;
        }

        /// <summary>
        /// 거리뷰 보여주기
        /// </summary>
        private void ChangeDistanceView()
        {
            // Replaces the view instead of reusing it: the old view leaves cell (0,0), a fresh
            // non-master-page view takes the same cell, and layout is forced so it sizes at once.
            grid.Remove(distanceView);
            distanceView = new DistanceView(Frame, this, false);
            grid.Add(distanceView, 0, 0, 1, 1);
            distanceView.UpdateLayout();
        }

        private void OnParentChanged(object sender, EventArgs e)
        {
            ChangeDistanceView();
            return;
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            // Resolves the frame that owns the workspace's frame window; Update and every new view
            // depend on it.
            Frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Get(WorkspaceManager.frameWindow);

            // The scroll bars come from the loaded layout and are detached, then re-added, so the
            // grid ends with the view at (0,0), the vertical bar at (0,1) and the horizontal bar
            // at (1,0).
            grid          = Find("IDC_MainGrid", true)      as Grid;
            distanceView  = new DistanceView(Frame, this, isMasterPage: false);
            vertScrollbar = Find("IDC_VertScrollbar", true) as ScrollBar;
            horzScrollbar = Find("IDC_HorzScrollbar", true) as ScrollBar;

            // Setup
            distanceView.ViewSiteCli = this;

            // Both bars send user scrolling to the view through OnVScroll and OnHScroll.
            vertScrollbar.Scroll += OnVScroll;
            horzScrollbar.Scroll += OnHScroll;

            // Add widgets
            grid.Detach(vertScrollbar);
            grid.Detach(horzScrollbar);

            grid.Add(distanceView,  0, 0, 1, 1);
            grid.Add(vertScrollbar, 0, 1, 1, 1);
            grid.Add(horzScrollbar, 1, 0, 1, 1);
            // Second ParentChanged handler: it passes the sender, cast to a window handle, to the
            // view as its new parent.
            ParentChanged += new EventHandler(DistanceWS_ParentChanged);
            return;
        }

        public override void NotifySizeChanged()
        {
            base.NotifySizeChanged();
            // Only a floating workspace marks the view for refresh on resize; a docked one just
            // gets the base behaviour.
            if (distanceView != null && Workspace != null && Workspace.Floating)
            {
                distanceView.IsNeedUpdate = true;
            }
        }

        void DistanceWS_ParentChanged(object sender, EventArgs e)
        {
            distanceView.SetParent((IntPtr)sender);
        }
        #endregion

        #region Libraries/Events
        private void OnVScroll(object sender, ScrollEventArgs e)
        {
            // Converts the bar's event type to the engine's integer command code and truncates the
            // double position, e.g. 120.7 becomes 120. Marking the event handled stops further
            // routing.
            int scrollCommandType = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
            int newValue = (int)e.NewValue;
            distanceView.OnVScroll(scrollCommandType, newValue);
            e.Handled = true;
        }

        private void OnHScroll(object sender, ScrollEventArgs e)
        {
            int scrollCommandType = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
            int newValue = (int)e.NewValue;
            distanceView.OnHScroll(scrollCommandType, newValue);
            e.Handled = true;
        }
        #endregion

        #region Libraries/Update
        public override void Update(int flag)
        {
            // Nothing happens unless the workspace is shown, so a hidden one neither rebuilds the
            // view nor notifies the frame.
            int visibility = (int)Visibility;
            if (visibility != (int)AttrType.Visibility.Show)
            {
                return;
            }

            if (UpdateFlag.IsContainExceptAll(flag, UpdateFlag.ActiveDocumentChanged))
            {
                if (distanceView.ViewProxy != null)
                {
                    // A new view is built only outside both print modes and when none of the three
                    // split selections is active; otherwise the existing view stays.
                    if (Frame.FrameMode != HwpDef.FrameModeFlag.PRINT
                        && Frame.FrameMode != HwpDef.FrameModeFlag.PRODUCTIVE_PRINT
                        && Frame.LayoutManager.SplitState != HwpDef.SplitViewState.HORIZONTAL_SPLIT_LEFT_SELECTED
                        && Frame.LayoutManager.SplitState != HwpDef.SplitViewState.HORIZONTAL_SPLIT_RIGHT_SELECTED
                        && Frame.LayoutManager.SplitState != HwpDef.SplitViewState.VERTICAL_SPLIT_SELECTED)
                    {
                        ChangeDistanceView();
                    }
                }
            }

            // Runs on every visible update, not just document changes, whenever the view has a
            // proxy and the frame is not printing.
            if (distanceView.ViewProxy != null && Frame.FrameMode != HwpDef.FrameModeFlag.PRINT && Frame.FrameMode != HwpDef.FrameModeFlag.PRODUCTIVE_PRINT)
            {
                Frame.FrameProxy.NotifyDistanceWS(distanceView.ViewProxy);
            }
        }
        public override void UpdateInvisible(int flag)
        {
            // While collapsed, only an active-document change is forwarded, with the flag narrowed
            // to that single bit.
            if (VisibilityStatus == AttrType.Visibility.Collapse)
            {
                if (distanceView != null && distanceView.ViewProxy != null)
                {
                    if (UpdateFlag.IsContainExceptAll(flag, UpdateFlag.ActiveDocumentChanged))
                    {
                        Update(UpdateFlag.ActiveDocumentChanged);
                    }
                }
            }
        }
        #endregion

        #region Libraries/Method
        public IntPtr GetViewHandle()
        {
            // Returns a zero handle when no view exists.
            return distanceView != null ? distanceView.GetViewHandle() : IntPtr.Zero;
        }
        #endregion

        #region Libraries/Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // Managed parts are released only on explicit disposal; the flag is set after
            // base.Dispose, so a repeated call returns early.
            if (disposing)
            {
                if (distanceView != null)
                {
                    distanceView.Dispose();
                }
                Frame = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }
        #endregion

        #region IHwpViewSiteCli Members
        public void GetScrollInfo(int barType, ScrollInfo scrollInfo)
        {
            // Copies the four fields into the caller's object instead of handing back the stored
            // one.
            var info = barType == (int)HwpDef.ScrollBarType.SB_VERT ? curVertScrollInfo : curHorzScrollInfo;
            scrollInfo.nMin = info.nMin;
            scrollInfo.nMax = info.nMax;
            scrollInfo.nPage = info.nPage;
            scrollInfo.nPos = info.nPos;
        }

        public void SetScrollInfo(int barType, ScrollInfo scrollInfo)
        {
            // get windows scrollbar
            var scrollBar = (barType == (int)HwpDef.ScrollBarType.SB_VERT) ? vertScrollbar.GetNativeImpl() as System.Windows.Controls.Primitives.ScrollBar : horzScrollbar.GetNativeImpl() as System.Windows.Controls.Primitives.ScrollBar;

            // Maps the engine's page-based range onto the WPF bar, whose Maximum is the highest
            // thumb position. With nMin 0, nMax 1000 and nPage 200, the bar runs 0 to 800 with a
            // viewport of 200. A negative nPage keeps the previous viewport size.
            scrollBar.Minimum = scrollInfo.nMin;
            scrollBar.Maximum = scrollInfo.nMax - scrollInfo.nPage;
            scrollBar.ViewportSize = scrollInfo.nPage >= 0 ? scrollInfo.nPage : scrollBar.ViewportSize;
            scrollBar.Value = scrollInfo.nPos;

            //현재 scrollInfo 설정
            if (barType == (int)HwpDef.ScrollBarType.SB_VERT)
            {
                // Stored so a later GetScrollInfo on the same bar returns these values.
                curVertScrollInfo = scrollInfo;
            }
            else
            {
                curHorzScrollInfo = scrollInfo;
            }
        }

        /// <summary>
        /// Never consumes a key.
        /// </summary>
        public bool ProcessShortCut(int key)
        {
            return false;
        }
        #endregion
    }
}

/*
 * Keeps the two page layouts of a frame, normal editing and print preview, and switches between
 * them. Each layout is created lazily on first use and kept until Dispose. SetActiveLayout records
 * the chosen type, then calls UpdateLayout, which creates the layout if needed and refreshes it.
 * In normal mode the refresh takes a bitmask of HclDef.UpdateLayoutType flags, so callers can
 * refresh only some parts. Focus, view-area size and equation-bar visibility are passed on to
 * whichever layout is active.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Talretec.Controls.Views;

using Hcl.Dlg;
using Hcl.Define;

namespace Hcl.Layout
{
	public class HclLayoutManager : IDisposable
	{
		/// <summary>
		/// Null until InitLayout first builds it, and null again after Dispose.
		/// </summary>
		private HclNormalLayout normalLayout;
		/// <summary>
		/// Null until InitLayout first builds it, and null again after Dispose.
		/// </summary>
		private HclPreviewLayout previewLayout;

		/// <summary>
		/// Holds the enum's zero value until SetActiveLayout runs; UpdateLayout, GetViewAreaSize
		/// and SetFocus all branch on it.
		/// </summary>
		private HclDef.FrameLayout activeLayoutType;

		private bool disposed = false;

		public HclFrame Frame { get; private set; }
		public HclNormalLayout HclNormalLayout { get { return normalLayout; } }
		public HclPreviewLayout HclPreviewLayout { get { return previewLayout; } }

		public HclLayoutManager(HclFrame frame)
		{
			this.Frame = frame;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Repeated Dispose calls return here, so each layout is disposed at most once.
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				if (normalLayout != null)
				{
					normalLayout.Dispose();
					normalLayout = null;
				}

				if (previewLayout != null)
				{
					previewLayout.Dispose();
					previewLayout = null;
				}

                Frame = null;
			}

			disposed = true;
		}

		public HclDef.FrameLayout GetActiveLayoutType()
		{
			return activeLayoutType;
		}

		public void SetActiveLayout(HclDef.FrameLayout layoutType)
		{
			// Stored before UpdateLayout, because UpdateLayout reads it back through
			// GetActiveLayoutType to choose, and if needed create, the layout to refresh.
			activeLayoutType = layoutType;

			//레이아웃 업데이트
			UpdateLayout();

			// Print preview turns off the context menus of the menu bar and the toolbox panel, and
			// Normal turns them back on; the toolbox is left alone when IsViewer() is true.
			switch (layoutType)
			{
				case HclDef.FrameLayout.Normal:
					if (!HclApp.Instance.IsViewer())
					{
                        Frame.FrameWindow.ToolBoxPanel.SetShowContextMenu(true);
					}
                    Frame.FrameWindow.MenuBar.SetShowContextMenu(true);
					break;

				case HclDef.FrameLayout.PrintPreview:
					if (!HclApp.Instance.IsViewer())
					{
                        Frame.FrameWindow.ToolBoxPanel.SetShowContextMenu(false);
					}
                    Frame.FrameWindow.MenuBar.SetShowContextMenu(false);
					break;
			}
		}

		public bool InitLayout(HclDef.FrameLayout layoutType)
		{
			// True only when this call created the layout; a layout that already exists gives
			// false.
			bool bLayoutInit = false;

			switch (layoutType)
			{
				case HclDef.FrameLayout.Normal:
					if (normalLayout == null)
					{
						normalLayout = new HclNormalLayout(this);
						normalLayout.InitLayout();
                        normalLayout.SetWorkspaceManager(Frame.FrameWindow.WorkspaceManager);
                        bLayoutInit = true;
					}

					// Runs on every Normal call, even when the layout already existed, so in
					// viewer mode the equation bar stays collapsed.
					if (HclApp.Instance.IsViewer())
					{
						SetEqViewVisibility(Visibility.Collapsed);
					}
					break;

				case HclDef.FrameLayout.PrintPreview:
					if (previewLayout == null)
					{
						previewLayout = new HclPreviewLayout(this);
						previewLayout.InitLayout();
						bLayoutInit = true;
					}
					break;
			}

			return bLayoutInit;
		}

		public void UpdateLayout()
		{
			// -1 has every bit set, so each flag test in UpdateLayoutNormal matches and a full
			// refresh runs.
			UpdateLayout(-1);
		}

		public void UpdateLayout(int updateType)
		{
			// The first update for a layout type builds that layout.
			if (GetLayout(this.GetActiveLayoutType()) == null)
			{
				this.InitLayout(this.GetActiveLayoutType());
			}

			switch (this.GetActiveLayoutType())
			{
				case HclDef.FrameLayout.Normal:
					UpdateLayoutNormal(updateType);
					break;

				case HclDef.FrameLayout.PrintPreview:
					UpdateLayoutPrintPreview(updateType);
					break;
			}
		}

        public void UpdateLayoutNormal(int updateType)
        {
            // Until the sheet tab view is loaded, the requested updates are dropped, not queued.
            if (normalLayout != null && normalLayout.SheetTabView.IsLoaded)
            {
                // Each part is refreshed only if its flag bit is set; for example,
                // SheetTab|StatusBar refreshes just the tabs and the status bar.
                if ((updateType & (int)HclDef.UpdateLayoutType.SheetTab) > 0)
                {
                    normalLayout.SheetTabView.UpdateSheetTab();
                }

                if ((updateType & (int)HclDef.UpdateLayoutType.EqBar) > 0
                    && !HclApp.Instance.IsViewer())
                {
                    // Starts as true and is passed by ref to GetProperty, which may overwrite it
                    // with the stored setting.
                    bool bEqBarVisible = true;
                    HclApp.Instance.AppProperty.GetProperty((uint)HclDef.AppPropertyID.EQUATIONVIEWVIEW, ref bEqBarVisible);
                    SetEqViewVisibility(bEqBarVisible ? Visibility.Visible : Visibility.Collapsed);
                }

                if ((updateType & (int)HclDef.UpdateLayoutType.StatusBar) > 0)
                {
                    bool bStatusBarShow = true;
                    HclApp.Instance.AppProperty.GetProperty((uint)HclDef.AppPropertyID.STATUSBARVIEW, ref bStatusBarShow);

                    // Switches back from the preview status bar id that UpdateLayoutPrintPreview
                    // sets.
                    Frame.FrameWindow.StatusBarPanel.CurrentStatusBarId = "IDC_DefaultStatusBar";
                    Frame.FrameWindow.ShowStatusBar(bStatusBarShow);
                }

                if ((updateType & (int)HclDef.UpdateLayoutType.SheetTabsVisible) > 0)
                {
                    bool bTabsVisible = Frame.FrameProxy.GetSheetTabsVisibleFlag();
                    // The value is compared first, so the property is set only when the frame's
                    // flag differs.
                    if (normalLayout.SheetTabView.EnableTabArea != bTabsVisible)
                    {
                        normalLayout.SheetTabView.EnableTabArea = bTabsVisible;
                    }
                }

                if ((updateType & (int)HclDef.UpdateLayoutType.HScrollBarVisible) > 0)
                {
                    bool bHBarVisible = Frame.FrameProxy.GetHScrollBarVisibleFlag();
                    if (normalLayout.SheetTabView.VisibleHorizScrollBar != bHBarVisible)
                    {
                        normalLayout.SheetTabView.VisibleHorizScrollBar = bHBarVisible;
                    }
                }

                if ((updateType & (int)HclDef.UpdateLayoutType.VScrollBarVisible) > 0)
                {
                    bool bVBarVisible = Frame.FrameProxy.GetVScrollBarVisibleFlag();
                    if (normalLayout.SheetTabView.VisibleVertScrollBar != bVBarVisible)
                    {
                        normalLayout.SheetTabView.VisibleVertScrollBar = bVBarVisible;
                    }
                }

                if ((updateType & (int)HclDef.UpdateLayoutType.ToolBox) > 0)
                {
                    Frame.UpdateToolBox(true);
                }

                if ((updateType & (int)HclDef.UpdateLayoutType.Workspace) > 0)
                {
                    Frame.UpdateWorkspace(null);
                }

                if ((updateType & (int)HclDef.UpdateLayoutType.WorkspaceFloatingWin) > 0)
                {
                    Frame.UpdateFloatingWorkspacePos();
                }
            }
        }

        public void UpdateLayoutPrintPreview(int updateType)
        {
            // updateType is ignored here; the whole preview is always refreshed and shown with its
            // own status bar.
            if (previewLayout != null)
            {
                previewLayout.UpdateLayout();
                previewLayout.Visibility = Visibility.Visible;

                //윈도우 하단을 출력 모드로 변경
                Frame.FrameWindow.StatusBarPanel.CurrentStatusBarId = "IDC_PreviewStatusBar";
                Frame.FrameWindow.ShowStatusBar(true);
            }
        }

		public FrameworkElement GetLayout(HclDef.FrameLayout layoutType)
		{
			switch (layoutType)
			{
				case HclDef.FrameLayout.Normal:
					return normalLayout;

				case HclDef.FrameLayout.PrintPreview:
					return previewLayout;
			}

			// Enum values other than Normal and PrintPreview have no layout.
			return null;
		}

		public Visibility GetEqViewVisibility()
		{
			if (normalLayout == null)
			{
				return Visibility.Collapsed;
			}

			return normalLayout.EqView.Visibility;
		}

		public void SetEqViewVisibility(Visibility visibility)
		{
			if (normalLayout == null)
			{
				return;
			}

			normalLayout.SetEqViewVisibility(visibility);
		}

		public Size GetViewAreaSize()
		{
			// Returns an empty size while the active layout has not been created yet.
			if (GetLayout(this.GetActiveLayoutType()) != null)
			{
				switch (this.GetActiveLayoutType())
				{
					case HclDef.FrameLayout.Normal:
						return normalLayout.SheetTabView.ViewAreaSize;

					case HclDef.FrameLayout.PrintPreview:
						return previewLayout.ViewAreaSize;
				}
			}

			return new Size(0, 0);
		}

		public void SetFocus()
		{
			switch (this.GetActiveLayoutType())
			{
				case HclDef.FrameLayout.Normal:
					normalLayout.SetFocus();
					break;

				case HclDef.FrameLayout.PrintPreview:
					previewLayout.SetFocus();
					break;
			}
		}
	}
}

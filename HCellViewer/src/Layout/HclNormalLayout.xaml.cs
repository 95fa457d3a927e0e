/*
 * Builds the normal editing layout as a Grid with two panes: ViewPane holds the sheet tab view and
 * EqViewPane holds the equation bar. The height of the equation bar row is measured once, after
 * the row first lays out with a nonzero height. From that one value the code derives a default
 * height, the height of one editor line, the margin and an expanded height of four lines.
 * Visible-line counts, the expand button and visibility changes then set the row height in pixels
 * from these values. The layout also handles skin changes and workspace edge drags, and Dispose
 * detaches its handlers before disposing the child views.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Hcl.Dlg;
using Hcl.View;
using Hcl.Define;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;


namespace Hcl.Layout
{
	/// <summary>
	/// HclNormalLayout.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class HclNormalLayout : Grid, IDisposable
	{
        #region Define Field/Property

        // Dispose 처리 여부.
        private bool disposed = false;

        private HclLayoutManager layoutManager;
        private HclEqView eqView;
        private HclSheetTabView sheetTabView;

        /// <summary>
        /// These four values are zero until InitEqViewBaseHeight measures them, and they are
        /// measured only once.
        /// </summary>
        private double eqViewDefaultHeight;
        private double eqViewEditorLineHeight;
        private double eqViewEditorMarginHeight;
        private double eqViewExpandedHeight;

        /// <summary>
        /// Stored so that UnregisterEvent can detach the drag handlers from this manager.
        /// </summary>
        public WorkspaceManager m_WorkspaceManager = null;

        #endregion Define Field/Property


        public bool isPopupEQEditMode
        {
            get
            {
                // Returns false when no equation view has been created.
                if (null == eqView)
                {
                    return false;
                }
                return eqView.isPopupEQEditMode;
            }
        }

        public HclFrame Frame
		{
			get
			{
				if (layoutManager == null)
				{
					return null;
				}

				return layoutManager.Frame;
			}
		}

        /// <summary>
        /// 에디터 영역의 시트탭뷰 (읽기 전용)
        /// </summary>
        public HclSheetTabView SheetTabView
        {
            get
            {
                return sheetTabView;
            }
        }

		/// <summary>
		/// 수식 편집 창 (읽기 전용)
		/// </summary>
		public HclEqView EqView
		{
			get
			{
				return eqView;
			}
		}

		public int EqBarHeight
		{
			get
			{
				// The cast to int truncates, so an actual height of 30.7 gives 30.
				return (int)EqViewRowDefinition.ActualHeight;
			}
		}

		public int EqBarVisibleLines
		{
			get
			{
				// Returns 1 until the base heights have been measured.
				if (this.EqViewDefaultHeight > 0d)
				{
					// With a margin of 10, a line height of 20 and an actual row height of 90,
					// this gives (90 - 10) / 20 = 4 lines.
					return (int)((this.EqViewRowDefinition.ActualHeight - this.eqViewEditorMarginHeight) / this.eqViewEditorLineHeight);
				}

				return 1;
			}
			set
			{
				// Values below 1 are ignored and leave the row unchanged.
				if (value < 1)
				{
					return;
				}

				// With a margin of 10 and a line of 20, value 3 gives 70, which is above a default
				// of 30, so Expanded becomes true; value 1 gives 30, which is not above it, so
				// Expanded becomes false.
				double height = this.eqViewEditorMarginHeight + (this.eqViewEditorLineHeight * value);
				this.EqViewRowDefinition.Height = new GridLength(height);
				this.EqView.Expanded = height > this.EqViewDefaultHeight;
			}
		}

		public double EqViewDefaultHeight
		{
			get
			{
				// Reading this triggers the measurement; the value stays 0 until the row has a
				// nonzero actual height.
				this.InitEqViewBaseHeight();
				return this.eqViewDefaultHeight;
			}
		}

		public double EqViewExpandedHeight
		{
			get
			{
				this.InitEqViewBaseHeight();
				return this.eqViewExpandedHeight;
			}
			set
			{
				this.eqViewExpandedHeight = value;
			}
		}

		public int EqResizerHeight
		{
			get
			{
				int height = 0;
				// Zero unless the equation view exists, has its extension and is expanded.
				if (eqView != null && this.eqView.EqEditExt != null && this.eqView.Expanded)
				{
					height = (int)this.eqView.EqEditExt.EqResizer.ActualHeight;
				}
				return height;
			}
		}

		public HclNormalLayout(HclLayoutManager layoutManager)
		{
			InitializeComponent();

			this.layoutManager = layoutManager;
			// LayoutUpdated fires after every layout pass; the guard in InitEqViewBaseHeight means
			// only the first pass with a measurable row records the heights.
			this.LayoutUpdated += new EventHandler(OnUpdateUI);
			// Opens queued while the layout was not loaded (HclFileManager) run once it is.
			this.Loaded += (s, e) => HclFileManager.Instance.DelayOpenDocument();

            HclApp.FrameManager.SkinChanged += new EventHandler(FrameManager_SkinChanged);
		}

		private void OnUpdateUI(object sender, EventArgs e)
		{
			this.InitEqViewBaseHeight();
		}

		private void ExpandButton_Click(object sender, RoutedEventArgs e)
		{
			// When expanded, the row gets the stored expanded height. When collapsed, the current
			// height is saved first, so a height the user resized is restored on the next expand.
			if (this.EqView.Expanded)
			{
				EqViewRowDefinition.Height = new GridLength(this.EqViewExpandedHeight);
			}
			else
			{
				eqViewExpandedHeight = EqViewRowDefinition.ActualHeight;
				EqViewRowDefinition.Height = new GridLength(this.EqViewDefaultHeight);
			}
		}

		private void workspaceManager_EdgeDragStart(object sender, MouseEventArgs e)
		{
			// Native views are disabled for the length of a workspace edge drag and re-enabled by
			// EdgeDragEnd.
			sheetTabView.EnableNativeViews(false);
		}

		private void workspaceManager_EdgeDragEnd(object sender, MouseEventArgs e)
		{
			sheetTabView.EnableNativeViews(true);
		}

        /// <summary>
        /// 스킨 변경시 전체 뷰에 컬러 스킨 변경 이벤트 전송
        /// </summary>
        private void FrameManager_SkinChanged(object sender, EventArgs e)
        {
            // SV0
            HclViewHost viewHost = sheetTabView.GetView(DocumentTabItem.ViewPos.LeftTop) as HclViewHost;
            // Each of the four view positions is checked in turn; an empty position or a view that
            // is not an HclViewHost is skipped.
            if (null != viewHost)
            {
                viewHost.ChangeColorSkin();
            }

            // SV1
            viewHost = sheetTabView.GetView(DocumentTabItem.ViewPos.LeftBottom) as HclViewHost;
            if (null != viewHost)
            {
                viewHost.ChangeColorSkin();
            }

            // SV2
            viewHost = sheetTabView.GetView(DocumentTabItem.ViewPos.RightTop) as HclViewHost;
            if (null != viewHost)
            {
                viewHost.ChangeColorSkin();
            }

            // SV3
            viewHost = sheetTabView.GetView(DocumentTabItem.ViewPos.RightBottom) as HclViewHost;
            if (null != viewHost)
            {
                viewHost.ChangeColorSkin();
            }
        }

        #region Implement IDisposable
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (true == disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are detached first because OnUpdateUI, the skin handler and the drag
                // handlers use eqView and sheetTabView, which are disposed below.
                UnregisterEvent();

                layoutManager = null;

                // Each child is removed from its pane before it is disposed.
                this.ViewPane.Children.Clear();
                if (sheetTabView != null)
                {
                    sheetTabView.Dispose();
                    sheetTabView = null;
                }

                this.EqViewPane.Children.Clear();
                if (eqView != null)
                {
                    eqView.Dispose();
                    eqView = null;
                }
            }
            
            disposed = true;
        }
        #endregion Implement IDisposable

        public void InitLayout()
		{
			// Only the first call builds the panes; later calls find ViewPane non-empty and do
			// nothing.
			if (this.ViewPane.Children.Count == 0)
			{
				this.ViewPane.Children.Add(this.CreateEditorViewHost());
				this.ViewPane.Children[0].Visibility = Visibility.Visible;

				this.EqViewPane.Children.Add(this.CreateEqView());
			}

		}

		public void SetEqViewVisibility(Visibility visibility)
		{
			EqView.Visibility = visibility;
			EqViewPane.Visibility = visibility;

			// When visible and already measured, the row is sized in pixels. In popup edit mode it
			// uses the default height even if the view is expanded.
			if (visibility == Visibility.Visible && this.EqViewDefaultHeight > 0d)
			{
				if (this.EqView.Expanded && !isPopupEQEditMode)
				{
					this.EqViewRowDefinition.Height = new GridLength(this.EqViewExpandedHeight);
				}
				else
				{
                    this.EqViewRowDefinition.Height = new GridLength(this.EqViewDefaultHeight);
                }
			}
			else
			{
				// Hidden, or not yet measured: Auto with MinHeight 0 lets a collapsed row take no
				// height, and lets a visible row size to its content so it can be measured later.
				this.EqViewRowDefinition.MinHeight = 0d;
				this.EqViewRowDefinition.Height = GridLength.Auto;
			}
		}

        public void SetFocus()
        {
            // Does nothing while the sheet tab view or its main view is null.
            if (null != SheetTabView && null != SheetTabView.MainView)
            {
                SheetTabView.MainView.Focus();
            }
        }

        public void SetWorkspaceManager(WorkspaceManager workspaceManager)
        {
            m_WorkspaceManager = workspaceManager;
            if (null != m_WorkspaceManager)
            {
                m_WorkspaceManager.EdgeDragStart += new MouseEventHandler(workspaceManager_EdgeDragStart);
                m_WorkspaceManager.EdgeDragEnd += new MouseEventHandler(workspaceManager_EdgeDragEnd);
            }
        }

        private void UnregisterEvent()
        {
            // Removal with a new delegate works because delegates are compared by target and
            // method.
            this.LayoutUpdated -= new EventHandler(OnUpdateUI);
            HclApp.FrameManager.SkinChanged -= new EventHandler(FrameManager_SkinChanged);
            if (null != eqView)
            {
                eqView.ExpandButtonClick -= new RoutedEventHandler(ExpandButton_Click);
            }
            if (null != m_WorkspaceManager)
            {
                m_WorkspaceManager.EdgeDragStart -= new MouseEventHandler(workspaceManager_EdgeDragStart);
                m_WorkspaceManager.EdgeDragEnd -= new MouseEventHandler(workspaceManager_EdgeDragEnd);
            }
        }


		private FrameworkElement CreateEditorViewHost()
		{
			if (sheetTabView == null)
			{
				// Created on the first call and reused on later calls; InitSheetTab supplies the
				// element placed in ViewPane.
				sheetTabView = new HclSheetTabView(layoutManager.Frame);
			}

			return sheetTabView.InitSheetTab();
		}

		private FrameworkElement CreateEqView()
		{
			if (eqView == null)
			{
				eqView = new HclEqView(this);
				eqView.ExpandButtonClick += new RoutedEventHandler(ExpandButton_Click);
				// Gives the frame proxy the editor control inside the new equation view.
				this.Frame.FrameProxy.SetEqEditSite(eqView.EqEdit);
				eqView.UpdateLayout();
			}

			return eqView;
		}

		private void InitEqViewBaseHeight()
		{
			// Runs once, only after the equation view exists and the row has laid out with a
			// nonzero height.
			if (this.eqView != null && this.eqViewDefaultHeight == 0d && this.EqViewRowDefinition.ActualHeight > 0d)
			{
				this.eqViewDefaultHeight = this.EqViewRowDefinition.ActualHeight;
                // For example, a default row of 30 and an editor 24 high with margins of 2 and 2
                // give a line of 20, a margin of 10 and an expanded height of 10 + 4 × 20 = 90.
                this.eqViewEditorLineHeight = this.eqView.EqEdit.ActualHeight - this.eqView.EqEdit.Margin.Top - this.eqView.EqEdit.Margin.Bottom;
				this.eqViewEditorMarginHeight = this.eqViewDefaultHeight - this.eqViewEditorLineHeight;
				this.eqViewExpandedHeight = this.eqViewEditorMarginHeight + (this.eqViewEditorLineHeight * 4d);
				this.ClearEqViewRowDefinitionAutoHeight();
			}
		}

		private void ClearEqViewRowDefinitionAutoHeight()
		{
			// Replaces the Auto height with the measured pixel height, so later changes are made
			// in fixed pixel values.
			this.EqViewRowDefinition.Height = new GridLength(this.EqViewRowDefinition.ActualHeight);
		}

		public void UpdateEqViewExpanded()
		{
			// In popup edit mode Expanded is left unchanged; otherwise it is true only when the
			// row is taller than the default height.
			if (!isPopupEQEditMode)
			{
				this.EqView.Expanded = (this.EqViewRowDefinition.ActualHeight > this.EqViewDefaultHeight);
			}
		}
	}
}

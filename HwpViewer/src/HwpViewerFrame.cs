/*
 * Specialises the base frame for the viewer. It hides the document tab strip and closes the frame
 * once its document closes. It brings up the initial dialog when a document is closing or when a
 * file-open message arrives with a zero parameter, and it exits the application if that dialog
 * cannot be opened. Update refreshes the status bar, layout, caption and workspaces unless guards
 * stop it. Status bar views and two workspaces are found by id on demand and cached in fields
 * until a reset drops them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Hwp.Dlg;
using HwpAppModule;
using HwpEngineWrapper;
using BriraTor;
using static Hwp.Updater.UpdateFlag;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hwp
{
    /// <remarks>
    /// <hwpref type="sample-frame"/>
    /// </remarks>
    public sealed class HwpViewerFrame : HwpFrame
    {
        /// <summary>
        /// The manager that keeps the viewer frames.
        /// </summary>
        public static HwpBaseFrameManager<HwpViewerFrame> Instance
        {
            get { return HwpBaseFrameManager<HwpViewerFrame>.Instance; }
        }

        #region 선언

        /// <summary>
        /// Makes Dispose run its cleanup and its removal from the frame manager only once.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// These are cached by FindAllWorkspaces and cleared by InitAllWorkspaces; HitTestWorkspace
        /// also reads wsDistance.
        /// </summary>
        private WorkspaceItem wsDistance = null;
        private WorkspaceItem wsOutline = null;
        /// <summary>
        /// Status bar views are cached here by UpdateStatusbar. A null field means the view was not
        /// looked up yet or was not found, so the lookup is retried on each dirty update.
        /// </summary>
        private View statusbarPageInfo = null;
        private View statusbarColumnNo = null;
        private View statusbarSeparator1 = null;
        private View statusbarLineInfo = null;
        private View statusbarCharUnit = null;
        private View statusbarSeparator2 = null;
        private View statusbarCharacterInfo = null;
        private View statusbarSeparator3 = null;
        private View statusbarViewType = null;
        private View statusbarSeparator5 = null;
        private View statusbarOver = null;
        private View statusbarSeparator6 = null;
        private View statusbarLayout = null;
        private View statusbarFitWidth = null;
        private View statusbarFitPage = null;
        private View statusbarSeparator10 = null;
        private View statusbarZoomDec = null;
        private View statusbarSlider = null;
        private View statusbarZoomInc = null;
        private View statusbarZoomDlg = null;

        private string OldLastMenuTabId { get; set; }
        #endregion

        #region 생성자/소멸자

        /// <summary>
        /// The frame is removed from the shared frame manager after base cleanup, and only on an
        /// explicit dispose. The flag is set on both paths, so a second call does nothing.
        /// </summary>
        public override void Dispose(bool disposing)
        {
            if(this.disposed) return;
            if(disposing)
            {
                base.Dispose(disposing);
                HwpBaseFrameManager<HwpViewerFrame>.Instance.RemoveFrame(this);
            }
            this.disposed = true;
        }

        public HwpViewerFrame() : base() { }

        #endregion

        #region 프로시져

        protected override void OnClosed(object sender, EventArgs e)
        {
            base.OnClosed(sender, e);
            // The frame disposes itself once the window has closed, which also removes it from the
            // frame manager.
            Dispose();
        }

        protected override void OnWndProc(object sender, WindowMessageEventArgs e)
        {
            base.OnWndProc(sender, e);
            // Only a file-open message with a zero parameter brings up the initial dialog. Other
            // messages, and a non-zero parameter, are left to the base handler.
            if (e.Msg == (long)HwpAppMain.UM_FILE_OPEN) {
                if (e.IParam == IntPtr.Zero) {
                    PopupInitialDialog();
                }
            }
        }

        /// <remarks/>
        public override void Create(HwpDef.FrameModeFlag mode, bool isShow = true, bool isLoadBatang = true, bool showLauncher = false)
        {
            base.Create(mode, isShow, isLoadBatang, showLauncher);

           // The viewer shows no document tab strip: the active tab is collapsed, the add-tab
           // button is hidden and the tab is refreshed with Update(-1).
           docTab.ActiveTabItem.Visibility = Visibility.Collapse;
           docTab.VisibleTabAdd = System.Windows.Visibility.Collapsed;
           docTab.ActiveTabItem.Update(-1);
        }

        protected override void OnDocumentClosing(object sender, RoutedEventArgs e)
        {
            base.OnDocumentClosing(sender, e);
            // After the base class handles the closing document, the initial dialog comes back up;
            // if it cannot be opened, the application exits.
            PopupInitialDialog();
        }

        /// <remarks/>
        public override bool PopupInitialDialog()
        {
            // Works through the frame manager's current frame, which need not be this instance.
            // OpenPopupDialog fills in the dialog UI path by reference. The parameter set is
            // completed and executed only when that call returns true, and if either step fails
            // the application exits.
            bool ret = false;

            // 다이얼로그 파라메타셋 만들기
            TalretecParameterSet createModelessParameter = new TalretecParameterSet(12367);
            string dlgUIPath = string.Empty;
            uint dlgHDeltaSize = 0;

            // 다이얼로그 UI파일 경로 만들기
            if(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenPopupDialog(ref createModelessParameter, ref dlgUIPath, ref dlgHDeltaSize))
            {
                createModelessParameter.SetString(28673, dlgUIPath);
                createModelessParameter.SetUInt(28676, 6, 0);

                uint subDlgStyle = 0x00100040;

                createModelessParameter.SetUInt(28678, 9, (int)subDlgStyle);

                ret = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenExecute(ref createModelessParameter);
            }

            // 다이얼로그가 실행되지 않았으면 Exit
            if(ret == false)
            {
                HwpApp.Instance.Exit();
            }

            return ret;
        }

        /// <remarks/>
        public override bool CloseDocument()
        {
            // The frame is closed only when the document actually closed. A refused close leaves
            // the frame open, and the result is passed back unchanged.
            bool result = base.CloseDocument();

            // 문서 닫기 성공하면 프레임 닫기
            if(result == true)
            {
                this.CloseFrame(0);
            }

            return result;
        }

        #endregion

        #region 작업영역 조회

        private WorkspaceItem FindWorkspace(string id)
        {
            return this.FrameWindow.WorkspaceManager.Find(id, false) as WorkspaceItem;
        }

        /// <summary>
        /// 프레임에서 사용하는 작업영역을 한꺼번에 조회합니다.
        /// </summary>
        /// <remarks>
        /// <hwpref type="api"/>
        /// </remarks>
        public void FindAllWorkspaces()
        {
            // Each workspace is looked up only while its cached field is still null, so repeat
            // calls keep the first match.
            if(wsDistance == null) wsDistance = FindWorkspace("IDC_WS_Distance");
            if(wsOutline == null) wsOutline = FindWorkspace("IDC_WS_Outline");
        }

        /// <summary>
        /// 프레임에서 조회해놓은 작업영역을 초기화합니다.
        /// </summary>
        /// <remarks>
        /// <hwpref type="api"/>
        /// </remarks>
        public void InitAllWorkspaces()
        {
            // Clears the cache, so the next FindAllWorkspaces call looks the workspaces up again.
            this.wsDistance = null;
            this.wsOutline = null;
        }

        public override IntPtr HitTestWorkspace(POINT point)
        {
            // Returns the handle under the point only when it is the viewport of the docked,
            // non-floating distance workspace. That workspace must first have been cached by
            // FindAllWorkspaces; every other case yields IntPtr.Zero.
            IntPtr ptrViewport = NativeMethods.WindowFromPoint(point);
            if(ptrViewport != IntPtr.Zero && wsDistance != null && wsDistance.Workspace != null && !wsDistance.Workspace.Floating)
            {
                DistanceWS distanceWs = wsDistance as DistanceWS;
                if(distanceWs.GetViewHandle() == ptrViewport) return ptrViewport;
            }

            return IntPtr.Zero;
        }

        #endregion

        #region 상태바

        private View FindStatusBar(string id)
        {
            // Returns null while the frame has no status bar panel, so the caller's field stays
            // null and the lookup is retried later.
            if(FrameWindow.StatusBarPanel == null) return null;
            return FrameWindow.StatusBarPanel.Find(id, true) as View;
        }

        private void InitStatusbar()
        {
            this.statusbarPageInfo = null;
            this.statusbarColumnNo = null;
            this.statusbarSeparator1 = null;
            this.statusbarLineInfo = null;
            this.statusbarCharUnit = null;
            this.statusbarSeparator2 = null;
            this.statusbarCharacterInfo = null;
            this.statusbarSeparator3 = null;
            this.statusbarViewType = null;
            this.statusbarSeparator5 = null;
            this.statusbarOver = null;
            this.statusbarSeparator6 = null;
            this.statusbarLayout = null;
            this.statusbarFitWidth = null;
            this.statusbarFitPage = null;
            this.statusbarSeparator10 = null;
            this.statusbarZoomDec = null;
            this.statusbarSlider = null;
            this.statusbarZoomInc = null;
            this.statusbarZoomDlg = null;
        }

        public override void UpdateStatusbar(int updateFlags)
        {
            // When IsContainExceptAll(updateFlags, 128) holds, the cached views are dropped first
            // so that they are looked up afresh below.
            if(IsContainExceptAll(updateFlags, 128))
            {
                InitStatusbar();
            }

            // Nothing is touched unless the status bar manager is marked dirty. The flag is
            // cleared at the end, so a later call with no change returns here.
            if(!StatusbarManager.Dirty) return;

            // Only views not found before are searched for. A view missing from the panel stays
            // null and is skipped when visibility is applied.
            if(statusbarPageInfo == null) statusbarPageInfo = FindStatusBar("IDC_StatusBarPageInfo");
            if(statusbarColumnNo == null) statusbarColumnNo = FindStatusBar("IDC_StatusBarColumnNo");
            if(statusbarSeparator1 == null) statusbarSeparator1 = FindStatusBar("IDC_StatusBarSeparator1");
            if(statusbarLineInfo == null) statusbarLineInfo = FindStatusBar("IDC_StatusBarLineInfo");
            if(statusbarCharUnit == null) statusbarCharUnit = FindStatusBar("IDC_StatusBarCharUnit");
            if(statusbarSeparator2 == null) statusbarSeparator2 = FindStatusBar("IDC_StatusBarSeparator2");
            if(statusbarCharacterInfo == null) statusbarCharacterInfo = FindStatusBar("IDC_StatusBarCharacterInfo");
            if(statusbarSeparator3 == null) statusbarSeparator3 = FindStatusBar("IDC_StatusBarSeparator3");
            if(statusbarViewType == null) statusbarViewType = FindStatusBar("IDC_StatusBarViewType");
            if(statusbarSeparator5 == null) statusbarSeparator5 = FindStatusBar("IDC_StatusBarSeparator5");
            if(statusbarOver == null) statusbarOver = FindStatusBar("IDC_StatusBarOver");
            if(statusbarSeparator6 == null) statusbarSeparator6 = FindStatusBar("IDC_StatusBarSeparator6");
            if(statusbarLayout == null) statusbarLayout = FindStatusBar("IDC_StatusBarLayout");
            if(statusbarFitWidth == null) statusbarFitWidth = FindStatusBar("IDC_StatusBarFitWidth");
            if(statusbarFitPage == null) statusbarFitPage = FindStatusBar("IDC_StatusBarFitPage");
            if(statusbarSeparator10 == null) statusbarSeparator10 = FindStatusBar("IDC_StatusBarSeparator10");
            if(statusbarZoomDec == null) statusbarZoomDec = FindStatusBar("IDC_StatusBarZoomDec");
            if(statusbarSlider == null) statusbarSlider = FindStatusBar("IDC_StatusBarSlider");
            if(statusbarZoomInc == null) statusbarZoomInc = FindStatusBar("IDC_StatusBarZoomInc");
            if(statusbarZoomDlg == null) statusbarZoomDlg = FindStatusBar("IDC_StatusBarZoomDlg");

            bool visiblePageInfo = StatusbarManager.GetVisible("PageInfo");
            bool visibleColumnNo = StatusbarManager.GetVisible("ColumnNo");
            bool visibleLineInfo = StatusbarManager.GetVisible("LineInfo");
            bool visibleCharUnit = StatusbarManager.GetVisible("CharUnit");
            bool visibleCharacterInfo = StatusbarManager.GetVisible("CharacterInfo");            
            StatusbarManager.GetVisible("ControlInfo");
            bool visibleViewType = StatusbarManager.GetVisible("ViewType");
            bool visibleOver = StatusbarManager.GetVisible("Over");
            StatusbarManager.GetVisible("TrackChange");
            StatusbarManager.GetVisible("TypingSpeed");
            StatusbarManager.GetVisible("MacroPause");
            StatusbarManager.GetVisible("Caps");
            StatusbarManager.GetVisible("MacroStop");
            bool visibleViewMode = StatusbarManager.GetVisible("ViewMode");
            bool visibleZoomSlider = StatusbarManager.GetVisible("ZoomSlider");
            bool visibleZoomInfo = StatusbarManager.GetVisible("ZoomInfo");
            StatusbarManager.GetVisible("AddOnInfo");

            if(statusbarPageInfo != null) statusbarPageInfo.Visibility = visiblePageInfo ? Visibility.Show : Visibility.Collapse;
            if(statusbarColumnNo != null) statusbarColumnNo.Visibility = visibleColumnNo ? Visibility.Show : Visibility.Collapse;
            // Each separator follows the items before it. Separator 1 shows when page info or
            // column number shows, and separator 2 with line info or char unit. Separators 3, 5
            // and 6 each follow a single item. For example, with page info hidden but column
            // number shown, separator 1 still shows.
            if(statusbarSeparator1 != null) statusbarSeparator1.Visibility = (visiblePageInfo || visibleColumnNo) ? Visibility.Show : Visibility.Collapse;
            if(statusbarLineInfo != null) statusbarLineInfo.Visibility = visibleLineInfo ? Visibility.Show : Visibility.Collapse;
            if(statusbarCharUnit != null) statusbarCharUnit.Visibility = visibleCharUnit ? Visibility.Show : Visibility.Collapse;
            if(statusbarSeparator2 != null) statusbarSeparator2.Visibility = (visibleLineInfo || visibleCharUnit) ? Visibility.Show : Visibility.Collapse;
            if(statusbarCharacterInfo != null) statusbarCharacterInfo.Visibility = visibleCharacterInfo ? Visibility.Show : Visibility.Collapse;
            if(statusbarSeparator3 != null) statusbarSeparator3.Visibility = visibleCharacterInfo ? Visibility.Show : Visibility.Collapse;
            if(statusbarViewType != null) statusbarViewType.Visibility = visibleViewType ? Visibility.Show : Visibility.Collapse;
            if(statusbarSeparator5 != null) statusbarSeparator5.Visibility = visibleViewType ? Visibility.Show : Visibility.Collapse;
            if(statusbarOver != null) statusbarOver.Visibility = visibleOver ? Visibility.Show : Visibility.Collapse;
            if(statusbarSeparator6 != null) statusbarSeparator6.Visibility = visibleOver ? Visibility.Show : Visibility.Collapse;
            if(statusbarLayout != null) statusbarLayout.Visibility = visibleViewMode ? Visibility.Show : Visibility.Collapse;
            if(statusbarFitWidth != null) statusbarFitWidth.Visibility = visibleViewMode ? Visibility.Show : Visibility.Collapse;
            if(statusbarFitPage != null) statusbarFitPage.Visibility = visibleViewMode ? Visibility.Show : Visibility.Collapse;
            // The zoom slider and both zoom step buttons share one setting. The zoom dialog button
            // follows ZoomInfo, and separator 10 follows ViewMode.
            if(statusbarSlider != null) statusbarSlider.Visibility = visibleZoomSlider ? Visibility.Show : Visibility.Collapse;
            if(statusbarZoomDec != null) statusbarZoomDec.Visibility = visibleZoomSlider ? Visibility.Show : Visibility.Collapse;
            if(statusbarZoomInc != null) statusbarZoomInc.Visibility = visibleZoomSlider ? Visibility.Show : Visibility.Collapse;
            if(statusbarZoomDlg != null) statusbarZoomDlg.Visibility = visibleZoomInfo ? Visibility.Show : Visibility.Collapse;
            if(statusbarSeparator10 != null) statusbarSeparator10.Visibility = visibleViewMode ? Visibility.Show : Visibility.Collapse;

            StatusbarManager.Dirty = false;
        }
        #endregion

        #region 작업영역 갱신

        /// <summary>
        /// 프레임에서 등록이 가능한 작업영역을 갱신합니다.
        /// </summary>
        /// <remarks>
        /// <hwpref type="api"/>
        /// </remarks>
        public void UpdateWorkspaces(int updateFlags)
        {
            // Both AI workspaces are disabled on every update, whenever they exist.
            WorkspaceItem wsAIAssist = FindWorkspace("IDC_AIAssistant");
            if(wsAIAssist != null) wsAIAssist.IsEnabled = false;

            WorkspaceItem wsAIHelp = FindWorkspace("IDC_AIHelp");
            if(wsAIHelp != null) wsAIHelp.IsEnabled = false;
        }

        #endregion

        #region 갱신
        /// <summary>
        /// 프레임 창의 각 부분을 갱신합니다. 
        /// </summary>
        /// <param name="updateFlags">갱신할 부분을 지정하는 플래그드 상수.</param>
        /// <param name="updatePriority">갱신 작업을 처리하는 우선순위</param>
        public override void Update(int updateFlags, FrameWindow.UpdatePriority updatePriority = default(FrameWindow.UpdatePriority))
        {
            // 엔진 BUSY 상태에서 Update를 할 때, 프레임 뜨는 현상 해결을 위해 추가
            if(HwpApp.Instance.IsCrtBusy() != -1)
                return;

            //프레임이 Close 되는 중... 아무런 갱신도 할 필요없이 정리해버립니다.
            if(this.FrameClosed) return;

            //문서 Open중... 아무런 갱신도 할 필요없이 정리해버립니다.
            if(this.FrameProxy.IsDocumentLoading()) return;

            // 프레임 레이아웃이 이 아직 초기화 되지 않음.
            if(LayoutManager == null) return;

            // The parts are refreshed in a fixed order, status bar first and the shared updater
            // manager last. All of it is skipped unless IsCrtBusy returns -1, the frame is not
            // closed, no document is loading and a layout manager exists.
            UpdateStatusbar(updateFlags);
            UpdateAppLayout(updateFlags);
            UpdateCaption(updateFlags);
            UpdateWorkspaces(updateFlags);
            HwpApp.UpdaterManager.Update(updateFlags, updatePriority, false);
        }
        #endregion

        #region 문서 비교 프레임

        public override HwpAppDocProxy GetDiffFrameAppDoc()
        {
            // Returns null when the layout has no comparison panel; otherwise returns the document
            // proxy of whichever comparison view is active.
            if(LayoutManager.DocDiff == null)
                return null;

            return LayoutManager.DocDiff.ActiveAppDocProxy;
        }
        
        #endregion
    }
}

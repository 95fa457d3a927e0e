/*
 * Hosts one document window of the viewer. The frame gets a FrameWindow from the frame manager,
 * installs an HwpDocumentTab as its layout manager, and wires window events (activation, drop,
 * keys, close, custom window messages) to handlers that forward to HwpFrameProxy or to the active
 * view. Create has to run before most other members, because frameWindow, FrameProxy and the
 * document tab stay null until it does. A file open runs OpenDocument, then _OpenDocument, then
 * one of OpenNewFrame, OpenNewTab or OpenCurTab, and ends in EndOpenDocument; a static flag set
 * for that whole span makes the base OnClosing refuse close requests. Update, OnUpdateUI and
 * NotifyMessage pass engine notifications on to the status bar, layout, caption, the AI edit
 * button and registered add-ins, and OnClosed marks the frame closed before disposing what it
 * owns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;

using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Talretec.Util;
using AlbeNia;
using BrineVo;
using BriraTor;
using HwpAppModule;
using HwpDialogModule;
using HwpEngineWrapper;
using Newtonsoft.Json;
using Talretec.Office.Controls.Widgets;
using System.Runtime.Remoting.Contexts;
using Hwp.Updater;
using HwpDef = Hwp.Dlg.HwpDef;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hwp
{
    public partial class HwpFrame : IHwpFrameSiteCli, IDisposable
    {
        /// <summary>
        /// Window built in Create by the frame manager; it is null before Create and again after
        /// Dispose. GetWindowHandle, FrameWindowState and many handlers read it without a check, so
        /// they need a created, undisposed frame.
        /// </summary>
        protected FrameWindow frameWindow;
        /// <summary>
        /// Document tab built in CreateDocumentSpace. It is the object LayoutManager returns, so
        /// LayoutManager is null until then and again after Dispose.
        /// </summary>
        protected HwpDocumentTab docTab;
        /// <summary>
        /// Static list that every constructor call replaces with a new empty ArrayList, so all
        /// frames share the list made by the most recently constructed one.
        /// </summary>
        public static ArrayList formatList;
        /// <summary>
        /// Icon file name that Create hands to the window as its OLE client icon path.
        /// </summary>
        static string iconName = "HWPFrame.ico";
        /// <summary>
        /// Static, so it is shared by every frame. It is true only while OpenDocument is inside
        /// _OpenDocument, and IsClosingFrameLocked reads it to refuse closes during that time.
        /// </summary>
        static bool OPEN_DOCUMENT_PROCESSING = false;

        /// <summary>
        /// Limits used by IsFilePathLengthValid. The checks use &gt;=, so a length equal to the
        /// limit already fails: a 260-character full path is rejected, while a 259-character one
        /// passes this first test.
        /// </summary>
        private const int MAX_PATH = 260;
        private const int MAX_DIR = 256;
        private const int MAX_FNAME = 256;

        /// <summary>
        /// Set at the end of Dispose(bool) so a second call returns at once. The quick-find action
        /// posted by OnSearchTextChanged also checks it, because it may run after the frame has
        /// been disposed.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Ruler visibility remembered per orientation by ShowRuler. The flags are kept even when
        /// no layout manager exists yet, and IsVisibleRuler answers from them rather than asking
        /// the layout.
        /// </summary>
        private bool isVisibleHorzRuler = true;
        private bool isVisibleVertRuler = true;

        protected List<System.IntPtr> openFileList = new List<System.IntPtr>();
        /// <summary>
        /// Registered add-ins keyed by their module object, each with a delivery type and the
        /// message names it subscribed to. ExecuteCommand_SetHwpCtrl fills and empties it, and
        /// NotifyMessageExternal reads it: type 0 is reached through a browser proxy and type 1 by
        /// name through the frame engine.
        /// </summary>
        protected Dictionary<object, HwpFrame.AddinDatas> ExternalAddins = new Dictionary<object, HwpFrame.AddinDatas>();

        /// <summary>
        /// Builds only the managers that need no window: the document, caption and status-bar
        /// managers. The window, proxy and document tab come later from Create, so a frame that is
        /// constructed but never created has FrameProxy and LayoutManager null. FrameMode starts as
        /// a normal frame and Create overwrites it.
        /// </summary>
        public HwpFrame()
        {
            DocManager = new HwpAppDocManager(this);
            CaptionManager = new HwpCaptionManager(this);
            FrameMode = HwpDef.FrameModeFlag.FMD_NORMALFRAME;
            formatList = new ArrayList();
            StatusbarManager = new HwpStatusbarManager();
            FrameClosed = false;
        }

        /// <summary>
        /// Public entry point that OnClosed calls after the window has closed; it always takes the
        /// managed cleanup path.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases owned objects in a fixed order: document tab, document manager, caption
        /// manager, workspace manager, proxy, status-bar manager, then the event handlers. Each
        /// reference is set to null, so later property reads see null rather than a disposed
        /// object. With disposing false nothing is released, but the frame is still marked
        /// disposed.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                if (docTab != null)
                {
                    docTab.Dispose();
                    docTab = null;
                }

                if (DocManager != null)
                {
                    DocManager.Dispose();
                    DocManager = null;
                }

                if (CaptionManager != null)
                {
                    CaptionManager.Dispose();
                    CaptionManager = null;
                }

                // The workspace manager belongs to the window, so it is disposed here while the
                // window reference is kept until the handlers are detached below.
                if (frameWindow != null && frameWindow.WorkspaceManager != null)
                    frameWindow.WorkspaceManager.Dispose();

                if (FrameProxy != null)
                {
                    FrameProxy.Dispose();
                    FrameProxy = null;
                }

                if (StatusbarManager != null)
                {
                    StatusbarManager.Dispose();
                    StatusbarManager = null;
                }

                // UnregisterEvent needs frameWindow, so the handlers are detached before the field
                // is cleared. That call also removes OnClosed from Closed; RegisterEvent never
                // adds it there, because Create passes it to CreateFrame instead.
                if (frameWindow != null)
                {
                    UnregisterEvent();
                    frameWindow = null;
                }
            }

            disposed = true;
        }

        public FrameWindow FrameWindow
        {
            get => frameWindow;
        }

        /// <summary>
        /// Drives behaviour across the class: the shortcut mode, whether the OLE in-place handler
        /// is wired, whether openType is forced in _OpenDocument, and when the AI button is hidden.
        /// Create and OpenAIDocument set it.
        /// </summary>
        public HwpDef.FrameModeFlag FrameMode { get; set; }

        //Viewer AI 팝업에서 호출했는지 여부
        public bool AIViewIsNewFrameFileOpen { get; set; }
        /// <summary>
        /// Set by OpenAIDocument: false after a successful AI open and true after a failed one.
        /// AIViewIsNewFrameFileOpen is set true in both cases.
        /// </summary>
        public bool AIViewFileOpenFail { get; set; }

        /// <summary>
        /// Passes the view to the layout manager, so it needs CreateDocumentSpace to have run
        /// first.
        /// </summary>
        public void SetActiveView(IHwpAppView view)
        {
            LayoutManager.ActiveView = view;
        }

        /// <summary>
        /// Returns null before the document tab exists and after Dispose, which is why OnLoaded,
        /// EndOpenDocument and OpenNewFrame test the result. Most other callers in this class
        /// assume there is a document.
        /// </summary>
        public HwpAppDocProxy GetActiveDocument()
        {
            if (LayoutManager != null)
                return LayoutManager.ActiveAppDocProxy;
            else
                return null;
        }

        /// <summary>
        /// Virtual so a derived frame can supply another layout. The base returns the document tab,
        /// so the value is null before CreateDocumentSpace.
        /// </summary>
        public virtual IHwpFrameLayoutManager LayoutManager
        {
            get => docTab;
        }

        public HwpAppDocManager DocManager { get; set; }

        public HwpCaptionManager CaptionManager { get; set; }

        public HwpFrameProxy FrameProxy { get; set; }

        public HwpStatusbarManager StatusbarManager { get; set; }

        /// <summary>
        /// Any orientation other than horizontal is treated as vertical.
        /// </summary>
        public bool IsVisibleRuler(HwpDef.Orientation orientation)
        {
            if (orientation == HwpDef.Orientation.WTR_HORIZON)
                return isVisibleHorzRuler;
            else
                return isVisibleVertRuler;
        }

        /// <summary>
        /// Stores the flag first so it survives when there is no layout yet, then forwards it only
        /// if a layout exists.
        /// </summary>
        public void ShowRuler(HwpDef.Orientation orientation, bool visible)
        {
            if (orientation == HwpDef.Orientation.WTR_HORIZON)
                isVisibleHorzRuler = visible;
            else
                isVisibleVertRuler = visible;

            if (LayoutManager != null)
                LayoutManager.SetVisibleRuler(orientation, visible);
        }

        /// <summary>
        /// Reads and writes through LayoutManager.DocTab without a null check, so it can only be
        /// used after CreateDocumentSpace.
        /// </summary>
        public virtual bool IsDocTabArea
        {
            get
            {
                return LayoutManager.DocTab.EnableTabArea;
            }
            set
            {
                LayoutManager.DocTab.EnableTabArea = value;
            }
        }

        /// <summary>
        /// This property and the vertical one below map straight onto the document tab's scroll-bar
        /// flags and have the same precondition as IsDocTabArea.
        /// </summary>
        public bool HorizScrollBarVisibility
        {
            get
            {
                return LayoutManager.DocTab.VisibleHorizScrollBar;
            }
            set
            {
                LayoutManager.DocTab.VisibleHorizScrollBar = value;
            }
        }

        public bool VertScrollBarVisibility
        {
            get
            {
                return LayoutManager.DocTab.VisibleVertScrollBar;
            }
            set
            {
                LayoutManager.DocTab.VisibleVertScrollBar = value;
            }
        }

        /// <summary>
        /// The setter maps each of the three WindowState values to the matching window call and
        /// ignores any other value; the getter asks the window for its current state.
        /// </summary>
        public WindowState FrameWindowState
        {
            get => frameWindow.GetWindowState();
            set
            {
                if (value == WindowState.Minimized)
                    FrameWindow.Minimize();
                else if (value == WindowState.Normal)
                    FrameWindow.Normalize();
                else if (value == WindowState.Maximized)
                    FrameWindow.Maximize();
            }
        }

        /// <summary>
        /// Reports Collapse when the window has no status-bar panel, and a value set in that case
        /// is dropped.
        /// </summary>
        public Visibility StatusBarVisibility
        {
            get
            {
                if (FrameWindow.StatusBarPanel != null)
                    return FrameWindow.StatusBarPanel.Visibility;
                return Visibility.Collapse;
            }
            set
            {
                if (FrameWindow.StatusBarPanel != null)
                    FrameWindow.StatusBarPanel.Visibility = value;
            }
        }

        /// <summary>
        /// Recorded by CloseFrame and OnCloseFrame from their raw option before the window is asked
        /// to close, so close handling can read how the documents should be saved.
        /// </summary>
        public HwpDef.FrameSaveOption SaveOption { get; set; }

        /// <summary>
        /// true일 경우, Frame이 닫혀 논리적으로 살아있지 않음을 의미함.
        /// Frame의 Dispose()는 아직 호출되지 않음.
        /// </summary>
        public bool FrameClosed { get; private set; }

        /// <summary>
        /// Asks the proxy; Update uses the same check to skip refreshes while a document is
        /// loading.
        /// </summary>
        public bool IsDocumentLoading()
        {
            return FrameProxy.IsDocumentLoading();
        }

        /// <summary>
        /// Runs once the window has loaded. It releases and disposes the static frame mutex held by
        /// HwpAppMain and clears it, so a later load skips that step unless a new mutex has been
        /// stored. The saved workspace layout is restored only when the window, its workspace
        /// manager and an active document all exist. The status progress bar is created here and
        /// later enabled by the call that Create posts to the dispatcher.
        /// </summary>
        protected virtual void OnLoaded(object sender, EventArgs e)
        {
            FrameWindow fw = sender as FrameWindow;
            if (fw == null) return;

            // TalretecAppFrame Mutex 개체 릴리스.
            if (HwpAppMain.FrameMutex != null)
            {
                HwpAppMain.FrameMutex.ReleaseMutex();
                HwpAppMain.FrameMutex.Dispose();
                HwpAppMain.FrameMutex = null;
            }

            // 문서 로딩 전 null 체크 필요.
            if (frameWindow != null && frameWindow.WorkspaceManager != null && GetActiveDocument() != null)
            {
                frameWindow.WorkspaceManager.LoadSerializedWorkspace();
            }

            ProgressBarHwndHostWidget.CreateStatusProgressBar(fw);
        }

        /// <summary>
        /// On activation the proxy is told that this frame is active, focus moves to the main view,
        /// and a synchronous FRAME_ACTIVATED update runs. After that, the AI edit button is either
        /// placed again or the simple chat is cancelled.
        /// </summary>
        void OnActivated(object sender, EventArgs e)
        {
            if (FrameProxy != null)
                FrameProxy.SetActive();

            SetFocusMainView();

            Update(UpdateFlag.FRAME_ACTIVATED, FrameWindow.UpdatePriority.Sync);

            // The simple chat is cancelled when the app is in OLE-server mode, the document is
            // read-only, the frame is a viewer, preview or service frame, the launcher is shown,
            // or the editing view has no focus. The read-only test reads the manager's current
            // frame, which need not be this one.
            HwpAppView editView = ActiveView as HwpAppView;
            if (editView != null)
            {
                bool isReadOnly = HwpFrameUtil.IsReadOnly(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument());
                bool isHide = false;
                if (HwpApp.Framework != null)
                {
                    if (HwpApp.Framework.IsOleServerMode() || isReadOnly || FrameMode == HwpDef.FrameModeFlag.FMD_VIEWERFRAME)
                    {
                        isHide = true;
                    }
                }
                if (isHide || IsPreviewFrameMode() || IsServiceFrameMode() || OnIsShowLauncher() || (!editView.IsFocusedEdittingView))
                {
                    HwpOfficeAIManager officeAIManager = (HwpApp.ControlEngine.OfficeAIManager as HwpOfficeAIManager);
                    if (officeAIManager != null)
                    {
                        officeAIManager.CancelSimpleChat(this);
                    }
                }
                else
                {
                    editView.SetAIEditViewButtonIsHideForSelectionCheck();
                    editView.UpdateAIEditViewButtonPosition();
                }
            }
        }

        /// <summary>
        /// Brings the window forward first. If a modal dialog is running on the thread, the drop is
        /// ignored and nothing opens.
        /// </summary>
        void OnDrop(object sender, DragEventArgs e)
        {
            string[] path_list = null;

            FrameWindow.Activate();
            if (System.Windows.Interop.ComponentDispatcher.IsThreadModal) return;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                try
                {
                    // GetData can throw. One specific COM error code shows the too-long file name
                    // message and ends the drop. Any other exception shows its own message, and
                    // path_list stays null, so the check below returns.
                    path_list = e.Data.GetData(DataFormats.FileDrop, true) as string[];
                }
                catch (Exception ex)
                {
                    //CE_RPC_SERVER_UNAVAILABLE 일 때
                    //파일명이 257자가 이상일 때 DragDrop 에러 처리
                    //IDS_ERR_FILENAME_MAX_NUM=<<파일명이 %d자 이상인 문서 파일은 열수 없습니다.>>
                    if (ex is System.Runtime.InteropServices.COMException && ((System.Runtime.InteropServices.COMException)ex).ErrorCode == unchecked((int)0x800706be))
                    {
                        string msg = HwpApp.ControlEngine.StringManager.GetString("IDS_ERR_FILENAME_MAX_NUM");
                        HwpApp.ControlEngine.Framework.WarningMessage(msg);
                        return;
                    }

                    HwpApp.ControlEngine.Framework.WarningMessage(ex.Message);
                }
            }

            if (path_list == null || path_list.Length == 0) return;

            // The new-tab option is read once from the engine, and it decides for every dropped
            // file whether it opens in a new frame, a new tab or the current tab.
            uint openType = 0;
            HwpEngineSiteCli.GetInstance().GetProperty((int)HwpPropDef.HwpPropID.HPID_NEWTABOPEN_OPTION, ref openType);

            // Files open one at a time, and each success closes the current frame's launcher. A
            // macro cancel clears the error and skips the remaining files, while any other failure
            // moves on to the next file. For example, if three files are dropped and the second is
            // cancelled by a macro, only the first opens.
            for (int i = 0; i < path_list.Length; i++)
            {
                if (OpenDocument(path_list[i], openType, 0))
                {
                    if (HwpApp.FrameManager.CurrentFrame.Launcher != null)
                        HwpApp.FrameManager.CurrentFrame.Launcher.Close();
                }
                else if (HwpApp.Instance.GetLastError() == (int)HwpAppDef.HwpAppError.HEA_MACRO_CANCEL)
                {
                    HwpApp.Instance.ClearLastError();
                    break;
                }
            }
        }

        /// <summary>
        /// Closing is locked while the app's startup counter is above zero or while any frame is
        /// inside OpenDocument, since the flag is static.
        /// </summary>
        bool IsClosingFrameLocked()
        {
            bool isLocked = false;

            if (HwpApp.APP_STARTUP_LOCK_COUNT > 0 || OPEN_DOCUMENT_PROCESSING)
                isLocked = true;

            return isLocked;
        }

        /// <summary>
        /// Setting Cancel keeps the window open. When closing is not locked, the close goes ahead
        /// and OnClosed later disposes the frame.
        /// </summary>
        protected virtual void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IsClosingFrameLocked())
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// The order matters. The proxy is notified while it still exists, FrameClosed is set so
        /// that Update returns early, and only then does Dispose clear the proxy and the managers.
        /// </summary>
        protected virtual void OnClosed(object sender, EventArgs e)
        {
            FrameProxy.NotifyFrameDestroyed();
            FrameClosed = true;
            Dispose();
        }

        /// <summary>
        /// Each resize lets the proxy recompute its layout.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            FrameProxy.LayoutUpdated();
        }

        /// <summary>
        /// Runs the quick-find-next action with the typed text. The work is posted at Send
        /// priority, so it runs ahead of other queued dispatcher work, and the disposed check
        /// covers a frame torn down between posting and running.
        /// </summary>
        void OnSearchTextChanged(object sender, ItemEventArgs<string> e)
        {
            frameWindow.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (!disposed)
                {
                    HwpAction action = new HwpAction(HwpActionManager.GetInstance());
                    HwpActionContext ctx = new HwpActionContext((int)HwpActionID.HAI_QUICKFIND_NEXTTEXT);

                    HwpActionManager.GetInstance().CreateAction(action, ctx);

                    TalretecParameterSet set = new TalretecParameterSet((int)HwpParamID.HAID_QUICKFIND_NEXTTEXT);

                    action.GetDefault(ctx, set);
                    // The parameter set gets find type 0 and user-string flag 1 before the search
                    // text. The set, action and context are each disposed after Execute, and focus
                    // then returns to the quick search box so typing can continue.
                    set.SetInt((int)HwpParamID.hnumber_FindType, (int)HParamItemCode.PIT_BSTR, 0);
                    set.SetInt((int)HwpParamID.ustr_StringFind_User, (int)HParamItemCode.PIT_BSTR, 1);
                    set.SetString((int)HwpParamID.ustr_StringFind, e.EventData);
                    action.Execute(ctx, set); set.Dispose(); set = null;
                    action.Dispose();

                    ctx?.Dispose();

                    FrameWindow.MoveFocusQuickSearchEdit();
                }
            }), DispatcherPriority.Send, null);
        }

        /// <summary>
        /// Chooses the shortcut table for the current context. The order is: an OLE in-place frame
        /// gives Object, a visible launcher gives Launcher, and an HwpAppView without editing focus
        /// gives None. An active view that is not an HwpAppView, including no view at all, gives
        /// Launcher.
        /// </summary>
        ShortCutMode GetShortCutMode(int contextId)
        {
            ShortCutMode mode = ShortCutMode.None;

            if (FrameMode == HwpDef.FrameModeFlag.FMD_OLEINPLACE)
            {
                mode = ShortCutMode.Object;
            }
            else if (FrameWindow.Launcher != null && FrameWindow.Launcher.IsShow())
            {
                mode = ShortCutMode.Launcher;
            }
            else if (ActiveView is HwpAppView)
            {
                if ((ActiveView as HwpAppView).IsFocusedEdittingView)
                {
                    mode = ShortCutMode.Edit;

                    // A focused editing view starts as Edit and is narrowed by context id. For
                    // example, the table context with the guidelines property at 0 gives
                    // Table_NoGuideLine, and any non-zero value gives Table_GuideLine.
                    if (contextId == (int)HContextType.HCONTEXT_TABLE_OP)
                    {
                        int val = 0;
                        HwpEngineSiteCli.GetInstance().GetProperty((int)HwpPropDef.HwpPropID.HPID_T_GUIDELINES, ref val);
                        if (val == 0)
                        {
                            mode = ShortCutMode.Table_NoGuideLine;
                        }
                        else
                        {
                            mode = ShortCutMode.Table_GuideLine;
                        }
                    }
                    else if (contextId == (int)HContextType.HCONTEXT_CELL_BLOCK)
                    {
                        mode = ShortCutMode.Table_Design;
                    }
                    else if (contextId == (int)HContextType.HCONTEXT_HYPERLINK_OP ||
                        contextId == (int)HContextType.HCONTEXT_HYPERLINK_POP ||
                        contextId == (int)HContextType.HCONTEXT_INDIRECT_HYPERLINK ||
                        contextId == (int)HContextType.HCONTEXT_INDIRECT_HYPERLINK_P ||
                        contextId == (int)HContextType.HCONTEXT_SEARCH_HYPERLINK)
                    {
                        mode = ShortCutMode.Editor_Hyperlink_Poped;
                    }
                    else if (contextId >= (int)HContextType.HCONTEXT_PICTURE_OP && contextId <= (int)HContextType.HCONTEXT_OLE_OP)
                    {
                        // Every context id that lies numerically between the picture and OLE
                        // contexts, both included, counts as a picture context, so this test
                        // depends on the order of the enum values.
                        mode = ShortCutMode.Editor_Picture_Poped;
                    }
                    else if (contextId == (int)HContextType.HCONTEXT_PUNCTUATION_POPUP)
                    {
                        mode = ShortCutMode.ON_ITEM_PUNCTUATION;
                    }
                }
            }
            else
            {
                mode = ShortCutMode.Launcher;
            }
            return mode;
        }

        /// <summary>
        /// The context id comes from the active view's native object queried at (-1, -1) and stays
        /// 0 when there is none.
        /// </summary>
        void OnKeyDown(object sender, KeyEventArgs e)
        {
            int contextId = 0;

            if (LayoutManager.ActiveView != null && LayoutManager.ActiveView.GetNative() != null)
            {
                contextId = LayoutManager.ActiveView.GetNative().GetContextID(-1, -1);
            }

            ShortCutMode mode = GetShortCutMode(contextId);
            if (mode != ShortCutMode.None)
            {
                // The key counts as handled only when ProcessShortCut returns an object. With mode
                // None the handler leaves the key untouched.
                e.Handled = (FrameWindow.ProcessShortCut(e, mode, true) != null);
            }
        }

        void OnMenuTabChanged(object sender, EventArgs e)
        {
            FrameProxy.OnMenuTabChanged();
        }

        /// <summary>
        /// Shortcut for a normal frame; the launcher is never shown through this overload.
        /// </summary>
        public void Create(bool isShow = true, bool isLoadBatang = true)
        {
            Create(HwpDef.FrameModeFlag.FMD_NORMALFRAME, isShow, isLoadBatang);
        }

        /// <summary>
        /// Empty hook that Create calls right after the window exists and before any events are
        /// wired.
        /// </summary>
        public virtual void CreateFrameAutomationSite()
        {
        }

        /// <summary>
        /// Builds the document tab, installs its native element as the window's view, loads saved
        /// state, then adds the first tab. LoadState runs before AddTabItem, so the state is in
        /// place before any document appears. isLoadBatang is passed through to AddTabItem, and the
        /// ProfileUtil and TimeStamp calls only bracket timings.
        /// </summary>
        public virtual void CreateDocumentSpace(bool isLoadBatang)
        {
            ProfileUtil.Begin("HwpFrame::Create - new HwpDocumentTab");
            docTab = new HwpDocumentTab(this);
            ProfileUtil.End("HwpFrame::Create - new HwpDocumentTab");

            ProfileUtil.Begin("HwpFrame::Create - DocumentTab 장착");
            frameWindow.View = docTab.GetNativeImpl();
            ProfileUtil.End("HwpFrame::Create - DocumentTab 장착");

            ProfileUtil.Begin("HwpFrame::Create - LoadState");
            LoadState();
            ProfileUtil.End("HwpFrame::Create - LoadState");

            TimeStamp.BeginBlock2();
            ProfileUtil.Begin("HwpFrame::Create - AddTabItem");
            docTab.AddTabItem(isLoadBatang);
            ProfileUtil.End("HwpFrame::Create - AddTabItem");

            TimeStamp.EndBlock2("Create DocumentTab + New Document", (int)DebugOutPutKind.timestamp);
        }

        /// <summary>
        /// Builds the whole frame in a fixed order: proxy, window, automation hook, event handlers,
        /// created notice, document space, panels, then show. The toolbox, toolbar and status bar
        /// have auto-load turned off while the window and documents are set up, each loads its
        /// current content once, and auto-load is then switched back on. Splash progress steps from
        /// 75 to 100 along the way.
        /// </summary>
        public virtual void Create(HwpDef.FrameModeFlag mode, bool isShow = true, bool isLoadBatang = true, bool showLauncher = false)
        {
            ProfileUtil.Current("HwpFrame::Create 진입");

            FrameMode = mode;

            ProfileUtil.Begin("HwpFrame::Create - new HwpFrameProxy");
            FrameProxy = new HwpFrameProxy(this);
            ProfileUtil.End("HwpFrame::Create - new HwpFrameProxy");

            HwpAppMain.UpdateSplashProgress(75);

            TimeStamp.BeginBlock2();
            ProfileUtil.Begin("HwpFrame::Create - HwpApp.FrameManager.CreateFrame");
            // The window must exist before CreateFrameAutomationSite, RegisterEvent and
            // CreateDocumentSpace, because all of them use frameWindow.
            frameWindow = HwpApp.FrameManager.CreateFrame(OnClosed, false, true, true, true);
            ProfileUtil.End("HwpFrame::Create - HwpApp.FrameManager.CreateFrame");

            HwpAppMain.UpdateSplashProgress(80);

            CreateFrameAutomationSite();

            if (frameWindow.ToolBoxPanel != null) frameWindow.ToolBoxPanel.IsAutoLoad = false;
            if (frameWindow.ToolBarPanel != null) frameWindow.ToolBarPanel.IsAutoLoad = false;
            if (frameWindow.StatusBarPanel != null) frameWindow.StatusBarPanel.IsAutoLoad = false;

            frameWindow.OleClientAppIconPath = iconName;
            TimeStamp.EndBlock2("FrameManager.CreateFrame", (int)DebugOutPutKind.timestamp);

            ProfileUtil.Begin("HwpFrame::Create - RegisterEvent");
            RegisterEvent();
            ProfileUtil.End("HwpFrame::Create - RegisterEvent");

            // The proxy is told the frame exists once the handlers are attached, before any
            // document space is built.
            FrameProxy.NotifyFrameCreated();

            HwpAppMain.UpdateSplashProgress(85);

            CreateDocumentSpace(isLoadBatang);

            HwpAppMain.UpdateSplashProgress(90);

            TimeStamp.BeginBlock2();
            ProfileUtil.Begin("HwpFrame::Create - LoadCurrent (ToolBox, ToolBar, StatusBarPanel)");
            // The toolbox loads the menu bar's default toolbox id, and the toolbar and status bar
            // load their current layouts; a panel the window lacks is skipped.
            if (frameWindow.ToolBoxPanel != null)
                frameWindow.ToolBoxPanel.LoadCurrent(frameWindow.MenuBar.GetDefaultToolBoxId());
            if (frameWindow.ToolBarPanel != null)
                frameWindow.ToolBarPanel.LoadCurrent();
            if (frameWindow.StatusBarPanel != null)
            {
                frameWindow.StatusBarPanel.LoadCurrent();
                // Right-clicking the status bar offers its panes to show or hide.
                frameWindow.StatusBarPanel.SetContextMenu(HwpApp.ContextMenuManager.Load((int)ContextMenuIndex.StatusBar, 0, null));
            }

            ProfileUtil.End("HwpFrame::Create - LoadCurrent (ToolBox, ToolBar, StatusBarPanel)");
            HwpAppMain.UpdateSplashProgress(95);

            // Marks the status-bar manager dirty so that the next status update refreshes it.
            StatusbarManager.Dirty = true;

            if (frameWindow.ToolBoxPanel != null) frameWindow.ToolBoxPanel.IsAutoLoad = true;
            if (frameWindow.ToolBarPanel != null) frameWindow.ToolBarPanel.IsAutoLoad = true;
            if (frameWindow.StatusBarPanel != null) frameWindow.StatusBarPanel.IsAutoLoad = true;

            // When the office AI manager is not valid, both AI workspace items are removed from
            // the visibility list; an item that cannot be found is skipped.
            if (!HwpApp.ControlEngine.OfficeAIManager.IsValid())
            {
                WorkspaceItem itemAA = frameWindow.WorkspaceManager.Find("IDC_AIAssistant", false) as WorkspaceItem;
                if (itemAA != null)
                {
                    itemAA.VisibilityListVisibility = Visibility.Collapse;
                }
                WorkspaceItem itemAH = frameWindow.WorkspaceManager.Find("IDC_AIHelp", false) as WorkspaceItem;
                if (itemAH != null)
                {
                    itemAH.VisibilityListVisibility = Visibility.Collapse;
                }
            }

            TimeStamp.EndBlock2("ToolBoxPanel.LoadCurrent", (int)DebugOutPutKind.timestamp);

            // Registers the window with the shell for dropped files before it is shown.
            NativeMethods.DragAcceptFiles(frameWindow.GetWindowHandle(), true);
            TimeStamp.BeginBlock2();

            ProfileUtil.Begin("HwpFrame::Create - FrameProxy.SetDrawAllWindows(false)");
            // Drawing of all windows stays off across the launcher and Show steps and is turned
            // back on right after Show.
            FrameProxy.SetDrawAllWindows(false);
            ProfileUtil.End("HwpFrame::Create - FrameProxy.SetDrawAllWindows(false)");

            HwpAppMain.UpdateSplashProgress(100);

            // The launcher appears only when it was requested, only for a normal frame, only if
            // the do-not-show-again setting for this app name is off, and only if a launcher
            // exists.
            Launcher launcher = HwpApp.FrameManager.CurrentFrame.Launcher;
            if (showLauncher && mode == HwpDef.FrameModeFlag.FMD_NORMALFRAME)
            {
                if (!HwpApp.RecentManager.GetLauncherDontShowAgain(HwpApp.PathManager.AppName) && launcher != null)
                {
                    launcher.Show();
                    launcher.Update();
                }
            }

            // A frame created hidden is minimised, shown and hidden again, so the window has gone
            // through Show once, which the window-handle calls below rely on, yet ends up off
            // screen.
            if (!isShow)
            {
                FrameWindowState = WindowState.Minimized;
                frameWindow.Show();
                frameWindow.Hide();
            }
            else
            {
                frameWindow.Show();
            }

            FrameProxy.SetDrawAllWindows(true);
            
            TimeStamp.EndBlock2("frameWindow.Show();", (int)DebugOutPutKind.timestamp);

            // Enabling the progress bar is posted at Normal priority. It runs once the dispatcher
            // processes its queue, at the latest during the ContextIdle wait below.
            frameWindow.Dispatcher.BeginInvoke(new Action(() =>
            {
                ProgressBarHwndHostWidget.EnableStatusProgressBar(frameWindow, true);
            }), DispatcherPriority.Normal, null);

            NativeMethods.SetForegroundWindow(GetWindowHandle());
            NativeMethods.BringWindowToTop(GetWindowHandle());

            TimeStamp.BeginBlock2();
            frameWindow.UpdateLayout();
            // Invoking an empty action at ContextIdle blocks until all higher-priority work,
            // including layout and rendering, has run, so UpdateAllWindows then draws with the
            // settled layout.
            frameWindow.GetNativeImpl().Dispatcher.Invoke(new Action(() => { }), DispatcherPriority.ContextIdle);
           
            //Create직후 OnDraw가 늦게 호출되면, 잘못된 scale factor로 그려진 내용을 보는 경우가 있었음.
            if (FrameProxy != null)
                FrameProxy.UpdateAllWindows();
        }

        /// <summary>
        /// Moving the window informs the proxy and asks the editing view to reposition its smart
        /// tag.
        /// </summary>
        private void OnLocationChanged(object sender, EventArgs e)
        {
            FrameProxy.OnLocationChanged();

            HwpAppView editView = ActiveView as HwpAppView;
            if (editView != null)
            {
                editView.NotifySmartTag(HwpDef.HwpSmartTagNotify.STN_REPOSITION);
            }
        }

        /// <summary>
        /// Process id of the last command line read from another instance; UM_FILE_OPEN_CHECK
        /// answers 1 for it so that instance stops waiting.
        /// </summary>
        static long lastOpenedThreadId = 0;

        /// <summary>
        /// A second instance posts UM_FILE_OPEN with its process id (0 when it had no files); the
        /// command line it left in shared memory is opened here.
        /// </summary>
        protected virtual void OnWndProc(object sender, WindowMessageEventArgs e)
        {
            if (e.Msg == (int)HwpAppMain.UM_FILE_OPEN && HwpApp.Instance.AppMain != null)
            {
                // A zero lParam becomes id 0. The id is stored after the open, so a later check
                // message carrying the same id is answered 1: if 4321 was opened, a check with
                // 4321 gets 1 and any other id gets 0.
                long threadId = e.IParam == IntPtr.Zero ? 0 : e.IParam.ToInt64();
                HwpApp.Instance.AppMain.OpenFromOtherInstance(threadId);
                lastOpenedThreadId = threadId;
            }
            else if (e.Msg == (int)HwpAppMain.UM_FILE_OPEN_CHECK)
            {
                // Only the check message is marked handled, with its result set; UM_FILE_OPEN is
                // left unhandled.
                bool handled = true;
                e.Result = e.IParam.ToInt64() == lastOpenedThreadId ? 1 : 0;
                e.SetHandled(ref handled);
            }
        }

        //event handling
        protected virtual void RegisterEvent()
        {
            // Every handler added here has a matching removal in UnregisterEvent. A handler added
            // without its removal would keep this frame reachable from the window after Dispose.
            frameWindow.Loaded += OnLoaded;
            frameWindow.Activated += OnActivated;
            frameWindow.Deactivated += OnDeactivated;
            frameWindow.LocationChanged += OnLocationChanged;
            frameWindow.Drop += OnDrop;
            frameWindow.Closing += OnClosing;
            frameWindow.KeyDown += OnKeyDown;
            frameWindow.SearchTextChanged += OnSearchTextChanged;
            frameWindow.WindowMessageProc += OnWndProc;
            frameWindow.SizeChanged += OnSizeChanged;
            frameWindow.MenuTabChanged += OnMenuTabChanged;
            frameWindow.FocusedOnEditingView += OnFocusedOnEditingView;
            frameWindow.RequestTargetShortCutMode += OnRequestTargetShortCutMode;
            frameWindow.DocumentClosing += OnDocumentClosing;

            // UnregisterEvent applies the same FrameMode test, so it removes this handler under
            // the same condition.
            if (FrameMode == HwpDef.FrameModeFlag.FMD_OLEINPLACE)
                frameWindow.ActiveOleInPlaceChanged += OnActiveOleInPlaceChanged;
        }

        /// <summary>
        /// Losing activation hides any tooltip the framework is showing.
        /// </summary>
        void OnDeactivated(object sender, EventArgs e)
        {
            HwpApp.Framework.HideToolTip();
        }

        protected virtual void UnregisterEvent()
        {
            frameWindow.Loaded -= OnLoaded;
            frameWindow.Activated -= OnActivated;
            frameWindow.Deactivated -= OnDeactivated;
            frameWindow.LocationChanged -= OnLocationChanged;
            frameWindow.Drop -= OnDrop;
            frameWindow.Closing -= OnClosing;
            frameWindow.KeyDown -= OnKeyDown;
            frameWindow.SearchTextChanged -= OnSearchTextChanged;
            frameWindow.WindowMessageProc -= OnWndProc;
            frameWindow.SizeChanged -= OnSizeChanged;
            frameWindow.MenuTabChanged -= OnMenuTabChanged;
            frameWindow.FocusedOnEditingView -= OnFocusedOnEditingView;
            frameWindow.RequestTargetShortCutMode -= OnRequestTargetShortCutMode;
            frameWindow.DocumentClosing -= OnDocumentClosing;
            frameWindow.Closed -= OnClosed;

            if (FrameMode == HwpDef.FrameModeFlag.FMD_OLEINPLACE)
                frameWindow.ActiveOleInPlaceChanged -= OnActiveOleInPlaceChanged;
        }

        /// <summary>
        /// Empty hook for derived frames.
        /// </summary>
        public virtual void SaveState()
        {
        }

        /// <summary>
        /// Empty hook that CreateDocumentSpace calls before the first tab is added.
        /// </summary>
        public virtual void LoadState()
        {
        }

        /// <summary>
        /// Records the save option, asks the window to close and reports FrameClosed. The result is
        /// true only if OnClosed has already run when Close returns; a cancel in OnClosing leaves
        /// it false.
        /// </summary>
        public bool CloseFrame(uint option = 0)
        {
            SaveOption = (HwpDef.FrameSaveOption)option;

            if (frameWindow != null)
            {
                frameWindow.Close();
            }

            return FrameClosed;
        }

        /// <summary>
        /// Creates an action for the id through the action manager and runs it with the given set,
        /// which may be null, as OpenAIDocument passes it. The action and its context are disposed
        /// after Execute, and Execute's result is returned.
        /// </summary>
        public bool ExecuteSetAction(int actionID, TalretecParameterSet set)
        {
            HwpAction act = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext ctx = new HwpActionContext(actionID);

            HwpActionManager.GetInstance().CreateAction(act, ctx);

            if (act == null)
            {
                if (ctx != null)
                    ctx.Dispose();

                return false;
            }
            bool success = act.Execute(ctx, set);

            act.Dispose();
            if (ctx != null) ctx.Dispose();

            return success;
        }

        /// <summary>
        /// Gives the layout its idle pass. Then, only after a view has flagged its AI button as
        /// released, it either hides the button or places it again, and clears the flag so this
        /// runs once per release. Unlike OnActivated, only OLE-server mode, read-only state and
        /// focus are checked here.
        /// </summary>
        public void OnIdle()
        {
            if (LayoutManager != null)
                LayoutManager.OnIdle();

            HwpAppView editView = ActiveView as HwpAppView;
            // The read-only test reads the manager's current frame's document, not necessarily
            // this frame's.
            if (editView != null && editView.GetAIEditViewButtonHwpViewReleasedFlag())
            {
                bool isReadOnly = HwpFrameUtil.IsReadOnly(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument());
                bool isHide = false;
                if (HwpApp.Framework != null)
                {
                    if (HwpApp.Framework.IsOleServerMode() || isReadOnly)
                    {
                        isHide = true;
                    }
                }
                if (isHide || (!editView.IsFocusedEdittingView))
                {
                    editView.SetAIEditViewButtonIsHide(true);
                }
                else
                {
                    editView.SetAIEditViewButtonIsHideForSelectionCheck();
                    editView.UpdateAIEditViewButtonPosition();
                }
                editView.SetAIEditViewButtonHwpViewReleasedFlag(false);
            }
        }

        //In-Place Active state 에서 창 크기를 조정하는 Win8 Metro 스타일 OLE 의 경우
        //FrameWindow의 타이틀바,메뉴바,툴풀,스테이터스바를 비워버린다.
        //여기서 Redo, Undo, ToggleEmbeddingStyle 실행 시 AssertionFailed가 발생되지
        //않도록 임시로 비활성화
        public void OnActiveOleInPlaceChanged(object sender, ItemEventArgs<bool> active)
        {
            // On activation, the document tab leaves the window's view and goes into the in-place
            // element, is shown, and has both splitters disabled. Deactivation reverses this: the
            // element is cleared, the tab is put back as the view, and both splitters are enabled
            // again.
            if (active.EventData)
            {
                frameWindow.View = null;
                frameWindow.SetOleInPlaceUIElement(active.EventData, docTab.GetNativeImpl());
                docTab.Visibility = Visibility.Show;
                docTab.EnableSplitter(true, false);
                docTab.EnableSplitter(false, false);

                // Tests the read-only bit in the native view flags; the in-place command runs only
                // when that bit is clear.
                if ((ActiveView.GetNative().GetViewFlag() & (uint)HwpViewFlag.HVIEW_FLAG_READONLY) == 0)
                    DoAction((int)HwpActionID.HAI_HWPVIEW_COMMAND_OLEINPLACEACTIVE);

                HwpApp.Instance.InitOleInplaceAction();
            }
            else
            {
                frameWindow.SetOleInPlaceUIElement(active.EventData, null);
                frameWindow.View = docTab.GetNativeImpl();
                docTab.EnableSplitter(true, true);
                docTab.EnableSplitter(false, true);
            }
        }

        private void OnFocusedOnEditingView(object sender, RoutedEventArgs e)
        {
            SetFocusMainView();
        }

        /// <summary>
        /// Lets the window ask for the mode of any context id without a key event, using the same
        /// rules as OnKeyDown.
        /// </summary>
        private void OnRequestTargetShortCutMode(object sender, RequestTargetShortCutModeArgs e)
        {
            e.TargetMode = GetShortCutMode(e.ContextId);
        }

        /// <summary>
        /// Closes the active tab with update and save prompt on and frame closing off, then tells
        /// the window to close its notification.
        /// </summary>
        protected virtual void OnDocumentClosing(object sender, RoutedEventArgs e)
        {
            if (docTab != null)
            {
                docTab.CloseActiveTab(true, true, false, null);
            }
            FrameWindow.CloseNotification();
        }

        public bool DoAction(int actionId)
        {
            return FrameProxy.DoAction(actionId);
        }

        # region Diff

        /// <summary>
        /// True for either diff variant; the two members below each test one of them.
        /// </summary>
        public bool IsDiffFrameMode()
        {
            return (FrameMode == HwpDef.FrameModeFlag.FMD_DIFF_VERSION ||
                    FrameMode == HwpDef.FrameModeFlag.FMD_DIFF_FILE);
        }

        public bool IsDiffVerMode()
        {
            return ((FrameMode == HwpDef.FrameModeFlag.FMD_DIFF_VERSION));
        }

        public bool IsDiffFileMode()
        {
            return ((FrameMode == HwpDef.FrameModeFlag.FMD_DIFF_FILE));
        }

        /// <summary>
        /// Diff members are empty hooks or return null in this base class.
        /// </summary>
        public virtual void SetDiffTempFilePath(string path)
        {
        }

        public virtual void DeleteTempFile()
        {
        }

        public virtual string GetCompOrgTitle()
        {
            return null;
        }

        public virtual string GetCompSrcFileName()
        {
            return null;
        }

        public virtual string GetCompTgtFileName()
        {
            return null;
        }
        #endregion
        #region Open
        /// <summary>
        /// Shows the open dialog, starting in the set's last folder when the set carries one.
        /// Returns true only when the dialog is confirmed.
        /// </summary>
        public virtual bool OpenPopupDialog(ref TalretecParameterSet set, ref string filename, ref uint openAttr)
        {
            bool success = false;

            HwpFileOpenDialog dlg = new HwpFileOpenDialog(openAttr);

            if (set.ItemExist((int)HwpParamID.string_LastFolder))
                dlg.lastFolder = set.GetString((int)HwpParamID.string_LastFolder);

            if (dlg.ShowDialog(HwpApp.FrameManager.CurrentFrame.GetWindowHandle()))
            {
                int pathCount = dlg.GetPathCount();

                for (int i = 0; i < pathCount; i++)
                {
                    // Chosen paths are appended to filename, separated by '|' with no trailing
                    // separator. Two picks a and b on an empty filename give "a|b", which is the
                    // form OpenExecute splits.
                    filename += dlg.GetPathName(i);
                    if (i == pathCount - 1)
                        break;
                    filename += "|";
                }

                if (dlg.GetOpenAsCopyPref() == true)
                    openAttr |= (uint)HwpEngineWrapper.HwpFileFlag.HFF_OPEN_AS_COPY;
                if (dlg.GetReadOnlyPref() == true)
                    openAttr |= (uint)HwpEngineWrapper.HwpFileFlag.HFF_FORCE_READONLY;

                success = true;
            }

            // Recent folder, filter index and the set's last folder are stored whether or not the
            // dialog was confirmed.
            Hwp.Dlg.HwpFileDialog.fileDlgRecentFolder = dlg.GetFolder();
            HwpFileOpenDialog.openDlgFilterIndex = dlg.GetFilterIndex();

            if (set.ItemExist((int)HwpParamID.string_LastFolder))
                set.SetString((int)HwpParamID.string_LastFolder, dlg.GetFolder());

            dlg.Dispose();

            return success;
        }

        /// <summary>
        /// Returns false without opening anything when the set has no file-name item. Otherwise the
        /// result is true if any path opened.
        /// </summary>
        public bool OpenExecute(ref TalretecParameterSet set)
        {
            bool success = false;
            bool result = true;

            if (set.ItemExist((int)HwpParamID.string_FileName))
            {
                string path = set.GetString((int)HwpParamID.string_FileName);
                uint openType = (uint)set.GetUInt((int)HwpParamID.hnumber_NewTabType);
                uint openAttr = (uint)set.GetUInt((int)HwpParamID.hnumber_FileOpenFlags);

                // Each '|'-separated path opens with the set's tab type and flags, and each
                // success is added to the recent-file list. A macro cancel clears the error and
                // stops the loop; any other failure goes on to the next path.
                string[] paths = path.Split('|');
                foreach (string filePath in paths)
                {
                    result = OpenDocument(filePath, openType, openAttr);
                    if (result)
                    {
                        HwpApp.Framework.AddRecentFile(filePath);
                        success |= result;
                    }
                    else
                    {
                        if (HwpApp.Instance.GetLastError() == (int)HwpAppDef.HwpAppError.HEA_MACRO_CANCEL)
                        {
                            HwpApp.Instance.ClearLastError();
                            break;
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Rejects a path when its full length, its directory part or its base name without
        /// extension reaches its limit. An exception from any of these calls, such as a null path,
        /// also gives false.
        /// </summary>
        public bool IsFilePathLengthValid(string filePath)
        {
            bool ret = true;
            try
            {
                if (filePath.Length >= MAX_PATH)
                {
                    ret = false;
                }
                else if (System.IO.Path.GetDirectoryName(filePath).Length >= MAX_DIR)
                {
                    ret = false;
                }
                else if (System.IO.Path.GetFileNameWithoutExtension(filePath).Length >= MAX_FNAME)
                {
                    ret = false;
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// In CCL mode the check runs before anything else and is a substring test on the
        /// lowercased path. "report.docx" matches both ".doc" and ".docx", and a match shows a
        /// message and returns false.
        /// </summary>
        public bool OpenDocument(string path, uint openType, uint openAttr)
        {
            if (Hwp.HwpAppMain.g_IsCCLMode)
            {
                if (path.ToLower().Contains(".doc")  == true ||
                    path.ToLower().Contains(".docx") == true ||
                    path.ToLower().Contains(".odt")  == true ||
                    path.ToLower().Contains(".rtf")  == true ||
                    path.ToLower().Contains(".wps")  == true ||
                    path.ToLower().Contains(".html") == true ||
                    path.ToLower().Contains(".htm")  == true ||
                    path.ToLower().Contains(".hwpx") == true
                    )
                {
                    string sMsg = "지원하지 않는 문서 형식입니다.";
                    HwpApp.Framework.InformationMessage(sMsg, "");
                    return false;
                }
            }
            

            // The static flag stays set for the whole open, so OnClosing cancels every frame's
            // close request until _OpenDocument returns or throws. A close fired from inside a
            // load (a dialog or a message pump) therefore cannot tear the frame down under the
            // loader.
            OPEN_DOCUMENT_PROCESSING = true;
            try
            {
                return _OpenDocument(path, openType, openAttr);
            }
            finally
            {
                OPEN_DOCUMENT_PROCESSING = false;
            }
        }

        public bool OpenAIDocument(string path, int scenario)
        {
            // The AI frame mode is set on failure as well as on success, with AIViewFileOpenFail
            // recording which case happened. These properties are set after the open, so
            // _OpenDocument sees the values from before this call.
            if (!OpenDocument(path, 0, (uint)HwpFileFlag.HFF_AIMODE))
            {
                FrameMode = HwpDef.FrameModeFlag.FMD_AIMODEFRAME;
                AIViewIsNewFrameFileOpen = true;
                AIViewFileOpenFail = true;
                return false;
            }

            // On success the active document gains the private-info-secure flag on top of its
            // existing flags.
            uint docFlags = GetActiveDocument().GetDocFlags();

            GetActiveDocument().SetDocFlags(docFlags | HwpFrameUtil.HDOC_FLAG_PrivateInfoSecure);

            FrameMode = HwpDef.FrameModeFlag.FMD_AIMODEFRAME;
            AIViewIsNewFrameFileOpen = true;
            AIViewFileOpenFail = false;

            HwpOfficeAIManager aiManager = (HwpApp.ControlEngine.OfficeAIManager as HwpOfficeAIManager);

            // The HAI_FILE_PUBLIC_INFO_SAFE action runs unless the manager's current frame holds a
            // distribution document. If there is no current frame, bdist stays false and the
            // action runs.
            bool bdist = false;
            HwpFrame pframe = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (pframe != null)
                bdist = HwpFrameUtil.HWPDOC_IS_DISTRIBUTE(pframe.ActiveView.GetDocument().GetDocFlags());

            if (!bdist)
                ExecuteSetAction((int)HwpActionID.HAI_FILE_PUBLIC_INFO_SAFE, null);

            // The AI assistant workspace item is shown if it exists.
            WorkspaceItem itemPopup = FrameWindow.WorkspaceManager.Find("IDC_AIAssistant", false) as WorkspaceItem;
            if (itemPopup != null) itemPopup.VisibilityStatus = Visibility.Show;

            return true;
        }


        bool _OpenDocument(string path, uint openType, uint openAttr)
        {
            bool success = false;
            int loadFlags = (int)HwpPropDef.HwpLoadFlag.HLF_DEFAULT;

            // In viewer mode, the office-file route (a document of another app of the suite, this
            // app's kind being HWP, 0) is tried first and the load flags become read-only. If it
            // takes the file, this method reports false and no tab is opened here. Otherwise the
            // path falls through to the attempt below.
            if (HwpEngineSiteCli.GetInstance().IsViewerMode() != 0)
            {
                loadFlags = (int)HwpPropDef.HwpLoadFlag.HLF_READONLY;
                if (OfficeUtil.OpenOfficeFile(HwpApp.ControlEngine, path, 0))
                {
                    FrameWindow.RestoreCursor();
                    return false;
                }
            }

            // OPENOFFICE SERVER
            if (OfficeUtil.OpenOfficeFile(HwpApp.ControlEngine, path, 0))
            {
                // Outside the viewer branch, a file taken by the office route counts as a success.
                // It returns without EndOpenDocument, so the cursor is restored right here.
                FrameWindow.RestoreCursor();
                return true;
            }
            // Direct 급 자동저장(RE) 이외에 파일 경로 체크
            if ((openAttr & (uint)HwpFileFlag.HFF_INVALID_PATH) == 0)
            {
                // Paths flagged as invalid skip the length check. Any other path that fails it
                // shows the too-long message and ends through EndOpenDocument(false).
                if (!IsFilePathLengthValid(path))
                {
                    string msg = HwpApp.ControlEngine.StringManager.GetString("IDS_ERR_FILENAME_MAX_NUM");
                    HwpApp.ControlEngine.Framework.WarningMessage(msg);
                    return EndOpenDocument(false);
                }
            }

            // Without a document tab there is nowhere to open into, so this returns before the
            // cursor changes.
            if (LayoutManager == null)
                return false;

            // MAC/WIN
            FrameWindow.WaitCursor();

            // Any launcher on this window closes before the open starts.
            if (FrameWindow.Launcher != null)
                FrameWindow.Launcher.Close();

            VfsConnecterProxy connecter = new VfsConnecterProxy();
            // A connect result of 0 for a path that is not an original template replaces the
            // active document with a new one and reports failure.
            if (connecter.ConnectPath(path) == 0 && (openAttr & (uint)HwpFileFlag.HFF_TEMPLATE_ORI) == 0)
            {
                HwpAppDocProxy doc = GetActiveDocument();
                doc.NewDocument(false, true);
                FrameWindow.RestoreCursor();
                return false;
            }

            // With open-as-copy, the proxy produces the copy's path, and every later step uses
            // that name.
            string fileName = string.Empty;
            if ((openAttr & (uint)HwpFileFlag.HFF_OPEN_AS_COPY) != 0)
                fileName = FrameProxy.MakeFileOpenAsCopy(path);
            else
                fileName = path;

            // 이미열려있는가
            if (openAttr != (uint)HwpFileFlag.HFF_OPEN_AS_TEMP && (openAttr & (uint)HwpFileFlag.HFF_AUTOSAVED) == 0 &&
                CheckAlreadyOpen(fileName, true))
            {
                // The already-open test runs unless the flags are exactly open-as-temp or include
                // autosaved. CheckAlreadyOpen with true has already switched to the frame and tab
                // that hold the file, so the current frame is that frame.
                success = true;
                HwpFrame pFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                HwpAppDocProxy pDoc = pFrame.GetActiveDocument();
                // If that document is modified, the user is asked whether to revert to its saved
                // state. Yes reloads it in place with the reload flag, which also skips
                // OpenCurTab's save prompt. No just brings that frame forward and still counts as
                // a success.
                if (pFrame != null && pDoc != null && pDoc.IsModified() > 0)
                {
                    StringBuilder strBuilder = new StringBuilder();
                    strBuilder.AppendFormat(HwpApp.StringManager.GetFormatString("IDS_OPEN_REVERTTO_LASTSTATE"), pDoc.GetTitle());
                    int retValue = HwpApp.Framework.WarningMessage(strBuilder.ToString(), "",
                    Talretec.Controls.Framework.MB_YESNO, pFrame.GetWindowHandle());
                    if (retValue == (int)Talretec.Controls.Framework.IDYES)
                    {
                        openAttr = openAttr | (uint)HwpAppDef.HwpFileFlag.HFF_RELOAD;
                        success = pFrame.OpenCurTab(fileName, openAttr);
                        return EndOpenDocument(success);
                    }
                }

                if (pFrame.FrameWindow.WindowState == WindowState.Minimized)
                    pFrame.FrameWindow.Normalize();

                NativeMethods.SetForegroundWindow(pFrame.GetWindowHandle());
                NativeMethods.BringWindowToTop(pFrame.GetWindowHandle());
            }
            else
            {
                // PDF view mode, an original template, or an AI frame already opened as a new
                // frame each force openType to 0 before the branch below.
                if (OnGetViewMode() == (int)HwpDef.ViewMode.VM_PDFDOC)
                    openType = 0;
                if ((openAttr & (uint)HwpFileFlag.HFF_TEMPLATE_ORI) != 0)
                    openType = 0;
                if ((FrameMode == HwpDef.FrameModeFlag.FMD_AIMODEFRAME) && AIViewIsNewFrameFileOpen)
                    openType = 0;

                // openType picks a new frame, a new tab or the current tab. A value that matches
                // none of them leaves success false.
                if (openType == (int)HwpPropDef.HwpPropValue.HPV_NEW_FRAME)
                {
                    success = OpenNewFrame(fileName, openAttr);
                }
                else if (openType == (int)HwpPropDef.HwpPropValue.HPV_NEW_TAB)
                {
                    success = OpenNewTab(fileName, openAttr);
                }
                else if (openType == (int)HwpPropDef.HwpPropValue.HPV_OLD_FRAME)
                {
                    success = OpenCurTab(fileName, openAttr);
                }
            }

            return EndOpenDocument(success);
        }

        /// <summary>
        /// Common end of an open. On failure, an empty active document gets the default document
        /// loaded. On success, the document's authentication check runs. The cursor is restored in
        /// both cases, and the input result is returned unchanged.
        /// </summary>
        bool EndOpenDocument(bool success)
        {
            HwpAppDocProxy app_doc = GetActiveDocument();
            if (!success)
            {
                if (app_doc != null && app_doc.IsEmpty())
                    app_doc.LoadBatangDoc();
            }
            else
            {
                if (app_doc != null)
                    app_doc.IsAuthenticated();
            }

            if (FrameWindow != null)
                FrameWindow.RestoreCursor();

            return success;
        }

        /// <summary>
        /// Dialog-driven open. Every chosen path goes through OpenDocument with the engine's
        /// new-tab option and, if the user chose it, the forced read-only flag. Individual results
        /// are ignored, and the method returns true even when the dialog is cancelled. The filter
        /// index and folder are saved either way.
        /// </summary>
        public bool OpenDocument(uint openattr = 0)
        {
            HwpFileOpenDialog cDlg = new HwpFileOpenDialog(openattr);

            if (cDlg.ShowDialog(HwpApp.FrameManager.CurrentFrame.GetWindowHandle()))
            {
                uint newType = 0;
                uint attr = 0;
                HwpEngineSiteCli.GetInstance().GetProperty((int)HwpPropDef.HwpPropID.HPID_NEWTABOPEN_OPTION, ref newType);

                if (cDlg.GetReadOnlyPref())
                    attr |= (uint)HwpEngineWrapper.HwpFileFlag.HFF_FORCE_READONLY;

                for (int i = 0; i < cDlg.GetPathCount(); i++)
                {
                    OpenDocument(cDlg.GetPathName(i), newType, attr);
                }
            }

            HwpFileOpenDialog.openDlgFilterIndex = cDlg.GetFilterIndex();
            Hwp.Dlg.HwpFileDialog.fileDlgRecentFolder = cDlg.GetFolder();

            return true;
        }

        /// <summary>
        /// Opens into the given frame, or this one, together with its active document, and returns
        /// false when either is missing.
        /// </summary>
        bool OpenNewFrame(string path, uint openAttr, HwpFrame frame = null, HwpAppDocProxy doc = null)
        {
            HwpFrame app_frame = null;
            HwpAppDocProxy app_doc = null;

            if (frame == null)
                app_frame = this;
            else
                app_frame = frame;

            if (doc == null)
                app_doc = app_frame.GetActiveDocument();
            else
                app_doc = doc;

            if (app_frame == null || app_doc == null)
                return false;

            // Outside PDF view mode, an empty active document is reused: the file opens in place,
            // the frame comes forward, and any preview mode ends through the hook first.
            // Otherwise, and whenever that in-place branch is not taken, the code falls through to
            // creating a new frame.
            if (OnGetViewMode() != (int)HwpDef.ViewMode.VM_PDFDOC)
            {
                //group_doc일 경우
                bool group_doc = false;
                //파일이 group_doc 으로 설정을 했지만, 실제로는 hwp 파일일 경우
                bool group_doc_with_not_hwp_file = false;

                //빈 문서면 현재 창에서
                if (app_doc.IsDocumentEmpty() && !group_doc_with_not_hwp_file)
                {
                    if (!group_doc || docTab.TabCount <= 1)
                    {
                        if (app_frame.FrameWindow.WindowState == WindowState.Minimized)
                            app_frame.FrameWindow.Normalize();

                        NativeMethods.SetForegroundWindow(app_frame.GetWindowHandle());
                        NativeMethods.BringWindowToTop(app_frame.GetWindowHandle());

                        if (FrameMode == HwpDef.FrameModeFlag.FMD_PREVIEWFRAME)
                            OnEndPreviewFrameMode();

                        if (GetActiveDocument().OpenDocument(path, openAttr))
                        {
                            app_frame.Update(UpdateFlag.DOC_CHANGED, FrameWindow.UpdatePriority.Sync);

                            app_frame.FrameWindow.Activate();
                            app_frame.SetFocusMainView();

                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            // The file opens in the new frame's active document. If the open fails and that
            // document still has content, the frame stays open and false is returned. If it fails
            // and the document is empty, the new frame is closed.
            HwpFrame pframe = HwpBaseFrameManager<HwpViewerFrame>.Instance.CreateFrame();
            if (pframe == null) return false;

            HwpAppDocProxy pdoc = pframe.GetActiveDocument();
            pframe.FrameWindow.Activate();

            //OpenSub
            if (pdoc != null && pdoc.OpenDocument(path, openAttr))
            {
                pframe.Update(UpdateFlag.DOC_CHANGED, FrameWindow.UpdatePriority.Sync);
                pframe.FrameProxy.UpdateAllWindows();

                return true;
            }
            else if (pdoc != null && !pdoc.IsEmpty())
            {
                // 실패 
                return false;
            }

            // 새창 열었다가 문서 못 읽었으면 닫기
            pframe.CloseFrame((uint)HwpDef.FrameSaveOption.NORMAL_CLOSE);

            return false;
        }

        /// <summary>
        /// Brings the frame forward and normalises it when minimised, then opens the file in a
        /// fresh tab unless the active document is empty and can be reused.
        /// </summary>
        bool OpenNewTab(string path, uint openAttr)
        {
            if (FrameWindow != null && FrameWindow.WindowState == System.Windows.WindowState.Minimized)
                FrameWindow.Normalize();
            NativeMethods.SetForegroundWindow(GetWindowHandle());
            NativeMethods.BringWindowToTop(GetWindowHandle());

            // A document with content gets a new tab item. The view host is initialised for the
            // new tab, and a tab that cannot be created ends the open with false.
            if (!GetActiveDocument().IsDocumentEmpty())
            {
                HwpDocumentTab tab = LayoutManager.DocTab;
                if (tab != null && !tab.CreateTabItem())
                    return false;

                tab.InitViewHost();
            }

            // Preview mode ends unless the open is for a private-info memo.
            if (FrameMode == HwpDef.FrameModeFlag.FMD_PREVIEWFRAME && ((openAttr & (uint)HwpEngineWrapper.HwpFileFlag.HFF_PRIVATE_INFO_MEMO) == 0))
                OnEndPreviewFrameMode();

            // The ContextIdle invoke lets the new tab finish its pending layout before the
            // document loads into it.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { }), DispatcherPriority.ContextIdle);

            try
            {
                if (GetActiveDocument().OpenDocument(path, openAttr))
                {
                    SetFocusMainView();
                    Update(UpdateFlag.DOC_CHANGED, FrameWindow.UpdatePriority.Sync);
                    FrameProxy.UpdateAllWindows();

                    return true;
                }
                else
                {
                    // A failed open is turned into an exception, so it shares the catch that
                    // replaces the tab's document with a new one before false is returned.
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                GetActiveDocument().NewDocument(false, true);
            }

            return false;
        }

        /// <summary>
        /// Replaces the active document with the file; the reload flag skips the save prompt.
        /// </summary>
        public bool OpenCurTab(string path, uint openAttr)
        {
            bool bforced = ((openAttr & (uint)HwpAppDef.HwpFileFlag.HFF_RELOAD) != 0);

            if (FrameWindow != null && FrameWindow.WindowState == WindowState.Minimized)
                FrameWindow.Normalize();
            NativeMethods.SetForegroundWindow(GetWindowHandle());
            NativeMethods.BringWindowToTop(GetWindowHandle());

            // For a modified document, Yes calls the virtual SaveActiveDocument and carries on
            // regardless of its result. No discards the changes. Cancel aborts with false.
            if (!bforced && GetActiveDocument().IsModified() > 0)
            {
                StringBuilder DocumentIsChanged = new StringBuilder();
                DocumentIsChanged.AppendFormat(HwpApp.StringManager.GetFormatString("IDS_ASK_TO_SAVE"), GetActiveDocument().GetTitle());

                int result = HwpApp.Framework.WarningMessage(DocumentIsChanged.ToString(), "",
                    Talretec.Controls.Framework.MB_YESNOCANCEL, GetWindowHandle());
                switch (result)
                {
                    case (int)Talretec.Controls.Framework.IDYES:
                        SaveActiveDocument();
                        break;
                    case (int)Talretec.Controls.Framework.IDNO:
                        break;
                    case (int)Talretec.Controls.Framework.IDCANCEL:
                        return false;
                }
            }

            return GetActiveDocument().OpenDocument(path, openAttr);
        }

        /// <summary>
        /// Only for an untitled active document (empty path): the default-screen property's
        /// scan-save value starts smart scanning, and blank or any other value does nothing.
        /// Returns true in every case.
        /// </summary>
        public virtual bool PopupInitialDialog()
        {
            //시작 화면 설정
            if (GetActiveDocument().GetPathName().Length == 0)
            {
                int iDefaultScreen = 0;
                HwpEngineSiteCli.GetInstance().GetProperty((int)HwpPropDef.HwpPropID.HPID_DEFAULT_SCREEN, ref iDefaultScreen);
                switch (iDefaultScreen)
                {
                    case (int)HwpPropDef.HwpPropValue.HPV_DEFAULT_BLANK:
                        break;
                    case (int)HwpPropDef.HwpPropValue.HPV_DEFAULT_SCANSAVE:
                        TalretecActionManager.GetInstance().DoAction((int)HwpActionID.HAI_SCAN_SMARTSCANNING);
                        break;
                    default:
                        break;
                }
            }
            return true;
        }

        #endregion
        #region Close
        /// <summary>
        /// Closes the active document's tab. With several frames, closing the only tab of this
        /// frame closes the frame itself, and the result stays true.
        /// </summary>
        public virtual bool CloseDocument()
        {
            bool result = true;

            // With a single frame, only the tab is closed, so the application keeps its one frame.
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Count > 1)
            {
                if (LayoutManager.DocCount > 1)
                    result = LayoutManager.CloseActiveTab(true, true, false, null);
                else
                    CloseFrame(0);
            }
            else
            {
                result = LayoutManager.CloseActiveTab(true, true, false, null);
            }
            return result;
        }
        #endregion
        #region Save
        /// <summary>
        /// The save members are virtual hooks that report failure in this base class.
        /// </summary>
        public virtual bool SaveExecute(ref TalretecParameterSet set)
        {
            return false;
        }

        public virtual bool SaveAsExecute(ref TalretecParameterSet set)
        {
            return false;
        }

        public virtual bool SaveAsDocument(uint saveattr = 0, string savePath = null, string saveFormat = null)
        {
            return false;
        }

        public virtual bool SaveActiveDocument(string path = null, string format = null)
        {
            return false;
        }

        public virtual bool DoSaveFileDlg(ref string path, ref string format, ref uint attr,
            string DefaultFileName = null)
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Searches every document of every frame, stopping at the first path match. The comparison
        /// is ordinal and ignores case, so C:\A.hwp matches c:\a.HWP, but no other path
        /// normalisation is done. Returns false when nothing matches.
        /// </summary>
        public bool CheckAlreadyOpen(string path, bool active)
        {
            //프레임 수를 구함
            int nframe_count = HwpBaseFrameManager<HwpViewerFrame>.Instance.Count;

            //프레임 수만큼 반복함
            for (int i = 0; i < nframe_count; i++)
            {
                //열린 문서 수를 구함
                int ndoc_count = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i).DocManager.Count;

                //열린 문서 수만큼 반복함
                for (int j = 0; j < ndoc_count; j++)
                {
                    //경로를 구함
                    string file_path = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i).DocManager.GetAt(j).GetPathName();

                    //경로 비교
                    if (path.Equals(file_path, StringComparison.OrdinalIgnoreCase))
                    {
                        //현재 창 활성화
                        if (active == true)
                        {
                            //이미 열린 파일로 설정	
                            HwpBaseFrameManager<HwpViewerFrame>.Instance.Current = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);

                            //활성화
                            HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i).SetActiveTab(j);
                            (HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i).docTab.SelectedItem as HwpDocumentTabItem).SetFocusedView();

                            // With active true, the matching frame becomes current and its tab is
                            // selected and focused. This invoke then waits until work at Render
                            // priority and above has run, so the switch is drawn before the method
                            // returns.
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { }), DispatcherPriority.Render);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        public void SetWaitCursor()
        {
            LayoutManager.ActiveView.Cursor = System.Windows.Input.Cursors.Wait;
        }

        /// <summary>
        /// Goes straight to the field, so it needs the document tab to exist.
        /// </summary>
        public bool CloseActiveTab(bool bupdate, bool bAskSave, bool bclose_frame)
        {
            return docTab.CloseActiveTab(bupdate, bAskSave, bclose_frame);
        }

        /// <summary>
        /// Virtual. The base focuses the active view's host and does nothing when there is no
        /// layout or view.
        /// </summary>
        public virtual void SetFocusMainView()
        {
            if (LayoutManager != null && LayoutManager.ActiveView != null)
                LayoutManager.ActiveView.FocusViewHost();
        }

        public System.IntPtr GetWindowHandle()
        {
            return frameWindow.GetWindowHandle();
        }

        /// <summary>
        /// Shell printing requests, in this method and the two below, pass straight to the proxy.
        /// </summary>
        public void PrintDocFromShell(string printerName, bool defaultSetting)
        {
            FrameProxy.PrintDocFromShell(printerName, defaultSetting);
        }

        public void PrintPdfExFromShell(string targetName)
        {
            FrameProxy.PrintPdfExFromShell(targetName);
        }

        public void PrintDocFromShellFootNote(string printerName, string leftFooter,
            string centerFooter, string rightFooter, bool defaultSetting)
        {
            FrameProxy.PrintDocFromShellFootNote(printerName, leftFooter, centerFooter, rightFooter, defaultSetting);
        }

        // UnusedParameter
        public virtual System.IntPtr HitTestWorkspace(POINT point)
        {
            return System.IntPtr.Zero;
        }

        /// <summary>
        /// Searches the status-bar panel for a view by id, including nested children. Returns null
        /// when there is no panel or no match.
        /// </summary>
        View FindStatusBar(string id)
        {
            if (FrameWindow.StatusBarPanel == null) return null;
            return FrameWindow.StatusBarPanel.Find(id, true) as View;
        }

        /// <summary>
        /// Empty in the base; Update calls it first.
        /// </summary>
        public virtual void UpdateStatusbar(int updateFlags)
        { }

        public void UpdateCaption(int updateFlags)
        {
            if (CaptionManager != null)
                CaptionManager.Update(updateFlags);
        }

        public void UpdateAppLayout(int updateFlags)
        {
            if (LayoutManager != null)
                LayoutManager.Update(updateFlags);
        }

        /// <summary>
        /// Refreshes the status bar, layout and caption, in that order and with the same flags,
        /// then passes the flags and priority to the app-wide updater.
        /// </summary>
        public virtual void Update(int updateFlags, FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Sync)
        {
            // The update is skipped while the engine reports busy (any value other than -1), after
            // the frame has closed, while a document loads, or when there is no layout yet.
            if (HwpApp.Instance.IsCrtBusy() != -1)
            {
                return;
            }
            if (FrameClosed == true)
            {
                return;
            }
            if (FrameProxy.IsDocumentLoading())
            {
                return;
            }

            if (LayoutManager == null)
            {
                return;
            }

            UpdateStatusbar(updateFlags);
            UpdateAppLayout(updateFlags);
            UpdateCaption(updateFlags);

            HwpApp.UpdaterManager.Update(updateFlags, updatePriority, false);
        }

        #region Default Visualization

        /// <summary>
        /// The site-interface members from here on mostly forward to the layout manager, the window
        /// or the proxy.
        /// </summary>
        public bool OnOpenDocument(string path, uint openType, uint openAttr)
        {
            return OpenDocument(path, openType, openAttr);
        }

        public System.IntPtr OnGetWindowHandle()
        {
            return GetWindowHandle();
        }

        public int OnGetFrameMode()
        {
            return (int)FrameMode;
        }

        /// <summary>
        /// Reads LayoutManager without a check; _OpenDocument tests for a layout before calling it.
        /// </summary>
        public int OnGetViewMode()
        {
            return (int)LayoutManager.ViewMode;
        }

        public int OnGetActiveTabSplitStatus()
        {
            return (int)LayoutManager.SplitState;
        }

        public void OnMergeColumn()
        {
            LayoutManager.MergeColumn();
        }

        public void OnMergeRow()
        {
            LayoutManager.MergeRow();
        }

        public void OnMergeMemo()
        {
            LayoutManager.MergeMemo();
        }

        public void OnSplitColumn()
        {
            LayoutManager.SplitColumn();
        }

        public void OnSplitRow()
        {
            LayoutManager.SplitRow();
        }

        public void OnSplitMemo()
        {
            LayoutManager.SplitMemo();
        }

        /// <summary>
        /// dir is cast straight to the tab item's view-position enum to choose which split pane's
        /// view is returned.
        /// </summary>
        public HwpAppViewProxy OnGetActiveTabAppView(int dir)
        {
            HwpDocumentTab documentTab = LayoutManager.DocTab;

            if (documentTab != null)
                return documentTab.ActiveTabItem.GetFrameView((DocumentTabItem.ViewPos)dir).GetNative();

            return null;
        }

        public virtual HwpAppDocProxy GetDiffFrameAppDoc()
        {
            return null;
        }

        /// <summary>
        /// Returns null when there is no document tab.
        /// </summary>
        public HwpAppDocProxy GetFrameAppDoc(int i)
        {
            HwpDocumentTab layout = LayoutManager.DocTab;
            if (layout == null)
                return null;

            // A negative index means the active document. An item that is not an
            // HwpDocumentTabItem gives null.
            if (i < 0)
                return GetActiveDocument();

            HwpDocumentTabItem tab = layout.GetAt(i) as HwpDocumentTabItem;
            if (tab == null)
                return null;

            return tab.AppDocProxy;
        }

        public int GetTabCount()
        {
            if (LayoutManager.DocTab == null)
                return 0;

            return LayoutManager.DocTab.TabCount;
        }

        /// <summary>
        /// Selects by index on the layout's document tab; the local variable hides the field of the
        /// same name.
        /// </summary>
        public void SetActiveTab(int i)
        {
            HwpDocumentTab docTab = LayoutManager.DocTab;
            if (docTab != null)
                docTab.SelectedIndex = i;
        }

        /// <summary>
        /// Activates the tab that holds the given native view and then activates the window;
        /// without a document tab it does nothing.
        /// </summary>
        public void SetActiveTabView(System.IntPtr pNativeAppView)
        {
            HwpDocumentTab tab = LayoutManager.DocTab;
            if (tab != null)
            {
                tab.SetActiveTabView(pNativeAppView);
                FrameWindow.Activate();
            }
        }

        public virtual HwpFrameProxy OnDiffDocs(string srcpath, string targetpath, bool splitview, bool diffDoc)
        {
            return null;
        }

        public virtual void ShowWorkSpace(int aid, bool show)
        {
        }

        /// <summary>
        /// Records the save option and returns true whether or not a close was requested or carried
        /// out.
        /// </summary>
        public bool OnCloseFrame(uint option, bool isCloseFrame)
        {
            SaveOption = (HwpDef.FrameSaveOption)option;
            if (isCloseFrame)
            {
                // The manager's isAsyncAllClose flag is set only for the duration of the Close
                // call.
                HwpApp.FrameManager.isAsyncAllClose = true;
                frameWindow.Close();
                HwpApp.FrameManager.isAsyncAllClose = false;
            }
            return true;
        }

        /// <summary>
        /// Preview, viewer and normal-mode members are empty hooks in this base class.
        /// </summary>
        public virtual void OnStartPreviewFrameMode(TalretecParameterSet set, bool isMailMerge, HwpDocProxy docProxy)
        {
        }

        public virtual void OnEndPreviewFrameMode()
        {
        }

        public virtual void OnStartViewerFrameMode()
        {
        }

        public virtual void OnEndViewerFrameMode()
        {
        }

        public bool IsPreviewFrameMode()
        {
            return FrameMode == HwpDef.FrameModeFlag.FMD_PREVIEWFRAME;
        }

        public virtual void RestoreNormalFrameMode()
        {
        }

        public virtual bool OnIsShowWorkspaceItem(int aid)
        {
            return false;
        }

        public string OnGetCurrentThemeName()
        {
            return HwpApp.ControlEngine.PathManager.UxXmlName;
        }

        public bool OnCreateNewTab()
        {
            return LayoutManager.DocTab.AddTabItem();
        }

        /// <summary>
        /// Showing restores the window to normal size. Hiding minimises it first and then hides it.
        /// </summary>
        public void OnShowWindow(bool show)
        {
            if (show)
            {
                frameWindow.Show();
                frameWindow.Normalize();
            }
            else
            {
                frameWindow.Minimize();
                frameWindow.Hide();
            }
        }

        public void OnUpdateLayout()
        {
            frameWindow.UpdateLayout();
        }

        /// <summary>
        /// Refreshes the background-save progress in the status bar of every frame, not only this
        /// one. A frame without the progress control is skipped.
        /// </summary>
        private void UpdateTaskProcess()
        {
            int frame_cnt = HwpBaseFrameManager<HwpViewerFrame>.Instance.Count;
            for (int frame_i = 0; frame_i < frame_cnt; frame_i++)
            {
                HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(frame_i);
                if (frame != null)
                {
                    var progressBar = frame.FrameWindow.Find("StatusBarTaskProgress", true);
                    if (progressBar != null && (progressBar is Progress))
                    {
                        var textLabel = frame.FrameWindow.Find("StatusBarTaskProgressText", true) as Label;
                        var progress = progressBar as Progress;
                        var progress_value = frame.FrameProxy.GetBgSaveProgressRate();
                        // The bar appears once the proxy's elapsed time reaches the delay: 0 when
                        // the bar is already visible, 500 when it is hidden. For example, at rate
                        // 40 a hidden bar stays hidden at elapsed 300 and appears at 600, and a
                        // visible bar stays up.
                        var progress_delay = (progress.Visibility == Visibility.Show) ? 0 : 500;

                        string progress_caption = HwpApp.ControlEngine.StringManager.GetString(
                            progress_value < 100 ? "IDS_StatusBarTaskProgress" : "IDS_StatusBarTaskProgress_100"
                           );

                        // Rates below 100 use the in-progress caption, and 100 or more use the
                        // completed one, each formatted with the rate. A negative rate clears and
                        // hides both the label and the bar.
                        if (progress_value >= 0 && frame.FrameProxy.GetBgSaveElapsedTime() >= progress_delay)
                        {
                            progress.Visibility = Visibility.Show;
                            progress.Min = 0;
                            progress.Max = 100;
                            progress.Cur = progress_value;
                            textLabel.Visibility = Visibility.Show;
                            textLabel.Caption = string.Format(progress_caption, progress_value);
                        }
                        else
                        {
                            textLabel.Caption = "";
                            textLabel.Visibility = Visibility.Collapse;
                            progress.Visibility = Visibility.Collapse;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles each flag group in turn, then calls Update with Send priority when sync is true
        /// and Loaded otherwise.
        /// </summary>
        public void OnUpdateUI(int flags, bool sync)
        {
            if (UpdateFlag.IsContain(flags, UpdateFlag.PROGRESS_CHANGED))
            {
                UpdateTaskProcess();
                // Returns early only when progress is the sole flag. Progress combined with
                // DOC_CHANGED goes on to the remaining groups.
                if (flags == UpdateFlag.PROGRESS_CHANGED)
                    return;
            }

            if (UpdateFlag.IsContain(flags, UpdateFlag.WORKSPACE_CHANGED))
            {
                //프레임 수를 구함
                int nframe_count = HwpBaseFrameManager<HwpViewerFrame>.Instance.Count;

                //프레임 수만큼 반복함
                for (int i = 0; i < nframe_count; i++)
                {
                    // Workspace changes update the workspace manager of every frame.
                    HwpFrame pframe = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);
                    if (pframe != null)
                        pframe.FrameWindow.WorkspaceManager.Update(flags);
                }
            }

            // After a document or selection change, the AI edit button is hidden or placed again.
            if (UpdateFlag.IsContain(flags, UpdateFlag.DOC_CHANGED) ||
                UpdateFlag.IsContain(flags, UpdateFlag.SELECTION_CHANGED))
            {
                HwpAppView editView = ActiveView as HwpAppView;
                if (editView != null)
                {
                    HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                    // Only the manager's current frame recomputes the button. Both the
                    // view-created and view-released flags are cleared afterwards.
                    if (frame == this)
                    {
                        bool isReadOnly = HwpFrameUtil.IsReadOnly(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument());
                        bool isHide = false;
                        if (HwpApp.Framework != null)
                        {
                            if (HwpApp.Framework.IsOleServerMode() || isReadOnly)
                            {
                                isHide = true;
                            }
                        }
                        if (isHide || IsPreviewFrameMode() || IsServiceFrameMode() || OnIsShowLauncher() || (!editView.IsFocusedEdittingView))
                        {
                            editView.SetAIEditViewButtonIsHide(true);
                        }
                        else
                        {
                            editView.SetAIEditViewButtonIsHideForSelectionCheck();
                            editView.UpdateAIEditViewButtonPosition();
                        }
                        if (editView.GetAIEditViewButtonHwpViewCreatedFlag() == true)
                        {
                            editView.SetAIEditViewButtonHwpViewCreatedFlag(false);
                        }
                        if (editView.GetAIEditViewButtonHwpViewReleasedFlag() == true)
                        {
                            editView.SetAIEditViewButtonHwpViewReleasedFlag(false);
                        }
                    }
                }
            }

            // After any selection-only change, the AI popup is hidden and the button's hide state
            // is recomputed.
            if (UpdateFlag.IsContain(flags, UpdateFlag.ONLY_SELECTION_CHANGED))
            {
                HwpAppView editView = ActiveView as HwpAppView;
                if (editView != null)
                {
                    bool isReadOnly = HwpFrameUtil.IsReadOnly(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument());
                    bool isHide = false;
                    if (HwpApp.Framework != null)
                    {
                        if (HwpApp.Framework.IsOleServerMode() || isReadOnly)
                        {
                            isHide = true;
                        }
                    }

                    HwpOfficeAIManager officeAIManager = (HwpApp.ControlEngine.OfficeAIManager as HwpOfficeAIManager);
                    if (officeAIManager != null)
                    {
                        officeAIManager.HidePopupView(this);
                    }

                    // The created flag is read before the decision and cleared after it.
                    bool needUpdateAIEditView = editView.GetAIEditViewButtonHwpViewCreatedFlag();
                    if (isHide || IsPreviewFrameMode() || IsServiceFrameMode() || OnIsShowLauncher() || (!editView.IsFocusedEdittingView))
                    {
                        editView.SetAIEditViewButtonIsHide(true);
                    }
                    else
                    {
                        // The button is moved only when it was hidden and neither the created nor
                        // the released flag is set; otherwise only its hide state is recomputed
                        // from the selection.
                        if (editView.GetAIEditViewButtonIsHide() && (!needUpdateAIEditView) && (!editView.GetAIEditViewButtonHwpViewReleasedFlag()))
                        {
                            editView.SetAIEditViewButtonIsHideForSelectionCheck();
                            editView.UpdateAIEditViewButtonPosition();
                        }
                        else
                        {
                            editView.SetAIEditViewButtonIsHideForSelectionCheck();
                        }
                    }
                    if (needUpdateAIEditView)
                    {
                        editView.SetAIEditViewButtonHwpViewCreatedFlag(false);
                    }
                }
            }

            // Update runs last, so the base refresh always follows the AI handling, except on the
            // progress-only return above.
            FrameWindow.UpdatePriority updatePriority = sync ? FrameWindow.UpdatePriority.Send : FrameWindow.UpdatePriority.Loaded;
            Update(flags, updatePriority);
        }

        /// <summary>
        /// Ruler updates reuse the idle pass.
        /// </summary>
        public void OnUpdateRuler()
        {
            OnIdle();
        }

        /// <summary>
        /// Returns an empty string before Create and after Dispose.
        /// </summary>
        public string GetFrameId()
        {
            if (FrameWindow == null)
                return string.Empty;
            return this.FrameWindow.Id;
        }

        public void SetProgressEnabled(bool Enabled)
        {
            ProgressBarHwndHostWidget.SetProgressEnabled(frameWindow, Enabled);
        }

        public void ProgressStatus(int value, string text)
        {
            ProgressBarHwndHostWidget.ProgressStatus(frameWindow, value, text);
        }

        public bool OnGetEmbeddingStyle()
        {
            return FrameWindow.IsEmbeddingStyle;
        }

        public void OnSetEmbeddingStyle(bool embedding)
        {
            FrameWindow.IsEmbeddingStyle = embedding;
        }

        public bool OnIsDocTabArea()
        {
            return IsDocTabArea;
        }

        public void OnSetDocTabAres(bool visible)
        {
            IsDocTabArea = visible;
        }

        /// <summary>
        /// The base reports no launcher, so the AI button checks see false unless a derived frame
        /// overrides this.
        /// </summary>
        public virtual bool OnIsShowLauncher()
        {
            return false;
        }

        /// <summary>
        /// Maps an engine message to an add-in event name and forwards it through
        /// NotifyMessageExternal. Object and notify messages match exact values. When no name
        /// results, the method returns true without forwarding.
        /// </summary>
        public virtual bool NotifyMessage(int msg, string args)
        {
            string sort_msg = "";

            if (Updater.NotifyFlag.IsObjectMsg(msg))
            {
                switch (msg)
                {
                    case (int)NotifyMsg.NOTIFY_HYPERLINK_CLICKED: sort_msg = "HyperLinkClicked"; break;
                    case (int)NotifyMsg.NOTIFY_HYPERLINK_MODIFIED: sort_msg = "HyperLinkModified"; break;
                    case (int)NotifyMsg.NOTIFY_APP_QUIT: sort_msg = "Quit"; break;
                }
            }
            else if (Updater.NotifyFlag.IsUpdateMsg(msg))
            {
                // Update messages are tested as bit masks in order. A DOC_CHANGED bit returns at
                // once with ActiveDocumentChanged, whatever other bits are set.
                if ((msg & (int)UpdateFlag.DOC_CHANGED) != 0x00)
                {
                    sort_msg = "ActiveDocumentChanged";
                    return NotifyMessageExternal(sort_msg, args);
                }

                // An AI_UPDATE bit answers the AI manager and returns true without forwarding. An
                // AI_SELECTION_CHANGED bit selects the AI field but names no event.
                if ((msg & (int)UpdateFlag.AI_UPDATE) != 0x00)
                {
                    HwpOfficeAIManager officeAIManager = (HwpApp.ControlEngine.OfficeAIManager as HwpOfficeAIManager);
                    if (officeAIManager != null)
                    {
                        officeAIManager.ResponseUpdatePrompt();

                        return true;
                    }
                }

                //한번 AI 보낸 상태이면
                if ((msg & (int)UpdateFlag.AI_SELECTION_CHANGED) != 0x00)
                {
                    HwpOfficeAIManager officeAIManager = (HwpApp.ControlEngine.OfficeAIManager as HwpOfficeAIManager);
                    if (officeAIManager != null)
                    {
                        officeAIManager.SelectAIField();
                    }
                }
            }
            else if (Updater.NotifyFlag.IsNotifyMsg(msg))
            {
                switch (msg)
                {
                    case (int)NotifyMsg.NOTIFY_DOC_OPENED: sort_msg = "DocumentOpened"; break;
                    case (int)NotifyMsg.NOTIFY_FIELD_CLICKHERE_CLICKED: sort_msg = "FieldClickHereClicked"; break;
                    case (int)NotifyMsg.NOTIFY_DOC_SAVED: sort_msg = "DocumentSaved"; break;
                    case (int)NotifyMsg.NOTIFY_SPELLCHECK_COMPLETED: sort_msg = "SpellCheckCompleted"; break;
                    case (int)NotifyMsg.NOTIFY_CTRL_INSERTED: sort_msg = "CtrlInserted"; break;
                    case (int)NotifyMsg.NOTIFY_CTRL_DELETED: sort_msg = "CtrlDeleted"; break;
                    case (int)NotifyMsg.NOTIFY_CTRL_UPDATED: sort_msg = "CtrlUpdated"; break;
                    case (int)NotifyMsg.NOTIFY_MOUSEDOWN: sort_msg = "MouseLButtonDown"; break;
                    case (int)NotifyMsg.NOTIFY_MOUSEUP: sort_msg = "MouseLButtonUp"; break;
                    case (int)NotifyMsg.NOTIFY_VIEW_SCROLLED: sort_msg = "ViewScrolled"; break;
                }
            }

            // A name that was set is forwarded, and the add-in path's result is returned.
            return (sort_msg.Length <= 0 || NotifyMessageExternal(sort_msg, args));
        }

        /// <summary>
        /// With no add-ins registered, returns true without parsing args. Otherwise args must
        /// deserialise to a JSON object, or JsonConvert throws.
        /// </summary>
        public bool NotifyMessageExternal(string umsg, string args)
        {
            if (ExternalAddins.Count == 0)
                return true;

            Dictionary<string, object> root = new Dictionary<string, object>();
            // The parsed args are nested as Value beside the event name and the active document's
            // id, then serialised once, giving {"Message":"DocumentSaved","DocID":…,"Value":{…}}.
            Dictionary<string, object> d = JsonConvert.DeserializeObject<Dictionary<string, object>>(args);

            root.Add("Message", umsg);
            root.Add("DocID", GetActiveDocument().GetId());
            root.Add("Value", d);

            string data = JsonConvert.SerializeObject(root);
            foreach (var s in ExternalAddins)
            {
                // Type-0 entries receive the message only if they subscribed to that name and
                // their key is a browser proxy. Type-1 entries receive every message, addressed by
                // their key as a string.
                if (s.Value.type == 0)
                {
                    if (s.Value.msglist.Contains(umsg))
                    {
                        TalretecWebBrowserProxy _module = s.Key as TalretecWebBrowserProxy;
                        if (_module != null)
                        {
                            _module.sendBrowserMessage(_module.browserObj, "NotifyMessage", data);
                        }
                    }
                }
                else if (s.Value.type == 1)
                {
                    HwpApp.Instance.FrameEngine.SendDataToAddin(s.Key as string, data);
                }
            }
            return true;
        }

        /// <summary>
        /// One add-in entry: its delivery type and the message names it subscribed to.
        /// </summary>
        public class AddinDatas
        {
            public int type;
            public List<string> msglist = new List<string>();
        }
        /// <summary>
        /// Type -1 registers or extends a browser add-in (type 0), -2 a named add-in (type 1), and
        /// -3 removes the module. Any other value does nothing.
        /// </summary>
        public void ExecuteCommand_SetHwpCtrl(int type, object module, List<string> values)
        {
            HwpFrame.AddinDatas data = new AddinDatas();
            if (type == -1)
            {
                if (ExternalAddins.ContainsKey(module))
                {
                    ExternalAddins[module].msglist.AddRange(values);
                    // For an existing key, the names are appended and duplicates removed in
                    // first-seen order, and the stored type is kept. A module holding A,B that
                    // asks for B,C ends with A,B,C.
                    ExternalAddins[module].msglist = ExternalAddins[module].msglist.Distinct().ToList();
                }
                else
                {
                    data.type = 0;
                    data.msglist.AddRange(values);
                    ExternalAddins.Add(module, data);
                }
            }
            else if (type == -2)
            {
                if (ExternalAddins.ContainsKey(module))
                {
                    ExternalAddins[module].msglist.AddRange(values);
                    ExternalAddins[module].msglist = ExternalAddins[module].msglist.Distinct().ToList();
                }
                else
                {
                    data.type = 1;
                    data.msglist.AddRange(values);
                    ExternalAddins.Add(module, data);
                }
            }
            else if (type == -3)
            {
                // Removing a module that is not registered does nothing.
                ExternalAddins.Remove(module);
            }
        }

        public string ExecuteCommand_InitJavascript()
        {
            return FrameProxy.ExecuteCommand_InitJavascript();
        }
        /// <summary>
        /// The overload without focus passes false. Data that is not a string reaches the proxy as
        /// null.
        /// </summary>
        public string ExecuteCommand_HwpCtrl(int docid, object data)
        {
            return FrameProxy.ExecuteCommand_HwpCtrl(docid, data as string, false);
        }

        public string ExecuteCommand_HwpCtrl(int docid, object data, bool focus)
        {
            return FrameProxy.ExecuteCommand_HwpCtrl(docid, data as string, focus);
        }

        public virtual HwpUIHelper GetUIHelper()
        {
            return null;
        }

        public IntPtr GetFontListInfo()
        {
            return FrameProxy.GetFontListInfo();
        }

        /// <summary>
        /// Null before the document tab exists and after Dispose.
        /// </summary>
        public IHwpAppView ActiveView
        {
            get => LayoutManager?.ActiveView;
        }

        public void PopupMenu(int contextId, IntPtr addMenu)
        {
            HwpApp.Framework.PopupMenu(contextId, 0, 0, 0, addMenu);
        }

        public bool IsShowPopupMenu()
        {
            return HwpApp.ContextMenuManager.IsOpenedContextMenu();
        }

        /// <summary>
        /// True only when the frame engine's easter egg exists, has started, and its theme name
        /// equals the current theme name.
        /// </summary>
        public bool IsEasterEgg()
        {
            if (HwpApp.Instance.FrameEngine.EasterEgg == null) return false;
            if (!HwpApp.Instance.FrameEngine.EasterEgg.IsStarted) return false;
            return OnGetCurrentThemeName() == HwpApp.Instance.FrameEngine.EasterEgg.GetThemeName();
        }

        public string GetBatangFile()
        {
            return FrameProxy.GetBatangFile();
        }

        /// <summary>
        /// Views without a native object are skipped.
        /// </summary>
        public void SerializeViewState(HwpAppView appView, bool bmaster)
        {
            if (appView.GetNative() != null)
                FrameProxy.SerializeViewState(appView.GetNative(), bmaster);
        }

        /// <summary>
        /// The base reports a change for any set.
        /// </summary>
        public bool IsChangedColorScheme(TalretecParameterSet colorSchemeSet)
        {
            return true;
        }

        public virtual IntPtr GetOwnerDrawItem(int ctrlId, int groupIndex, int itemIndex, int imageWidth, int imageHeight, int hash)
        {
            return IntPtr.Zero;
        }

        public virtual bool IsResetOwnerDraw(int ctrlId, int groupIndex, int itemIndex, int imageWidth, int imageHeight, int hash)
        {
            return false;
        }

        /// <summary>
        /// Returns false when there is no proxy, before Create or after Dispose.
        /// </summary>
        public bool DoVerbOleClient(int index)
        {
            if (FrameProxy == null) return false;

            return FrameProxy.DoVerbOleClient(index);
        }

        public virtual bool SelectToolBoxTab(int index)
        {
            return false;
        }

        public virtual string GetOwnerDrawItemCaption(int ctrlId, int groupIndex, int itemIndex)
        {
            return "";
        }

        #endregion Default Visualization

        #region ServiceFrame Mode
        /// <summary>
        /// Raised by OnServiceFrameModeClosed with the window as sender and null arguments.
        /// </summary>
        public event EventHandler ServiceModeClosed;
        public virtual bool StartServiceFrameMode()
        {
            return false;
        }

        /// <summary>
        /// The event fires only when it has subscribers and a window exists.
        /// </summary>
        public virtual void OnServiceFrameModeClosed()
        {
            if (ServiceModeClosed != null && FrameWindow != null)
                ServiceModeClosed(this.FrameWindow, null);
        }

        /// <summary>
        /// True only for the service frame mode; the AI button checks use it.
        /// </summary>
        public bool IsServiceFrameMode()
        {
            return FrameMode == HwpDef.FrameModeFlag.FMD_SERVICEFRAME;
        }

        #endregion
    }
}

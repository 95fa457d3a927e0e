/*
 * Hosts one tab item per open document in a frame, sends scroll bar, page button and tab menu
 * events to the active view, and serves the frame as its layout manager. A new tab is made by
 * CreateTabItem, then InitViewHost, then a new document on the active document proxy. A tab is
 * closed by CloseActiveTab, which waits for any background save, asks about saving, then calls
 * RemoveTabItem. The lastActiveTabItem field is shared state: selection changes, tab creation and
 * tab closing update it, and it names the tab whose embedded OLE item must be deactivated.
 * RemoveTabItem never removes the last remaining tab; it clears that tab's document and, unless
 * the frame is closing or the engine is in viewer mode, gives it a fresh one.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Hwp.Dlg;
using HwpEngineWrapper;
using System;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace Hwp
{
    /// <summary>
    /// Implements the frame layout manager interface, so the frame reaches views, split state,
    /// scroll info and tab selection through this object. Some interface members are explicit and
    /// forward to the base tab control.
    /// </summary>
    public class HwpDocumentTab : DocumentTab, IHwpFrameLayoutManager
    {
        /// <summary>
        /// Owning frame, used for its document manager, frame mode, window and active view. Dispose
        /// sets it to null only after UnregisterEvent has used it to unhook the workspace manager
        /// events.
        /// </summary>
        public HwpFrame frame;

        /// <summary>
        /// Holds the menu loaded by the latest document-menu request. Dispose removes its Closed
        /// handler and disposes it.
        /// </summary>
        private Talretec.Controls.Views.ContextMenu contextMenu = null;
        private bool disposed = false;
        /// <summary>
        /// Tab that was active before the current change. It is used to deactivate an embedded OLE
        /// item when leaving a tab, and to restore the selection when file-extraction mode blocks a
        /// switch.
        /// </summary>
        private HwpDocumentTabItem lastActiveTabItem = null;

        public HwpDocumentTab(HwpFrame frame) : base(HwpApp.ControlEngine)
        {
            this.frame = frame;
            lastActiveTabItem = null;

            // Every handler attached here must also be detached in UnregisterEvent, which lists
            // the same set.
            Adding += OnAdding;
            SelectionChanged += OnSelectionChanged;
            VertScrollbar1Scrolling += OnVertScrollbar1Scrolling;
            VertScrollbar2Scrolling += OnVertScrollbar2Scrolling;
            HorzScrollbar1Scrolling += OnHorzScrollbar1Scrolling;
            HorzScrollbar2Scrolling += OnHorzScrollbar2Scrolling;
            BottomDocPageDown += OnBottomDocPageDown;
            BottomDocPageUp += OnBottomDocPageUp;
            TopDocPageDown += OnTopDocPageDown;
            TopDocPageUp += OnTopDocPageUp;
            DocumentMenu += OnDocumentMenu;

            // New tabs start in page view mode.
            ViewMode = HwpDef.ViewAreaMode.ePageMode;

            // 보기 옵션버튼(context menu) 초기화
            MenuContextMenu1 = Engine.ContextMenuManager.LazyLoad("IDR_MENU_VIEWOPTION");
            // Both scroll bar option buttons get the same lazily loaded menu resource. Dispose
            // disposes and clears each property separately.
            MenuContextMenu2 = Engine.ContextMenuManager.LazyLoad("IDR_MENU_VIEWOPTION");

            // 창스냅창에서 창 경계드래그 
            frame.FrameWindow.WorkspaceManager.EdgeDrag += workspaceManager_EdgeDrag;
            // The workspace manager belongs to the frame window and outlives this tab. Its event
            // would hold a reference to this object until UnregisterEvent removes the handlers.
            frame.FrameWindow.WorkspaceManager.EdgeDragStart += workspaceManager_EdgeDragStart;
            frame.FrameWindow.WorkspaceManager.EdgeDragEnd += workspaceManager_EdgeDragEnd;
        }

        /// <summary>
        /// Does nothing; native views are switched off only at drag start and back on at drag end.
        /// </summary>
        private void workspaceManager_EdgeDrag(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Native views of the active tab are disabled for the whole window-edge drag and
        /// re-enabled by the matching end handler.
        /// </summary>
        private void workspaceManager_EdgeDragStart(object sender, MouseEventArgs e)
        {
            ActiveTabItem.EnableNativeViews(false);
        }

        private void workspaceManager_EdgeDragEnd(object sender, MouseEventArgs e)
        {
            ActiveTabItem.EnableNativeViews(true);
        }


        /// <summary>
        /// Detaches exactly the handlers attached in the constructor, including the three workspace
        /// manager handlers. It reads frame, so it must run before frame is set to null.
        /// </summary>
        private void UnregisterEvent()
        {
            Adding -= OnAdding;
            SelectionChanged -= OnSelectionChanged;
            VertScrollbar1Scrolling -= OnVertScrollbar1Scrolling;
            VertScrollbar2Scrolling -= OnVertScrollbar2Scrolling;
            HorzScrollbar1Scrolling -= OnHorzScrollbar1Scrolling;
            HorzScrollbar2Scrolling -= OnHorzScrollbar2Scrolling;
            BottomDocPageDown -= OnBottomDocPageDown;
            BottomDocPageUp -= OnBottomDocPageUp;
            TopDocPageDown -= OnTopDocPageDown;
            TopDocPageUp -= OnTopDocPageUp;
            DocumentMenu -= OnDocumentMenu;
            frame.FrameWindow.WorkspaceManager.EdgeDrag -= workspaceManager_EdgeDrag;
            frame.FrameWindow.WorkspaceManager.EdgeDragStart -= workspaceManager_EdgeDragStart;
            frame.FrameWindow.WorkspaceManager.EdgeDragEnd -= workspaceManager_EdgeDragEnd;
        }

        public HwpDef.ViewAreaMode ViewMode { get; set; }

        /// <summary>
        /// The disposed flag makes a second call a no-op. When disposing, each tab item's view is
        /// disposed first, then events are unhooked while frame is still set, then the menus are
        /// released. The base Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                lastActiveTabItem = null;

                for (int i = 0; i < TabCount; i++)
                    ((GetAt(i) as HwpDocumentTabItem) as View).Dispose();

                UnregisterEvent();

                frame = null;
                if (contextMenu != null)
                {
                    contextMenu.Closed -= contextMenu_Closed;
                    contextMenu.Dispose();
                    contextMenu = null;
                }

                if (MenuContextMenu1 != null)
                {
                    MenuContextMenu1.Dispose();
                    MenuContextMenu1 = null;
                }
                if (MenuContextMenu2 != null)
                {
                    MenuContextMenu2.Dispose();
                    MenuContextMenu2 = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// The base control raises Adding when the user asks for a new tab; that tab gets a blank
        /// document, with isLoadBatang left at its default of true.
        /// </summary>
        private void OnAdding(object sender, RoutedEventArgs e)
        {
            AddTabItem();
        }

        /// <summary>
        /// If a tab is selected, refreshes its view's scroll bars so the shared bars show that
        /// view's scroll info. Then it deactivates any UI-active OLE item in the previous tab. In
        /// file-extraction mode, switching is refused with a toast and the previous index is
        /// selected again. Finally it records the current active tab.
        /// </summary>
        private void OnSelectionChanged(object sender, TabSelectionChangedEventArgs e)
        {
            if (e.SelectedTabItem != null)
            {
                HwpDocumentTabItem curSelectedItem = (e.SelectedTabItem as HwpDocumentTabItem);
                if (curSelectedItem.ActiveView is HwpAppView)
                    (curSelectedItem.ActiveView as HwpAppView).RefreshScrollBar();
            }

            DeactivateOleClientItem(lastActiveTabItem);

            // Putting back the previous index makes ActiveTabItem the previous tab again, so the
            // assignment that follows keeps lastActiveTabItem unchanged.
            if(frame.FrameMode == HwpDef.FrameModeFlag.DramezaAIFileExtraction)
            {
                Engine.Framework.Toast(HwpApp.StringManager.GetString("IDS_DramezaAIFileExtractionDocTabFailMessage"));
                SelectedIndex = GetIndexOf(lastActiveTabItem);
            }

            lastActiveTabItem = ActiveTabItem;
        }

        /// <summary>
        /// Drives the top panes: the RightTop pane when columns are split and it is the active
        /// view, otherwise LeftTop. The scroll event type becomes an engine scroll command, and
        /// NewValue is truncated to int. After scrolling, the page-number tooltip is shown and the
        /// event is marked handled.
        /// </summary>
        private void OnVertScrollbar1Scrolling(object sender, ScrollEventArgs e)
        {
            int action = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
            int newValue = (int)e.NewValue;
            if (ActiveTabItem == null)
                return;
            if (ActiveTabItem.IsColumnSplitted && ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.RightTop) == ActiveTabItem.ActiveView)
                ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.RightTop).OnVScroll(action, newValue);
            else
                ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.LeftTop).OnVScroll(action, newValue);

            ShowScrollPageNumToolTip();

            e.Handled = true;
        }

        /// <summary>
        /// Same as the first vertical bar, but for the bottom panes: RightBottom when columns are
        /// split and it is active, otherwise LeftBottom.
        /// </summary>
        private void OnVertScrollbar2Scrolling(object sender, ScrollEventArgs e)
        {
            int action = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
            int newValue = (int)e.NewValue;
            if (ActiveTabItem == null)
                return;
            if (ActiveTabItem.IsColumnSplitted && ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.RightBottom) == ActiveTabItem.ActiveView)
                ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.RightBottom).OnVScroll(action, newValue);
            else
                ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.LeftBottom).OnVScroll(action, newValue);

            ShowScrollPageNumToolTip();
            e.Handled = true;
        }

        /// <summary>
        /// Drives the left panes: LeftTop when rows are split and it is the active view, otherwise
        /// LeftBottom. Horizontal scrolling shows no page-number tooltip.
        /// </summary>
        private void OnHorzScrollbar1Scrolling(object sender, ScrollEventArgs e)
        {
            int action = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
            int newValue = (int)e.NewValue;
            if (ActiveTabItem == null)
                return;
            if (ActiveTabItem.IsRowSplitted && ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.LeftTop) == ActiveTabItem.ActiveView)
                ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.LeftTop).OnHScroll(action, newValue);
            else
                ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.LeftBottom).OnHScroll(action, newValue);

            e.Handled = true;
        }

        /// <summary>
        /// Drives the right panes: RightTop when rows are split and it is active, otherwise
        /// RightBottom.
        /// </summary>
        private void OnHorzScrollbar2Scrolling(object sender, ScrollEventArgs e)
        {
            int action = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
            int newValue = (int)e.NewValue;
            if (ActiveTabItem == null)
                return;
            if (ActiveTabItem.IsRowSplitted && ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.RightTop) == ActiveTabItem.ActiveView)
                ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.RightTop).OnHScroll(action, newValue);
            else
                ActiveTabItem.GetFrameView(DocumentTabItem.ViewPos.RightBottom).OnHScroll(action, newValue);

            e.Handled = true;
        }

        /// <summary>
        /// The top and bottom page buttons share the same logic; only the direction (up or down)
        /// differs.
        /// </summary>
        private void OnTopDocPageUp(object sender, RoutedEventArgs e)
        {
            OnDocPageUp();
        }

        private void OnTopDocPageDown(object sender, RoutedEventArgs e)
        {
            OnDocPageDown();
        }

        private void OnBottomDocPageUp(object sender, RoutedEventArgs e)
        {
            OnDocPageUp();
        }

        private void OnBottomDocPageDown(object sender, RoutedEventArgs e)
        {
            OnDocPageDown();
        }

        /// <summary>
        /// Picks the page action from the engine's writing direction; RealPage holds that
        /// direction, not a page. For the six vertical-flow directions listed, page up becomes page
        /// left. For eVertAlphabetLeftColumn it becomes page right. Every other direction keeps
        /// page up. Example: VFlowEngDown gives eaViewPageLeft.
        /// </summary>
        private void OnDocPageUp()
        {
            int RealPage = 0, ActionNum = 0;
            // 가로쓰기인 경우
            HwpEngineSiteCli.GetInstance().GetProperty(HwpProp.ePROP_WRITE_DIRECTION, ref RealPage);
            switch (RealPage)
            {
                case HwpWriteDir.VFlowEngDown:
                case HwpWriteDir.VFlowEngUppStand:
                case HwpWriteDir.VFlowEngUpp90Turn:
                case HwpWriteDir.VFlowMixEngDown:
                case HwpWriteDir.VFlowMixEngUppStand:
                case HwpWriteDir.VFlowMixEngUpp90Turn:
                    ActionNum = HwpFrameAction.eaViewPageLeft;
                    break;
                case HwpWriteDir.eVertAlphabetLeftColumn:
                    ActionNum = HwpFrameAction.eaViewPageRight;
                    break;
                default:
                    ActionNum = HwpFrameAction.eaViewPageUP;
                    break;
            }

            // The page move is carried out as a numbered frame action through the action manager,
            // not by calling the view directly.
            TalretecActionManager.GetInstance().DoAction(ActionNum);
        }

        /// <summary>
        /// Mirror of OnDocPageUp with left and right swapped. For example, VFlowEngDown gives
        /// eaViewPageRight and eVertAlphabetLeftColumn gives eaViewPageLeft.
        /// </summary>
        private void OnDocPageDown()
        {
            int RealPage = 0, ActionNum = 0;
            // 가로쓰기인 경우
            HwpEngineSiteCli.GetInstance().GetProperty(HwpProp.ePROP_WRITE_DIRECTION, ref RealPage);
            switch (RealPage)
            {
                case HwpWriteDir.VFlowEngDown:
                case HwpWriteDir.VFlowEngUppStand:
                case HwpWriteDir.VFlowEngUpp90Turn:
                case HwpWriteDir.VFlowMixEngDown:
                case HwpWriteDir.VFlowMixEngUppStand:
                case HwpWriteDir.VFlowMixEngUpp90Turn:
                    ActionNum = HwpFrameAction.eaViewPageRight;
                    break;
                case HwpWriteDir.eVertAlphabetLeftColumn:
                    ActionNum = HwpFrameAction.eaViewPageLeft;
                    break;
                default:
                    ActionNum = HwpFrameAction.eaViewPageDown;
                    break;
            }

            TalretecActionManager.GetInstance().DoAction(ActionNum);
        }

        /// <summary>
        /// Loads a new tab context menu on each request and stores it in the field. Before opening
        /// it, the active view gets focus, the frame window's layout is updated, and the dispatcher
        /// is drained. The event argument is not used.
        /// </summary>
        private void OnDocumentMenu(object sender, ItemEventArgs<int> e)
        {
            contextMenu = Engine.ContextMenuManager.Load("IDC_DocumentTab");
            if (contextMenu != null)
            {
                ActiveTabItem.SetFocusedView();

                frame.FrameWindow.UpdateLayout();
                // Invoking an empty delegate at ContextIdle blocks until all queued work of higher
                // priority, such as layout and render, has run.
                frame.FrameWindow.GetNativeImpl().Dispatcher.Invoke(() => { }, DispatcherPriority.ContextIdle);

                contextMenu.Closed += contextMenu_Closed;
                contextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Returns early only when sender is not the stored menu and the stored menu is still open.
        /// Otherwise focus goes back to the document view.
        /// </summary>
        private void contextMenu_Closed(object sender, RoutedEventArgs e)
        {
            if (contextMenu != sender && contextMenu.IsOpen)
                return;
            SetFocusedView();
        }

        /// <summary>
        /// Reads the print page number at the active view's marker and formats it with the
        /// localized page-number string. The scroll bar shows the result as a tooltip. Only the
        /// vertical scroll handlers call this.
        /// </summary>
        private void ShowScrollPageNumToolTip()
        {
            uint pageNumber = ActiveTabItem.ActiveView.GetNative().GetMarker().GetPrintPageNumber();
            StringBuilder pageText = new StringBuilder();
            pageText.AppendFormat(HwpApp.StringManager.GetFormatString("IDS_APP_PAGE_NUMBER"), pageNumber);
            SetScrollBarToolTip(pageText.ToString());
        }

        /// <summary>
        /// Does nothing unless the active tab's view is an app view. Otherwise it sets up that
        /// view's host, makes it the frame's active view, and subscribes a handler that moves focus
        /// into the host once it has loaded.
        /// </summary>
        public void InitViewHost()
        {
            if (ActiveTabItem != null && ActiveTabItem.ActiveView is HwpAppView)
            {
                (ActiveTabItem.ActiveView as HwpAppView).InitViewHost();

                var newActiveIHwpView = ActiveTabItem.ActiveView as HwpAppView;
                frame.SetActiveView(newActiveIHwpView);

                //새로운 문서 생성되는 것이 보여질 때까지, focus는 appview에 남겨두어야 한다.(IME test 일 경우 작동하지 않는 문제 )
                newActiveIHwpView.LoadedViewHost += appView_LoadedViewHost;
            }
        }

        /// <summary>
        /// Returns false when CreateTabItem refuses, at the tab limit or in file-extraction mode.
        /// Otherwise it prepares the view host and starts a new document on the active proxy,
        /// passing false and forwarding isLoadBatang.
        /// </summary>
        public bool AddTabItem(bool isLoadBatang = true)
        {
            if (CreateTabItem() == true)
            {
                InitViewHost();
                ActiveAppDocProxy.NewDocument(false, isLoadBatang);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the last error, then refuses when the document manager already holds 30 documents
        /// (so a 31st is rejected) or when the frame is in file-extraction mode. Otherwise it
        /// deactivates OLE in the previous tab, adds a new document to the manager, builds a tab
        /// item bound to it, and adds it.
        /// </summary>
        public bool CreateTabItem()
        {
            HwpApp.LastError = HwpDef.FrameErrorType.NoFrameError;
            if (frame.DocManager.Count >= 30)
            {
                Talretec.Controls.MessageBox.Show(HwpApp.ControlEngine, HwpApp.StringManager.GetString("IDS_TALRETEC_BASE_ERROR_TOOMANY_TABWND"));
                // Error code 13 is passed to the application as given.
                HwpApp.Instance.SetLastError(13);
                return false;
            }
            if (frame.FrameMode == HwpDef.FrameModeFlag.DramezaAIFileExtraction)
            {
                Engine.Framework.Toast(HwpApp.StringManager.GetString("IDS_DramezaAIFileExtractionDocTabFailMessage"));

                return false;
            }

            DeactivateOleClientItem(lastActiveTabItem);

            HwpAppModule.HwpAppDocProxy appDocProxy = frame.DocManager.AddNewDoc();
            HwpDocumentTabItem tabItem = new HwpDocumentTabItem();
            tabItem.Init(frame, appDocProxy);
            if (tabItem == null)
                return false;

            // The view that was active before the new tab is flagged as having had another view
            // created.
            if (ActiveTabItem != null)
            {
                ((ActiveTabItem.ActiveView) as HwpAppView)?.SetAIEditViewButtonHwpViewCreatedFlag(true);
            }
            // lastActiveTabItem is read after Add and the caption update, so it records whichever
            // tab the base control made active.
            Add(tabItem);
            frame.UpdateCaption(-1);

            lastActiveTabItem = ActiveTabItem;
            return true;
        }


        /// <summary>
        /// One-shot handler: it gives focus to the loaded view host, then unsubscribes itself so
        /// later loads do not steal focus.
        /// </summary>
        private void appView_LoadedViewHost(object sender, EventArgs e)
        {
            HwpAppView tempView = sender as HwpAppView;
            if (tempView != null)
            {
                tempView.FocusViewHost(true);
                tempView.LoadedViewHost -= appView_LoadedViewHost;
            }
        }

        /// <summary>
        /// Looks only at the tab at index 0. It does nothing if that tab is missing or its active
        /// view is not an app view.
        /// </summary>
        public void DetachViewHost()
        {
            HwpDocumentTabItem item = GetAt(0) as HwpDocumentTabItem;
            if (item != null)
            {
                HwpAppView view = item.ActiveView as HwpAppView;

                if (view != null)
                    view.DetachViewHost();
            }
        }

        /// <summary>
        /// Scans every tab for one containing the given native view, selects it and makes that view
        /// its active view. The loop does not stop at a match, so the last matching tab wins.
        /// </summary>
        public void SetActiveTabView(IntPtr pNativeAppView)
        {
            for (int i = 0; i < TabCount; i++)
            {
                HwpDocumentTabItem tabItem = GetAt(i) as HwpDocumentTabItem;
                HwpAppView activeView = null;
                if (tabItem != null)
                {
                    if ((activeView = tabItem.IsContain(pNativeAppView)) != null)
                    {
                        this.SelectedIndex = i;
                        tabItem.ActiveView = activeView;
                    }
                }
            }
        }

        /// <summary>
        /// Talks to the document through string queries. If a background save is running, it builds
        /// a progress dialog, aborts the auto-save task, shows the engine's progress indicator,
        /// then runs the framework progress dialog. Afterwards a non-empty, non-zero save error
        /// code gives false. For example, "0" or "" gives true and "5" gives false. With no save
        /// running it returns true.
        /// </summary>
        private bool WaitForTaskInProgress(HwpAppModule.HwpAppDocProxy doc)
        {
            bool retVal = true;

            if (doc.ProcessQuery("GetSaveInProgress") == "TRUE")
            {
                TaskProgressDlgImpl progressDlg = new TaskProgressDlgImpl(this.Engine, doc);
                String seExp = HwpApp.StringManager.GetString("IDS_SavingDocument");
                String seDocPath = doc.ProcessQuery("GetPathName");
                progressDlg.Caption = HwpApp.StringManager.GetString("IDS_BackgroundSave");
                progressDlg.Text = String.Format(seExp, seDocPath);

                doc.ProcessQuery("AbortAutoSaveTask");
                doc.ProcessQuery("ShowProgressDlg");

                this.Engine.Framework.ProgressDlg(-1, progressDlg.Text, progressDlg.Caption, 0, progressDlg);

                String saveErrorCode = doc.ProcessQuery("GetLastSaveErrorCode");
                if (saveErrorCode.Length > 0 && Int32.Parse(saveErrorCode) != 0)
                {
                    retVal = false;
                }

                doc.ProcessQuery("HideProgressDlg");
            }

            return retVal;
        }

        /// <summary>
        /// Closes tabItem when given, otherwise the active tab. It returns false if the background
        /// save failed, the user cancelled, or a save failed. Path and title are read before
        /// removal because the document is cleared afterwards.
        /// </summary>
        public bool CloseActiveTab(bool updateTitle = true, bool askSave = true, bool closeFrame = false, HwpDocumentTabItem tabItem = null)
        {
            HwpDocumentTabItem activeTabItem = ActiveTabItem;
            if (tabItem != null)
            {
                activeTabItem = tabItem;
            }

            HwpAppModule.HwpAppDocProxy doc = activeTabItem.AppDocProxy;

            if (WaitForTaskInProgress(doc) == false)
                return false;

            frame.DeleteTempFile();
            // Any selection in the frame's active view is cancelled before the document is closed.
            frame.LayoutManager.ActiveView.GetNative().GetMarker().CancelSelection();

            String docPathName = doc.GetPathName();
            String docTitle = doc.GetTitle();
            DeactivateOleClientItem(activeTabItem);

            doc.DoServerDocClose(closeFrame);
            bool bCloseState = false;

            // Only true when the tab being closed is the active tab and the frame is in
            // file-extraction mode.
            bool isAskToSaveForAIFileSearch = frame.FrameMode == HwpDef.FrameModeFlag.DramezaAIFileExtraction && (object)activeTabItem == (object)ActiveTabItem;


            // 세이브 할 필요 없다면 그냥 닫음.
            if (doc.IsModified() > 0 && bCloseState == false && !frame.FrameWindow.IsOleInPlaceServer)
            {
                // With askSave the user picks Yes, No or Cancel. Yes saves, then removes the tab.
                // No removes it without saving. Cancel, or a failed save after Yes, clears the
                // document and returns false. Without askSave the document is saved silently.
                // FinishFileSearch is sent before removal only when the closed tab was the active
                // one in file-extraction mode.
                if (askSave)
                {
                    // 문서 닫기 전에 저장하시겠습니까?
                    String warningMessage = HwpAppModule.HwpNativeUtilFuncCaller.LastCharIsJS(docTitle) ? "IDS_ASK_TO_SAVE" : "IDS_ASK_TO_SAVE_NOJS";
                    StringBuilder message = new StringBuilder();
                    message.AppendFormat(Engine.StringManager.GetFormatString(warningMessage), docTitle);

                    // The Yes/No/Cancel prompt is owned by the frame window's handle.
                    int result = HwpApp.Framework.WarningMessage(message.ToString(), "", (int)(Talretec.Controls.Framework.MB_YESNOCANCEL), frame.FrameWindow.GetWindowHandle(true));
                    if (result == Talretec.Controls.Framework.IDYES)
                    {
                        if (frame.SaveActiveDocument() == true)
                        {
                            if (isAskToSaveForAIFileSearch)
                            {
                                Engine.OfficeAIManager.ExecuteCommand("FinishFileSearch", "", null);
                            }
                            RemoveTabItem(activeTabItem, updateTitle, closeFrame);
                        }
                        else
                        {
                            // 닫기전에 아무키를 누르고 저장 창을 취소?
                            doc.Clear();
                            return false;
                        }
                    }
                    else if (result == Talretec.Controls.Framework.IDNO)
                    {
                        if (isAskToSaveForAIFileSearch)
                        {
                            Engine.OfficeAIManager.ExecuteCommand("FinishFileSearch", "", null);
                        }
                        RemoveTabItem(activeTabItem, updateTitle, closeFrame);
                    }
                    else if (result == Talretec.Controls.Framework.IDCANCEL)
                    {
                        doc.Clear();
                        return false;
                    }
                }
                else
                {
                    // In the silent path, a failed removal after a successful save also clears the
                    // document and returns false. A failed save returns false without clearing.
                    if (frame.SaveActiveDocument() == true)
                    {
                        if (isAskToSaveForAIFileSearch)
                        {
                            Engine.OfficeAIManager.ExecuteCommand("FinishFileSearch", "", null);
                        }
                        if (RemoveTabItem(activeTabItem, updateTitle, closeFrame) == false)
                        {
                            doc.Clear();
                            return false;
                        }
                    }
                    else
                    {
                        // 닫기전에 아무키를 누르고 저장 창을 취소?
                        return false;
                    }
                }
            }
            else
            {
                // An unmodified document, or a frame acting as OLE in-place server, is closed
                // without any prompt.
                if (isAskToSaveForAIFileSearch)
                {
                    Engine.OfficeAIManager.ExecuteCommand("FinishFileSearch", "", null);
                }
                RemoveTabItem(activeTabItem, updateTitle, closeFrame); // 해당 탭 문서 제거
            }

            // RemoveTabItem disposes the item when other tabs remain and keeps it when it was the
            // last one. Clear runs only on an item that was not disposed.
            if (!activeTabItem.disposed)
            {
                doc.Clear();
            }

            // Uses the path and title captured before removal to delete the auto-save file and
            // close the file in the virtual file system.
            frame.FrameProxy.DeleteAutoSaveFile(docPathName, docTitle, doc.GetAutoSaveFilePath()); // 임시저장 삭제
            HwpApp.ControlEngine.VfsManager.CloseFile(docPathName);

            // Syncs the frame's active view and lastActiveTabItem with whichever tab is now
            // selected.
            frame.SetActiveView(ActiveView);
            lastActiveTabItem = ActiveTabItem;
            return true;
        }

        /// <summary>
        /// Returns false only when there are no tabs. First it marks the active view's AI edit
        /// button as released and hidden. The last tab is reset in place; any other tab is removed
        /// and disposed. Scroll bars are then refreshed, and the frame is updated if updateTitle is
        /// set.
        /// </summary>
        public bool RemoveTabItem(HwpDocumentTabItem tabItem, bool updateTitle, bool closeFrame = false)
        {
            if (TabCount == 0)
                return false;

            if (ActiveTabItem != null)
            {
                ((ActiveTabItem.ActiveView) as HwpAppView)?.SetAIEditViewButtonHwpViewReleasedFlag(true);
                ((ActiveTabItem.ActiveView) as HwpAppView)?.SetAIEditViewButtonIsHide(true);
            }
            // 마지막
            if (TabCount == 1)
            {
                // With only one tab, tabItem and ActiveTabItem are the same item. For a master
                // page view, SerializeViewState with true and with false brackets the document
                // reset, and the second call comes only after the splits are merged.
                HwpAppView view = tabItem.ActiveView as HwpAppView;
                bool isMasterPageView = view.IsMasterPageView();
                //masterPageView가 true 경우, 마스터 페이지 복사된 문서 상태에서, 기존 문서가 close 될 경우, 복사된 문서가 nullptr 처리 되어서, 관련 오류 발생. 
                //따라서, 별도 처리 필요.
                if (isMasterPageView)
                {
                    frame.SerializeViewState(view, true);
                }

                // The reset runs between the closing and closed notifications, just as a removal
                // does.
                ActiveTabItem.AppDocProxy.NotifyDocClosingBefore();
                ActiveTabItem.AppDocProxy.DeleteContents();
                ActiveTabItem.AppDocProxy.NotifyDocClosedAfter();

                // 뷰어 모드에서는 Web Source Open 시 기존 문서를 닫고 새 문서를 여는데 
                // 이 경우 문서를 제거함과 동시에 NewDocument를 하면 VFS에서 파일당 버퍼가 한 개라는 전재조건이 무시되기 때문에
                // 프로그램이 종료되지 종료될 때 같은 HDC 에러가 발생함 
                if (closeFrame == false && HwpEngineSiteCli.GetInstance().IsViewerMode() == 0)
                {
                    // The reused tab gets a fresh document and the document manager's default
                    // title.
                    ActiveTabItem.AppDocProxy.NewDocument(true, true);
                    ActiveTabItem.AppDocProxy.SetTitle(frame.DocManager.GetDefaultTitle());
                }

                // A memo split is merged through MergeMemo; any other split merges both rows and
                // columns.
                if (ActiveTabItem.SplitState == HwpDef.SplitViewState.SplitMemo)
                    MergeMemo();
                else if (ActiveTabItem.SplitState != HwpDef.SplitViewState.NotSplit)
                {
                    MergeRow();
                    MergeColumn();
                }
                if (isMasterPageView)
                {
                    frame.SerializeViewState(view, false);
                }
                // Closing the last tab takes the frame out of file-extraction mode.
                if (frame.FrameMode == HwpDef.FrameModeFlag.DramezaAIFileExtraction)
                {
                    frame.FrameMode = HwpDef.FrameModeFlag.NormalMode;
                }
            }
            else
            {
                // The closing notice comes before Remove. The closed notice comes after the new
                // active tab's view is adopted, and the item is disposed last.
                tabItem.AppDocProxy.NotifyDocClosingBefore();
                Remove(tabItem);
                // The ActiveView setter also pushes cached scroll info to the bars when the new
                // tab is split.
                ActiveView = ActiveTabItem.ActiveView;
                tabItem.AppDocProxy.NotifyDocClosedAfter();
                ((View)tabItem).Dispose();
                SetFocusedView();
            }

            if (ActiveTabItem != null && ActiveTabItem.ActiveView is HwpAppView)
                (ActiveTabItem.ActiveView as HwpAppView).RefreshScrollBar();

            if (updateTitle)
            {
                frame.Update(1, FrameWindow.UpdatePriority.Send);
            }
            return true;
        }

        /// <summary>
        /// Null when there are no tabs or the selected item is not a document tab item.
        /// </summary>
        public HwpDocumentTabItem ActiveTabItem
        {
            get
            {
                if (TabCount == 0)
                    return null;
                return SelectedItem as HwpDocumentTabItem;
            }
        }

        /// <summary>
        /// Wraps around: with 3 tabs, index 2 goes to 0. After the dispatcher is drained, the view
        /// of lastActiveTabItem, which OnSelectionChanged sets to the selected tab, becomes the
        /// frame's active view.
        /// </summary>
        public void SetActiveNextTab()
        {
            if (TabCount <= 1)
                return;

            int curPos = SelectedIndex;
            if (curPos + 1 == TabCount)
                SelectItem(0);
            else
                SelectItem(curPos + 1);
            this.GetNativeImpl().Dispatcher.Invoke(() => { }, DispatcherPriority.ContextIdle);
            frame.SetActiveView(lastActiveTabItem.ActiveView);
            frame.FrameProxy.SetFocusMainView();
        }

        /// <summary>
        /// Wraps the other way: with 4 tabs, index 0 goes to 3. The rest follows SetActiveNextTab.
        /// </summary>
        public void SetActivePrevTab()
        {
            if (TabCount <= 1)
                return;

            int curPos = SelectedIndex;
            if (curPos == 0)
                SelectItem(TabCount - 1);
            else
                SelectItem(curPos - 1);
            this.GetNativeImpl().Dispatcher.Invoke(() => { }, DispatcherPriority.ContextIdle);
            frame.SetActiveView(lastActiveTabItem.ActiveView);
            frame.FrameProxy.SetFocusMainView();
        }

        /// <summary>
        /// Skipped while the control is not shown; otherwise every tab item gets the same flag.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != AttrType.Visibility.Show)
                return;
            for (int i = 0; i < TabCount; i++)
            {
                DocumentTabItem tabItem = GetAt(i);
                if (tabItem != null)
                    ((View)tabItem).Update(flag);
            }
        }

        /// <summary>
        /// Only the active tab gets idle processing.
        /// </summary>
        public void OnIdle()
        {
            if (ActiveTabItem != null)
                ActiveTabItem.OnIdle();
        }

        /// <summary>
        /// Works only from the unsplit state. MemoChanging is set before the row split it goes
        /// with, and the memo view uses an even row split.
        /// </summary>
        public void SplitMemo()
        {
            if (ActiveTabItem.SplitState != HwpDef.SplitViewState.NotSplit)
                return;
            ActiveTabItem.MemoChanging = true;

            SplitRow();
        }

        /// <summary>
        /// Sets MemoChanging and merges rows without checking the current split state.
        /// </summary>
        public void MergeMemo()
        {
            ActiveTabItem.MemoChanging = true;

            MergeRow();
        }

        /// <summary>
        /// Bar 1 is vertical; any other value is horizontal. The info is cached on the view, then
        /// mapped to the WPF bar. Maximum is nMax minus nPage because a WPF bar's Maximum is the
        /// largest thumb position. Example: min 0, max 1000, page 200, pos 300 give Minimum 0,
        /// Maximum 800, ViewportSize 200, Value 300. A negative page keeps the old viewport size.
        /// </summary>
        public void SetScrollInfo(IHwpAppView appView, int bar, HwpEngineWrapper.ScrollInfo scInfo)
        {
            if (bar == 1)
                (appView as HwpAppView).VertScrollInfo = scInfo;
            else
                (appView as HwpAppView).HorzScrollInfo = scInfo;

            var scrollBar = GetScrollBar(appView as HwpAppView, bar);
            // With no matching bar, the info is only cached on the view.
            if (scrollBar == null)
                return;

            scrollBar.Minimum = scInfo.nMin;
            scrollBar.Maximum = scInfo.nMax - scInfo.nPage;
            scrollBar.ViewportSize = scInfo.nPage >= 0 ? scInfo.nPage : scrollBar.ViewportSize;
            scrollBar.Value = scInfo.nPos;
        }

        /// <summary>
        /// Copies the view's cached info field by field into the caller's object; the bar itself is
        /// not read.
        /// </summary>
        public void GetScrollInfo(IHwpAppView appView, int bar, HwpEngineWrapper.ScrollInfo scInfo)
        {
            HwpEngineWrapper.ScrollInfo scrollInfo;
            if (bar == 1)
                scrollInfo = (appView as HwpAppView).VertScrollInfo;
            else
                scrollInfo = (appView as HwpAppView).HorzScrollInfo;

            scInfo.nMin = scrollInfo.nMin;
            scInfo.nMax = scrollInfo.nMax;
            scInfo.nPage = scrollInfo.nPage;
            scInfo.nPos = scrollInfo.nPos;
        }

        /// <summary>
        /// Vertical index 1 serves bottom panes and index 0 the others. Horizontal index 0 serves
        /// left panes and index 1 the others. The position test uses the active tab, not the tab
        /// that owns appView.
        /// </summary>
        private ScrollBar GetScrollBar(HwpAppView appView, int bar)
        {
            ScrollBar tScrollBar;
            if (bar == 1)
            {
                if (ActiveTabItem.IsBottom(appView))
                    tScrollBar = GetVertScrollBar((int)DocumentTab.VertScrollIndex.VertScrollIndex_1);
                else
                    tScrollBar = GetVertScrollBar((int)DocumentTab.VertScrollIndex.VertScrollIndex_0);
            }
            else
            {
                if (ActiveTabItem.IsLeft(appView))
                    tScrollBar = GetHorizScrollBar((int)DocumentTab.HorzScrollIndex.HorzScrollIndex_0);
                else
                    tScrollBar = GetHorizScrollBar((int)DocumentTab.HorzScrollIndex.HorzScrollIndex_1);
            }

            return tScrollBar;
        }

        /// <summary>
        /// Applies to every tab, not only the active one.
        /// </summary>
        public void SetVisibleRuler(HwpDef.Orientation orientation, bool visible)
        {
            for (int i = 0; i < TabCount; i++)
                (GetAt(i) as HwpDocumentTabItem).SetVisibleRuler(orientation, visible);
        }

        /// <summary>
        /// Reports only the active tab's active view.
        /// </summary>
        public bool IsVisibleRuler(HwpDef.Orientation orientation)
        {
            return ActiveTabItem.ActiveView.IsRulerVisible(orientation);
        }

        /// <summary>
        /// Both split helpers divide the area in half.
        /// </summary>
        public void SplitRow()
        {
            base.SplitRow(0.5f);
        }
        public void SplitColumn()
        {
            base.SplitColumn(0.5f);
        }

        /// <summary>
        /// Reads and writes the active tab's split state, so a tab must be selected.
        /// </summary>
        public HwpDef.SplitViewState SplitState
        {
            get
            {
                return ActiveTabItem.SplitState;
            }
            set
            {
                ActiveTabItem.SplitState = value;
            }
        }

        /// <summary>
        /// When the active tab is split, the setter pushes the new view's cached vertical and
        /// horizontal info to the shared bars.
        /// </summary>
        public IHwpAppView ActiveView
        {
            get
            {
                if (ActiveTabItem == null)
                    return null;
                return ActiveTabItem.ActiveView;
            }
            set
            {
                if (ActiveTabItem != null)
                {
                    ActiveTabItem.ActiveView = value;
                    if (SplitState != HwpDef.SplitViewState.NotSplit)
                    {
                        SetScrollInfo(ActiveTabItem.ActiveView, 1, (ActiveTabItem.ActiveView as HwpAppView).VertScrollInfo);
                        SetScrollInfo(ActiveTabItem.ActiveView, 0, (ActiveTabItem.ActiveView as HwpAppView).HorzScrollInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Null when no document tab is selected.
        /// </summary>
        public HwpAppModule.HwpAppDocProxy ActiveAppDocProxy
        {
            get
            {
                if (ActiveTabItem == null)
                {
                    return null;
                }
                return ActiveTabItem.AppDocProxy;
            }
        }

        /// <summary>
        /// One tab per document, so this is the tab count.
        /// </summary>
        public int DocCount
        {
            get
            {
                return TabCount;
            }
        }

        public HwpDocumentTab DocTab
        {
            get { return this; }
        }

        /// <summary>
        /// Always null for this layout manager.
        /// </summary>
        public HwpDocumentDiff DocDiff
        {
            get { return null; }
        }

        /// <summary>
        /// Returns an empty string when the item at index is not a document tab item.
        /// </summary>
        public string GetTabPathName(int index)
        {
            HwpDocumentTabItem tab = GetAt(index) as HwpDocumentTabItem;
            if (tab == null)
                return string.Empty;

            return tab.AppDocProxy.GetPathName();
        }

        /// <summary>
        /// Does nothing unless the tab's view chain down to the native engine view exists and that
        /// view has a UI-active embedded item.
        /// </summary>
        private void DeactivateOleClientItem(HwpDocumentTabItem tabItem)
        {
            if (tabItem != null && (tabItem.ActiveView is HwpAppView))
            {

                HwpAppView tabActiveView = tabItem.ActiveView as HwpAppView;
                if (tabActiveView == null || tabActiveView.GetNative() == null || tabActiveView.GetNative().GetHwpView() == null)
                    return;

                if ((tabItem.ActiveView as HwpAppView).GetNative().GetHwpView().HasUIActiveItem())
                    (tabItem.ActiveView as HwpAppView).GetNative().GetHwpView().DeactivateOleClientItem();
            }
        }
        #region IHwpFrameLayoutManager 멤버

        /// <summary>
        /// The explicit interface members below forward straight to the base tab control.
        /// </summary>
        void IHwpFrameLayoutManager.MergeRow()
        {
            base.MergeRow();
        }

        void IHwpFrameLayoutManager.MergeColumn()
        {
            base.MergeColumn();
        }

        int IHwpFrameLayoutManager.SelectedIndex
        {
            get
            {
                return base.SelectedIndex;
            }
            set
            {
                base.SelectedIndex = value;
            }
        }
        #endregion
    }
}

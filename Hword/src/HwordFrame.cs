/*
 * Manages one document window: it ties together a FrameWindow, a HwordFrameView and a
 * HwordFrameProxy, and serves them through IHwordFrameSiteProxy. Most members forward to one of
 * these three, often returning early when FrameWindow is null. The static helpers, and several
 * instance methods, reach other frames through the shared HwordBaseFrameManager<HwordViewerFrame>
 * singleton and its ActiveFrame rather than through this instance. Ruler and status-bar visibility
 * are tracked here so they can be restored after full screen and saved or loaded with
 * SaveState/LoadState. Many virtual members have empty or constant bodies in this class. FrameView
 * and FrameProxy must be assigned before the members that dereference them without a check are
 * used.
 */
using System;
using System.IO;
using System.Windows.Interop;
using System.Threading;

using Talretec.Foundation.Interface;
using HwordAppModule;
using Talretec.Controls.Native;
using System.Collections.Generic;

using BrineVo;
using Talretec.Controls.Views;
using Talretec.Office.Controls.Widgets;
using BriraTor;
using Talretec.Office.UI;
using Talretec.Controls;

namespace Hword
{
    public class HwordFrame : IHwordFrameSiteProxy
    {
        /// <summary>The viewer's frame manager, which holds the active frame.</summary>
        public static HwordBaseFrameManager<HwordViewerFrame> Instance => HwordBaseFrameManager<HwordViewerFrame>.Instance;
        /// <summary>
        /// Set by CreateFrame just before the virtual Create runs, so Create can read it; null
        /// until then.
        /// </summary>
        protected string filePath = null;
        protected System.Windows.Forms.Timer updaterTimer = null;
        /// <summary>
        /// Read by the callback that OnSearchTextChanged queues, so a search queued before disposal
        /// does no work once this is true.
        /// </summary>
        protected bool isDisposed = false;
        protected DateTime lastUpdateTime = DateTime.MinValue;
        protected bool isDoingUpdate = false;

        protected int updateFlag = 0;

        protected bool isOLEServerMode = false;
        /// <summary>
        /// Backing fields for the ruler properties. They hold the last value set through those
        /// properties; SetDisplayRuler changes FrameView without updating them.
        /// </summary>
        private bool visibleHorzRuler = false;
        private bool visibleVertRuler = false;
        /// <summary>
        /// One-shot flag consumed by the IsNotSetFocusMainView getter.
        /// </summary>
        private bool isNotSetFocusMainView = false;
        public bool LayoutEnded
        {
            get;
            protected set;
        }

        public DateTime LastScrollTime
		{
            get;
            set;
		}

        /// <summary>
        /// Reads from the manager's active frame, not from any particular instance. Both the active
        /// frame and its FrameProxy are dereferenced unchecked, so both must exist; a null helper
        /// comes back as null.
        /// </summary>
        public static HwordUIHelper GetUIHelper()
        {
            HwordUIHelper frameProxy = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy.GetUIHelper();
            if (frameProxy != null)
                return frameProxy;
            else
                return null;
        }

        /// <summary>
        /// Returns the active frame's Marker, which is itself null when that frame has no FrameView
        /// or no active view.
        /// </summary>
        public static HwordMarkerProxy GetMarker()
        {
            HwordMarkerProxy markerProxy = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker;
            if (markerProxy != null)
                return markerProxy;
            else
                return null;
        }

        public FrameWindow FrameWindow
        {
            get;
            protected set;
        }

        public IntPtr HwordCtrlHandle
        {
            get;
            set;
        }

        /// <summary>
        /// In HwordCtrl mode this returns whatever was assigned to HwordCtrlHandle and never
        /// touches FrameWindow, so FrameWindow may be null in that mode; every other mode needs
        /// FrameWindow to be set.
        /// </summary>
        public IntPtr GetWindowHandle()
        {
            if(FrameMode == HwordDefine.FrameModeFlag.HwordCtrl)
                return HwordCtrlHandle;

            return FrameWindow.GetWindowHandle(true);
        }

        public void ActivateFrame()
        {
            if(FrameWindow != null)
                FrameWindow.ActivateFrame();
        }

        /// <summary>
        /// Fetched from the active view on every read with no caching, so it follows view changes;
        /// it is null whenever FrameView or its active view is absent.
        /// </summary>
        public HwordMarkerProxy Marker
        {
            get
            {
                if (ActiveView != null)
                    return ActiveView.GetMarkerProxy();
                else
                    return null;
            }
        }

        public HwordDefine.FrameModeFlag FrameMode
        {
            get;
            set;
        }

        /// <summary>
        /// Receives the window handle, culture name, event lock, print and mouse calls forwarded by
        /// this frame; most of those forwarders do not check it for null.
        /// </summary>
        public HwordFrameProxy FrameProxy
        {
            get;
            protected set;
        }

        public HwordFrameView FrameView
        {
            get;
            protected set;
        }

        /// <summary>
        /// Needs FrameView to be set; unlike ActiveView, this has no null guard.
        /// </summary>
        public HwordDocProxy Document
        {
            get { return FrameView.DocProxy; }
        }

        /// <summary>
        /// Written only by SetFrameEventLock, which also switches the cursor and passes the same
        /// value to FrameProxy.
        /// </summary>
        public bool FrameEventLock
        {
            get;
            protected set;
        }

        /// <summary>
        /// Must be assigned before UpdateStatusbar runs, which reads its Dirty flag and visibility
        /// settings without a null check.
        /// </summary>
        public HwordStatusbarManager StatusbarManager
        {
            get;
            set;
        }

        public bool IsOpeningDocument
        {
            get;
            set;
        }

        public bool VisibleStatusBar
        {
            get
            {
                // A missing window or a missing status bar panel both read as hidden.
                if (FrameWindow == null)
                    return false;

                View statusBar = FrameWindow.StatusBarPanel;

                if (statusBar == null)
                    return false;

                return statusBar.Visibility == AttrType.Visibility.Show;
            }
            set
            {
                // Setting the value before FrameWindow exists is silently ignored and is not
                // remembered.
                if (FrameWindow == null)
                    return;

                FrameWindow.ShowStatusBar(value);
            }
        }

        /// <summary>
        /// Scroll bar visibility is stored only in FrameView; no field here mirrors it, so these
        /// read the live state.
        /// </summary>
        public bool VisibleHorzScroll
        {
            get { return FrameView.VisibleHorizScrollBar; }
            set { FrameView.VisibleHorizScrollBar = value; }
        }

        public bool VisibleVertScroll
        {
            get { return FrameView.VisibleVertScrollBar; }
            set { FrameView.VisibleVertScrollBar = value; }
        }

        public bool VisibleHorzRuler
        {
            get { return visibleHorzRuler; }
            set
            {
                // Turning the ruler on also records it in preVisibleHorzRuler. A ruler switched on
                // during full screen therefore stays on when FrameWindow_IsFullScreenChanged
                // restores the saved state. Turning it off leaves the saved value alone.
                if (value)
                    preVisibleHorzRuler = true;

                visibleHorzRuler = value;
                // Index 1 selects the horizontal ruler and 2 the vertical one, the same mapping
                // SetDisplayRuler and GetDisplayRuler use.
                FrameView.SetVisibleRuler(1, value);
            }
        }

        public bool VisibleVertRuler
        {
            get { return visibleVertRuler; }
            set
            {
                // Same rule as VisibleHorzRuler: switching on updates the full-screen restore
                // value, switching off does not.
                if (value)
                    preVisibleVertRuler = true;

                visibleVertRuler = value;
                FrameView.SetVisibleRuler(2, value);
            }
        }

        /// <summary>
        /// The base returns FrameView's active view, or null when FrameView is absent.
        /// </summary>
        public virtual IHwordAppViewSiteProxy ActiveView
        {
            get
            {
                if (FrameView != null)
                    return FrameView.ActiveView;
                else
                    return null;
            }
        }

        public HwordDefine.OpenType OpenType
        {
            get;
            set;
        }

        public HwordDefine.OpenAttr OpenAttr
        {
            get;
            set;
        }

        public bool FrameClosed
        {
            get;
            set;
        }

        public bool NoneMoveActiveTab
        {
            get;
            set;
        }

        /// <summary>
        /// Last full-screen state seen by FrameWindow_IsFullScreenChanged, so the rulers are saved
        /// and hidden only on a real change of state.
        /// </summary>
        private bool bLastStateisFull = false;
        /// <summary>
        /// Ruler visibility to restore when full screen ends. It is filled on entering full screen
        /// and also set to true whenever a ruler is switched on.
        /// </summary>
        private bool preVisibleHorzRuler = false;
        private bool preVisibleVertRuler = false;
        /// <summary>
        /// Status-bar parts cached by UpdateStatusbar after the first successful lookup by id. A
        /// part not found in the panel stays null and is looked up again on the next call.
        /// </summary>
        private View statusbarPageInfo;
        private View statusbarSeparator1;
        private View statusbarWordInfo;
        private View statusbarSeparator2;
        private View statusbarOver;
        private View statusbarSeparator3;
        private View statusbarTrackChange;
        private View statusbarSeparator4;
        private View statusbarCapslock;
        private View statusbarSeparator5;
        private View statusbarLayout;
        private View statusbarZoomWidth;
        private View statusbarFitPage;
        private View statusbarZoomDec;
        private View statusbarSlider;
        private View statusbarZoomInc;
        private View statusbarZoomDlg;

        public HwordFrame()
        {
        }

        /// <summary>
        /// Reading consumes the flag: the getter returns the stored value and resets it to false.
        /// Example: after setting it to true, the first read gives true and the second gives false.
        /// </summary>
        public bool IsNotSetFocusMainView
        {
            get
            {
                var value = isNotSetFocusMainView;
                isNotSetFocusMainView = false;
                return value;
            }
            set
            {
                isNotSetFocusMainView = value;
            }
        }

        public bool IsShowTotalDocStatistics
        {
            get;
            set;
        }

        public HwordFrame(HwordDocProxy document)
        {
        }

        /// <summary>
        /// Calls the virtual Dispose(bool) with true; the base overload does nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }

        protected virtual void FrameWindow_Loaded(object sender, EventArgs e)
        {
            // On the first load, this releases and disposes the application-wide FrameMutex.
            // ReleaseMutex requires the calling thread to own the mutex.
            if (HwordAppMain.FrameMutex != null)
            {
                HwordAppMain.FrameMutex.ReleaseMutex();
                HwordAppMain.FrameMutex.Dispose();
                // Clearing the static reference makes this block run only once, for whichever
                // frame loads first.
                HwordAppMain.FrameMutex = null;
            }

            if (FrameWindow != null && FrameWindow.WorkspaceManager != null)
            {
                // Restores the saved workspace layout. After that, the workspace manager is asked
                // about the IDC_ChatBot id, and the app is told to clear native memory.
                FrameWindow.WorkspaceManager.LoadSerializedWorkspace();
            }
            FrameWindow.WorkspaceManager.IsDisableWorkspace("IDC_ChatBot");
            HwordApp.Instance.ClearNativeMemory(true);
            
        }

        private void OnClosed(object sender, EventArgs e)
        {
            // FrameClosed is set before disposal. CloseFrame returns this flag right after asking
            // the window to close.
            FrameClosed = true;
            Dispose();
        }

        protected virtual void OnActivated(object sender, EventArgs e)
        {
        }

        public virtual void Create(HwordDefine.FrameModeFlag mode)
        {
        }

        private void FrameWindow_IsFullScreenChanged(object sender, EventArgs e)
        {
            // Acts only when the state actually flips compared with bLastStateisFull. Example:
            // horizontal ruler on, vertical off. Entering full screen saves (true, false) and
            // hides both rulers; leaving sets vertical false and horizontal true.
            bool bFull = FrameWindow.IsFullScreen;

            if (bLastStateisFull != bFull)
            {
                bLastStateisFull = bFull;
                if (bFull)
                {
                    preVisibleHorzRuler = VisibleHorzRuler;
                    preVisibleVertRuler = VisibleVertRuler;

                    // Setting false does not touch the pre* fields, so the values saved just above
                    // survive until full screen ends.
                    VisibleVertRuler = false;
                    VisibleHorzRuler = false;
                }
                else
                {
                    VisibleVertRuler = preVisibleVertRuler;
                    VisibleHorzRuler = preVisibleHorzRuler;
                }
            }

            // This update with flag -1 at Send priority runs on every event, whether or not the
            // state changed.
            Update(-1, FrameWindow.UpdatePriority.Send);
        }

        private void OnSearchTextChanged(object sender, ItemEventArgs<string> e)
        {
            // The search is queued on FrameWindow's dispatcher at Send priority. It runs on the UI
            // thread ahead of lower-priority work, not inside this event handler.
            FrameWindow.Dispatcher.BeginInvoke(
                         new Action(delegate ()
                         {
                             if (isDisposed == false)
                             {
                                 // Action 53800 is created against the current marker and view.
                                 // The parameter set carries the search text under key 512 and
                                 // zero under keys 513 and 514.
                                 TalretecAction action = CreateAction(53800);
                                 TalretecParameterSet set = new TalretecParameterSet(9);

                                 set.SetString(512, e.EventData);
                                 set.SetUInt(513, Def.PIT_UI4, 0);
                                 set.SetUInt(514, Def.PIT_UI4, 0);

                                 // The find/replace state is taken from the manager's active
                                 // frame. When every match has already been visited, an info
                                 // message is shown, but the search still executes afterwards.
                                 bool allTotallyFound = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy.GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker).IsAllFindItemVisited();

                                 if (allTotallyFound == true)
                                 {
                                     string title1 = HwordApp.StringManager.GetString("IDS_Find");
                                     string info1 = HwordApp.StringManager.GetString("IDS_FIND_MSG_ALLVISITED");
                                     HwordApp.Framework.InfoMessage(info1, title1);
                                 }
                                 else if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy.GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker).IsInLastFindItem() == true)
                                 {
                                     // On the last match, the user is asked whether to continue
                                     // from the start of the document; any answer other than Yes
                                     // leaves without executing the action.
                                     string title = HwordApp.StringManager.GetString("IDS_Find");
                                     string info1 = HwordApp.StringManager.GetString("IDS_FIND_MSG_CONTINUE_AT_DOC_BEGIN");
                                     var nRet = HwordApp.Framework.InfoMessage(info1, title, (int)System.Windows.MessageBoxButton.YesNo);
                                     if (nRet != (int)System.Windows.MessageBoxResult.Yes)
                                         return;
                                 }

                                 action.Execute(set);
                                 // After the action runs, a false IsFindItem means nothing
                                 // matched, and a warning is shown.
                                 if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy.GetFindReplace(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker).IsFindItem() == false)
                                 {
                                     string title = HwordApp.StringManager.GetString("IDS_Find");
                                     string info1 = HwordApp.StringManager.GetString("IDS_FNR_FINDEND");
                                     HwordApp.Framework.WarningMessage(info1, title);
                                 }

                                 set.Dispose();
                                 action.Dispose();

                                 // Focus goes back to the quick-search edit box once the search is
                                 // done.
                                 FrameWindow.MoveFocusQuickSearchEdit();
                             }
                         }),
                         System.Windows.Threading.DispatcherPriority.Send, null);
        }

        private void SetThemeInfo()
        {
            // Without a marker nothing is set. Theme 1 is used only when the UX XML name is
            // exactly MS2016; every other name gets 0.
            if (Marker == null)
                return;

            if (HwordApp.PathManager.UxXmlName == "MS2016")
                Marker.SetFrameTheme(1);
            else
                Marker.SetFrameTheme(0);
        }

        protected virtual void FrameManager_UxXmlChanged(object sender, EventArgs e)
        {
        }

        private void FrameManager_CultureChanged(object sender, EventArgs e)
        {
            // Passes the path manager's current culture name to the frame proxy.
            SetCultureName(HwordApp.PathManager.CultureName);
        }

        protected virtual ShortCutMode GetShortCutMode(object source)
        {
            // The base policy always answers Create. FrameWindow_RequestTargetShortCutMode passes
            // the event sender here, so an override can pick a mode per source.
            return ShortCutMode.Create;
        }

        protected void FrameWindow_RequestTargetShortCutMode(object sender, RequestTargetShortCutModeArgs e)
        {
            e.TargetMode = GetShortCutMode(sender);
        }

        protected virtual void FrameWindow_DocumentClosing(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        public virtual void FrameWindow_WindowMessageProc(object sender, WindowMessageEventArgs e)
        {
        }

        private void FrameWindow_FocusedOnEditingView(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SetFocusMainView();
        }

        public void CreateFrame(string filePath)
        {
            // Forces Normal mode and stores the path before calling the virtual Create, which
            // reads both; the base Create does nothing.
            this.FrameMode = HwordDefine.FrameModeFlag.Normal;
            this.filePath = filePath;
            this.Create(FrameMode);
        }

        protected virtual void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        protected virtual void OnDrop(object sender, System.Windows.DragEventArgs e)
        {
            // This is set and the window activated before any check. IsOpeningDocument is
            // therefore true even when the drop is then ignored for a modal loop or for holding no
            // files.
            IsOpeningDocument = true;
            string[] imgPath = null;
            FrameWindow.Activate();

            if (System.Windows.Interop.ComponentDispatcher.IsThreadModal)//모달이 인스턴스화되어있으면 return 한다.
            {
                return;
            }
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
            {
                // With autoConvert true, this returns the dropped file paths; data that is not a
                // string array becomes null and ends the drop.
                imgPath = e.Data.GetData(System.Windows.DataFormats.FileDrop, true) as string[];
            }
            if (imgPath == null || imgPath.Length == 0)
            {
                return;
            }
            // Paths are opened in order through the manager's active frame. A failed open is
            // skipped unless LastError reports too many windows; then the error is reset and the
            // remaining paths are not tried. Example: dropping a, b and c where b fails that way
            // opens only a.
            for (int i = 0; i < imgPath.Length; i++)
            {
                if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.OpenFile(imgPath[i]) == false)
                {
                    if (HwordApp.LastError == HwordDefine.FrameErrorType.FrameError_TooManyWindow)
                    {
                        HwordApp.LastError = HwordDefine.FrameErrorType.FrameError_NoError;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// LastError is application-wide, not per frame. The int casts in both directions do no
        /// range check, so any int can be stored.
        /// </summary>
        public int GetFrameLastError()
        {
            return (int)HwordApp.LastError;
        }

        public void SetFrameLastError(int error)
        {
            HwordApp.LastError = (HwordDefine.FrameErrorType)error;
        }

        public virtual bool OpenFile(string filePath)
        {
            return false;
        }

        protected virtual void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        protected virtual void RequestCacheImage()
        {
            if (Marker != null)
                Marker.RequestDrawingCache();
        }

        public virtual void OnCoreEvent(int coreEvent)
        {
        }

        public virtual void Update(
            int flag,
            FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Loaded)
        {
        }

        protected virtual void updaterTimer_Tick(object sender, EventArgs e)
        {
        }

        protected virtual void UpdateToolbox(bool isForced = false)
        {
        }

        /// <summary>
        /// Returns FrameClosed as it stands right after Close; with no window, the current flag is
        /// returned unchanged.
        /// </summary>
        public bool CloseFrame()
        {
            if (FrameWindow != null)
            {
                FrameWindow.Close();
            }

            return FrameClosed;
        }

        public void ShowFrame(bool isShow)
        {
            // Does nothing without a window or once the window is disposed.
            if (FrameWindow == null)
                return;

            if (FrameWindow.disposed == true)
                return;

            if (isShow == true)
            {
                FrameWindow.Show();
                // After showing, the window's handle is passed to FrameProxy. Enabling the status
                // progress bar is queued on the dispatcher at Normal priority, so it runs later
                // rather than inside this call.
                FrameProxy.SetWindowHandle(FrameWindow.GetWindowHandle(true));
                FrameWindow.Dispatcher.BeginInvoke(
                    new System.Action(delegate ()
                    {
                        ProgressBarHwndHostWidget.EnableStatusProgressBar(FrameWindow, true);
                    }),
                System.Windows.Threading.DispatcherPriority.Normal, null);

            }
            else
            {
                // Hiding closes the window and gives FrameProxy IntPtr.Zero as its handle.
                FrameWindow.Close();
                FrameProxy.SetWindowHandle(IntPtr.Zero);
            }

        }

        public bool ExecuteAction(int actionID)
        {
            // Returns false without a marker. A non-null Marker comes from ActiveView, which is
            // why ActiveView is then dereferenced without a check. The id is cast to uint, so a
            // negative id wraps to a large value.
            HwordMarkerProxy markerProxy = Marker;
            if (markerProxy == null)
                return false;

            return HwordActionManager.GetInstance().ExecuteAction(
                markerProxy, ActiveView.GetViewProxy(), Document, (uint)actionID);
        }

        public bool ExecuteSetAction(int actionID, TalretecParameterSet set)
        {
            // Creates a fresh action for the id, runs it with the caller's set, and disposes the
            // action. The set stays owned by the caller. Returns false when no action could be
            // created.
            TalretecAction action = CreateAction(actionID);

            if (action == null)
                return false;

            bool result = true;
            result = action.Execute(set);

            action.Dispose();
            return result;
        }

        public TalretecAction CreateAction(int actionID)
        {
            // A null view proxy is passed when there is no active view, and Marker may be null
            // too. The caller owns the returned action and must dispose it, as ExecuteSetAction
            // does.
            return HwordActionManager.GetInstance().CreateAction(
                Marker, ActiveView != null ? ActiveView.GetViewProxy() : null, Document, (uint)actionID);
        }

        public virtual IntPtr GetOwnerDrawItem(
            int actionID, int groupIndex, int itemIndex, int imageWidth, int imageHeight, int ctrlID)
        {
            return IntPtr.Zero;
        }

        public virtual string ConvertDateTimeString(int langCode, string dateFormat, bool isAutoUpdate)
        {
            return "";
        }

        public virtual void SetFocusMainView()
        {
        }

        public void MouseClickHandler(int ButtonType, float xPos, float yPos)
        {
            // Dropped while FrameProxy is unset.
            if (FrameProxy != null)
                FrameProxy.MouseClickHandler(ButtonType, xPos, yPos);
        }

        public virtual void StartPreviewFrameMode()
        {
        }

        public bool IsPreviewFrameMode()
        {
            return FrameMode == HwordDefine.FrameModeFlag.Preview;
        }

        public virtual void EndPreviewFrameMode()
        {
        }

        public virtual void ShowTrackChangeWS()
        {
        }

        public string GetFrameId()
        {
            // An empty string stands for no window.
            if (FrameWindow == null)
                return string.Empty;

            return FrameWindow.Id;
        }

        public void ProgressStatus(int value, string text)
        {
            // Skipped once the window is missing or disposed, so late progress reports do not
            // reach it.
            if (FrameWindow != null && !FrameWindow.disposed)
            {
                ProgressBarHwndHostWidget.ProgressStatus(FrameWindow, value, text);
            }
        }

        public void UpdateLayout()
        {
            if (FrameWindow != null)
            {
                FrameWindow.Update(-1);
            }
        }

        public virtual void OnActiveDocumentChanged(int bClose)
        {
        }

        public virtual void OnDocumentModified()
        {
        }

        public bool IsOpenedDoc(string path, HwordDefine.OpenAttr openAttr = HwordDefine.OpenAttr.DOCUMENT_OPEN)
        {
            // Scans every frame in the manager for a document path equal to path. The comparison
            // uses C# string equality, which is ordinal and case-sensitive, so paths differing in
            // case or separators count as different files.
            for (int i = 0; i < HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount(); i++)
            {
                HwordFrame hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.GetAt(i);

                if (hwordFrame.FrameView != null && hwordFrame.FrameView.DocProxy != null && hwordFrame.FrameView.DocProxy.GetFilePath() == path)
                {
                    // The first match is restored from minimized and activated, and true is
                    // returned; later frames with the same path are not examined.
                    if (hwordFrame.FrameWindow.WindowState == System.Windows.WindowState.Minimized)
                        hwordFrame.FrameWindow.WindowState = System.Windows.WindowState.Normal;

                    // READ_ONLY is tested as a bit, so it applies even when combined with other
                    // attributes. The caption is rebuilt to show the read-only tag.
                    if ((openAttr & HwordDefine.OpenAttr.READ_ONLY) != 0)
                    {
                        hwordFrame.FrameView.DocProxy.SetReadOnlyMode(true);
                        hwordFrame.SetCaptionTitle(hwordFrame.FrameView.DocProxy);
                    }

                    hwordFrame.FrameWindow.Activate();
                    return true;
                }
            }

            return false;
        }

        public void SetDisplayRuler(bool bHorz, bool bDisplay)
        {
            // Writes FrameView directly. The visibleHorzRuler/visibleVertRuler fields and the
            // full-screen restore values are not updated, so VisibleHorzRuler can then disagree
            // with GetDisplayRuler.
            FrameView.SetVisibleRuler(bHorz ? 1 : 2, bDisplay);
        }

        public bool GetDisplayRuler(bool bHorz)
        {
            // Reads FrameView's live ruler state rather than the fields behind VisibleHorzRuler
            // and VisibleVertRuler.
            return FrameView.IsRulerVisible(bHorz ? 1 : 2);
        }

        public void SetDisplayScrollbar(bool bHorz, bool bDisplay)
        {
            if (bHorz)
                FrameView.VisibleHorizScrollBar = bDisplay;
            else
                FrameView.VisibleVertScrollBar = bDisplay;
        }

        public bool GetDisplayScrollbar(bool bHorz)
        {
            if (bHorz)
                return FrameView.VisibleHorizScrollBar;
            else
                return FrameView.VisibleVertScrollBar;
        }

        public bool IsOleviewFrameMode()
        {
            return FrameMode == HwordDefine.FrameModeFlag.OleView;
        }

        public virtual void StartOleInplaceMode()
        {
        }

        public virtual bool IsOleInplaceMode()
        {
            return false;
        }

        public virtual void EndOleInplaceMode()
        {
        }

        public virtual void StartOleServerMode()
        {
        }

        public virtual bool IsOleServerMode()
        {
            return false;
        }

        public virtual void EndOleServerMode()
        {
        }

        public virtual void SetForegroundHwordFrame()
        {
        }

        public void SetMainView()
        {
            // Installs FrameView's native implementation as the window's view; FrameView must
            // exist when a window does.
            if (FrameWindow != null)
                FrameWindow.View = FrameView.GetNativeImpl();
        }

        public virtual HwordFrameProxy NewWindow()
        {
            return null;
        }

        public virtual bool IsFloatingWorkspace(int x, int y)
        {
            return false;
        }

        public HwordFrameProxy GetNextFrame()
        {
            // Asks the manager to step from this frame's window. When a frame comes back, the
            // FrameProxy of the manager's ActiveFrame is returned; otherwise null.
            HwordFrame frame = HwordBaseFrameManager<HwordViewerFrame>.Instance.GetNextFrame(this.FrameWindow);
            if (frame != null)
                return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy;

            return null;
        }

        public HwordFrameProxy GetPreFrame()
        {
            HwordFrame frame = HwordBaseFrameManager<HwordViewerFrame>.Instance.GetPreFrame(this.FrameWindow);
            if (frame != null)
                return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy;

            return null;
        }

        public int GetFrameNumber()
        {
            // The same GetFrameIndex call SetCaptionTitle uses for the number after the colon.
            return HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameIndex(FrameWindow, this.Document);
        }

        public virtual void OnDocumentSaved(HwordDocProxy doc)
        {
        }

        public virtual bool NewDocument()
        {
            return false;
        }

        protected virtual string GetNewDocumentFilePath()
        {
            return "";
        }

        public virtual bool OpenNewDocument(bool newFrame)
        {
            return false;
        }

        public virtual void OpenBrailleDocument()
        {
        }

        public bool OpenDocument(string filePath, int openType, int openAttr)
        {
            // Casts both ints to the enums without validation, and always uses needNewFrame false.
            return OpenDocument(filePath, (HwordDefine.OpenType)openType, (HwordDefine.OpenAttr)openAttr);
        }

        public virtual bool OpenDocument(string filePath, HwordDefine.OpenType openType, HwordDefine.OpenAttr openAttr, bool needNewFrame = false)
        {
            return false;
        }

        protected virtual bool _OpenDocument(string filePath, HwordDefine.OpenAttr openAttr,
            bool newFrame, bool isVfsReadOnly, bool isVfsFile, string originFilePath)
        {
            return false;
        }

        protected virtual void ShowFileNotFoundMessage(string filePath)
        {
            string message = HwordApp.StringManager.GetString("IDS_FILE_NOT_FOUND");
            string title = HwordApp.StringManager.GetString("IDS_APP_TITLE");
            // The localized text carries a %s placeholder. Every %s is rewritten to {0} so
            // string.Format can insert the path. Example: "Cannot find %s." with C:\a.doc becomes
            // "Cannot find C:\a.doc.".
            message = message.Replace("%s", "{0}");
            message = string.Format(message, filePath);

            HwordApp.Framework.ErrorMessage(message, title);
        }

        public virtual bool CloseDocument()
        {
            return false;
        }

        public virtual bool Save()
        {
            return false;
        }

        public virtual bool SaveAs()
        {
            return false;
        }

        public void OnDocumentOpened(HwordDocProxy doc)
        {
        }

        public virtual void SetDocument(HwordDocProxy doc, string filePath)
        {
        }

        public void PrintDocFromShell(string printerName, bool defaultSetting)
        {
            // Both print forwarders need FrameProxy to be set.
            FrameProxy.PrintDocFromShell(printerName, defaultSetting);
        }

        public void PrintPdfExFromShell()
        {
            FrameProxy.PrintPdfExFromShell();
        }

        public void SetFrameEventLock(bool set)
        {
            // No-op without a window, so the lock flag is then left unchanged.
            if (FrameWindow == null)
                return;

            // Locking shows the wait cursor, and unlocking restores it. The managed flag and the
            // proxy are updated with the same value so they stay in step; calls are expected in
            // true/false pairs.
            if (set) FrameWindow.WaitCursor();
            else FrameWindow.RestoreCursor();

            FrameEventLock = set;
            FrameProxy.SetFrameEventLock(set);
        }

        protected void SetCultureName(string cultureName)
        {
            FrameProxy.SetCultureName(cultureName);
        }

        public void UpdateCaptionTitle()
        {
            SetCaptionTitle(Document);
        }

        public void SetCaptionTitle(HwordDocProxy doc)
        {
            // Builds the caption from the title, extension, folder in brackets, an optional
            // read-only tag, the frame index when the document is in more than one frame, and the
            // app name.
            string appCaption = HwordApp.StringManager.AppName;
            string captionStr;

            if (doc == null && FrameWindow != null)
            {
                // With no document and a window, only the app name is shown.
                FrameWindow.TitleBar.Caption = appCaption;
                FrameWindow.AppTitle = CaptionNameToTitleName(appCaption);
                FrameWindow.Title = appCaption;
                return;
            }

            string filePath = doc.GetFilePath();
            int nFrameCount = HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount(doc);
            int frameIndex = HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameIndex(FrameWindow, doc);
            // Documents with no path, or an auto-saved path, show only the title, the optional
            // ":index" and the app name. Example: title Doc1 in two frames at index 2 gives
            // "Doc1:2 - " followed by the app name.
            if (string.IsNullOrEmpty(filePath) || HwordUtil.IsAutoSavedFile(filePath))
            {
                if (nFrameCount == 1)
                    captionStr = string.Format("{0} - {1}", doc.GetTitle(), appCaption);
                else
                    captionStr = string.Format("{0}:{1} - {2}", doc.GetTitle(), frameIndex, appCaption);
            }
            else
            {
                string pathStr = "";
                string extStr = "";
                int pointPos = -1;
                int slashPos = 0;

                // Scans backwards. The first '.' met is the last dot in the name, and the loop
                // stops at the last '\' or '/', so dots in folder names are ignored. Example:
                // C:\dir.x\r.final.docx puts pointPos at ".docx".
                for (int i = filePath.Length - 1; i >= 0; i--)
                {
                    if (filePath[i] == '.')
                    {
                        if (pointPos == -1) pointPos = i;
                    }
                    else if (filePath[i] == '\\' || filePath[i] == '/')
                    {
                        slashPos = i;
                        break;
                    }
                }

                // With no dot, pointPos is moved to the last index. A path ending in '.' also has
                // pointPos there. In both cases extStr stays empty.
                if (pointPos == -1) pointPos = filePath.Length - 1;
                if (pointPos != filePath.Length - 1)
                {
                    extStr = filePath.Substring(pointPos, filePath.Length - pointPos);
                }

                // The folder part keeps its trailing separator. From the example above, pathStr is
                // C:\dir.x\.
                pathStr = filePath.Substring(0, slashPos + 1);

                // Document type 64 shows the extension as .pdf whatever the file name says.
                if (doc.GetDocumentType() == 64)
                {
                    extStr = ".pdf";
                }

                // The tag appears for a read-only file or for read-only mode, which IsOpenedDoc
                // can switch on.
                if (doc.GetReadOnlyFile() || doc.GetReadOnlyMode())
                {
                    string bracketString = "[" + HwordApp.StringManager.GetString("IDS_WRITEPASSWORDIDREADONLY") + "]";
                    if (nFrameCount == 1)
                        captionStr = string.Format("{0}{1} [{2}] {3} - {4}", doc.GetTitle(), extStr, pathStr, bracketString, appCaption);
                    else
                        captionStr = string.Format("{0}{1} [{2}] {3}:{4} - {5}", doc.GetTitle(), extStr, pathStr, bracketString, frameIndex, appCaption);
                }
                else
                {
                    if (nFrameCount == 1)
                        captionStr = string.Format("{0}{1} [{2}] - {3}", doc.GetTitle(), extStr, pathStr, appCaption);
                    else
                        captionStr = string.Format("{0}{1} [{2}]:{3} - {4}", doc.GetTitle(), extStr, pathStr, frameIndex, appCaption);
                }
            }

            if (FrameWindow != null)
            {
                // The caption goes to the title bar and the window title unchanged; AppTitle gets
                // the CaptionNameToTitleName form.
                FrameWindow.TitleBar.Caption = captionStr;
                FrameWindow.AppTitle = CaptionNameToTitleName(captionStr);
                FrameWindow.Title = captionStr;
            }
        }

        private string CaptionNameToTitleName(string caption)
        {
            // Swaps every occurrence of one fixed character for another. Only AppTitle receives
            // the result.
            string newString1 = char.ConvertFromUtf32(0xf53a);
            string newString2 = char.ConvertFromUtf32(0xd55c);
            return caption.Replace(newString1, newString2);
        }

        public virtual bool DoSaveFileDlg(ref string path, ref string format, ref HwordDefine.SaveAttr saveattr, ref int filterIndex)
        {
            return false;
        }

        public void SetViewSplit(bool bSplit)
        {
            // Splitting always uses the midpoint, 0.5.
            if (bSplit)
                FrameView.SplitRow(0.5);
            else
                FrameView.MergeRow();
        }

        public bool GetViewSplit()
        {
            return FrameView.IsRowSplitted;
        }

        public void SetSplitVerticalPercentage(int percentage)
        {
            // The percentage is scaled to a float fraction: 30 becomes 0.3f.
            // GetSplitVerticalPercentage multiplies by 100 as double, so 30 can read back as about
            // 30.0000012 because of float rounding.
            FrameView.SplitRow(percentage / 100.0f);
        }

        public double GetSplitVerticalPercentage()
        {
            return FrameView.GetRowSplitValue() * 100.0;
        }

        public void SetCaption(string caption)
        {
            // Unlike SetCaptionTitle, this leaves TitleBar.Caption unchanged.
            if (FrameWindow != null)
            {
                FrameWindow.Title = caption;
                FrameWindow.AppTitle = CaptionNameToTitleName(caption);
            }
        }

        public string GetCaption()
        {
            if (FrameWindow != null)
                return FrameWindow.Title;
            else
                return "";
        }

        public void SetWindowState(int nState)
        {
            if (FrameWindow == null)
                return;

            // 0 means normal, 1 maximized and 2 minimized, the same codes GetWindowState returns;
            // any other value is ignored.
            switch (nState)
            {
                case 0:
                    FrameWindow.Normalize();
                    break;
                case 1:
                    FrameWindow.Maximize();
                    break;
                case 2:
                    FrameWindow.Minimize();
                    break;
            }
        }

        public int GetWindowState()
        {
            // A missing window and any unlisted state both read as 0.
            if (FrameWindow == null)
                return 0;

            if (FrameWindow.WindowState == System.Windows.WindowState.Normal)
                return 0;
            else if (FrameWindow.WindowState == System.Windows.WindowState.Maximized)
                return 1;
            else if (FrameWindow.WindowState == System.Windows.WindowState.Minimized)
                return 2;

            return 0;
        }

        public IHwordFrameViewSiteProxy GetFrameViewSite()
        {
            return FrameView;
        }

        public IHwordAppViewSiteProxy GetActiveAppViewSite()
        {
            return this.FrameView.ActiveView;
        }

        public void ToggleToolArea()
        {
            if (FrameWindow == null)
                return;

            FrameWindow.ToggleToolArea();
        }

        public void SaveState()
        {
            // Snapshots five visibility settings under fixed keys. The ruler values come from the
            // fields, not from FrameView. LoadState reads the same keys, so a key renamed on one
            // side only breaks the round trip.
            Dictionary<string, bool> viewInfo = new Dictionary<string, bool>();

            viewInfo.Add("VisibleStatusBar", VisibleStatusBar);
            viewInfo.Add("VisibleVertScrollbar", VisibleVertScroll);
            viewInfo.Add("VisibleHorizScrollbar", VisibleHorzScroll);
            viewInfo.Add("VisibleVertRuler", VisibleVertRuler);
            viewInfo.Add("VisibleHorizRuler", VisibleHorzRuler);

            HwordApp.RecentManager.SaveFrameViewInfo(viewInfo);
        }

        public void LoadState()
        {
            Dictionary<string, bool> viewInfo = new Dictionary<string, bool>();

            HwordApp.RecentManager.LoadFrameViewInfo(viewInfo);

            // An empty result means nothing was saved, and the current settings are kept. A
            // non-empty dictionary missing any of the five keys makes the indexer throw
            // KeyNotFoundException.
            if (viewInfo.Count == 0)
                return;

            VisibleStatusBar = viewInfo["VisibleStatusBar"];
            VisibleVertScroll = viewInfo["VisibleVertScrollbar"];
            VisibleHorzScroll = viewInfo["VisibleHorizScrollbar"];
            // Setting a ruler to true here also marks it to be restored after full screen.
            VisibleVertRuler = viewInfo["VisibleVertRuler"];
            VisibleHorzRuler = viewInfo["VisibleHorizRuler"];
        }

        private View FindStatusBar(string id)
        {
            // Requires FrameWindow. The found element is cast to View, so an element with that id
            // that is not a View throws InvalidCastException.
            if (FrameWindow.StatusBarPanel == null)
                return null;

            return (View)FrameWindow.StatusBarPanel.Find(id, true);
        }

        public void UpdateStatusbar(int updateFlags)
        {
            // Returns early only when nothing is dirty and a document exists; with no document the
            // lookups below always run.
            if (StatusbarManager.Dirty == false && Document != null)
                return;

            // Each part still null is looked up again on every call, so parts that appear in the
            // panel later are picked up.
            if (statusbarPageInfo == null)
                statusbarPageInfo = FindStatusBar("IDC_StatusBarPageInfo");
            if (statusbarSeparator1 == null)
                statusbarSeparator1 = FindStatusBar("IDC_StatusBarSeparator1");
            if (statusbarWordInfo == null)
                statusbarWordInfo = FindStatusBar("IDC_StatusBarWordInfo");
            if (statusbarSeparator2 == null)
                statusbarSeparator2 = FindStatusBar("IDC_StatusBarSeparator2");
            if (statusbarOver == null)
                statusbarOver = FindStatusBar("IDC_StatusBarOver");
            if (statusbarSeparator3 == null)
                statusbarSeparator3 = FindStatusBar("IDC_StatusBarSeparator3");
            if (statusbarTrackChange == null)
                statusbarTrackChange = FindStatusBar("IDC_StatusBarTrackChange");
            if (statusbarSeparator4 == null)
                statusbarSeparator4 = FindStatusBar("IDC_StatusBarSeparator4");
            if (statusbarCapslock == null)
                statusbarCapslock = FindStatusBar("IDC_StatusBarCapslock");
            if (statusbarSeparator5 == null)
                statusbarSeparator5 = FindStatusBar("IDC_StatusBarSeparator5");
            if (statusbarLayout == null)
                statusbarLayout = FindStatusBar("IDC_StatusBarLayout");
            if (statusbarZoomWidth == null)
                statusbarZoomWidth = FindStatusBar("IDC_StatusBarZoomWidth");
            if (statusbarFitPage == null)
                statusbarFitPage = FindStatusBar("IDC_StatusBarFitPage");
            if (statusbarZoomDec == null)
                statusbarZoomDec = FindStatusBar("IDC_StatusBarZoomDec");
            if (statusbarSlider == null)
                statusbarSlider = FindStatusBar("IDC_StatusBarSlider");
            if (statusbarZoomInc == null)
                statusbarZoomInc = FindStatusBar("IDC_StatusBarZoomInc");
            if (statusbarZoomDlg == null)
                statusbarZoomDlg = FindStatusBar("IDC_StatusBarZoomDlg");


            // Without a document, visibility is left as it is and Dirty is set, so the next call
            // with a document applies the settings.
            if (Document == null)
            {
                StatusbarManager.Dirty = true;
                return;
            }

            // Each setting shows or collapses an item together with its trailing separator. Zoom
            // width and fit page both follow ViewMode, and the three zoom controls follow
            // ZoomSlider.
            bool pageInfo = StatusbarManager.GetVisible("PageInfo");
            bool wordInfo = StatusbarManager.GetVisible("WordInfo");
            bool over = StatusbarManager.GetVisible("Over");
            bool capslock = StatusbarManager.GetVisible("Capslock");
            bool change = StatusbarManager.GetVisible("TrackChange");
            bool viewMode = StatusbarManager.GetVisible("ViewMode");
            bool zoom = StatusbarManager.GetVisible("ZoomSlider");
            bool zoominfo = StatusbarManager.GetVisible("ZoomInfo");

            if(statusbarPageInfo != null)
                statusbarPageInfo.Visibility = pageInfo ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            if (statusbarSeparator1 != null)
                statusbarSeparator1.Visibility = pageInfo ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;

            if (statusbarWordInfo != null)
                statusbarWordInfo.Visibility = wordInfo ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            if (statusbarSeparator2 != null)
                statusbarSeparator2.Visibility = wordInfo ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;

            if (statusbarOver != null)
                statusbarOver.Visibility = over ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            if (statusbarSeparator3 != null)
                statusbarSeparator3.Visibility = over ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;

            if (statusbarTrackChange != null)
                statusbarTrackChange.Visibility = change ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            if (statusbarSeparator4 != null)
                statusbarSeparator4.Visibility = change ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;

            if (statusbarCapslock != null)
                statusbarCapslock.Visibility = capslock ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            if (statusbarSeparator5 != null)
                statusbarSeparator5.Visibility = capslock ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;

            // The layout item is collapsed whatever the settings say.
            if (statusbarLayout != null)
                statusbarLayout.Visibility = AttrType.Visibility.Collapse;

            if (statusbarZoomWidth != null)
                statusbarZoomWidth.Visibility = viewMode ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            if (statusbarFitPage != null)
                statusbarFitPage.Visibility = viewMode ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;

            if (statusbarZoomDec != null)
                statusbarZoomDec.Visibility = zoom ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            if (statusbarSlider != null)
                statusbarSlider.Visibility = zoom ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            if (statusbarZoomInc != null)
                statusbarZoomInc.Visibility = zoom ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;

            if (statusbarZoomDlg != null)
                statusbarZoomDlg.Visibility = zoominfo ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;

            // Cleared only after every part has been applied, so later calls return early until
            // Dirty is set again.
            StatusbarManager.Dirty = false;
        }

        public void BeginAgent(string message)
        {
        }

        public void EndAgent(string message)
        {
        }

        public void UpdateRullerInfo()
        {
            // Passes -1 to the ruler manager's core-event handler; no-op without FrameView.
            if (FrameView != null)
                FrameView.OnCoreEventAtRullerManager(-1);
        }

        public virtual void OnMailMergeFileSaved(string filePath, bool isPrint)
        {
        }

        public bool IsActived()
        {
            // Reference comparison with the manager's active frame.
            if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame == this)
                return true;

            return false;
        }

        public virtual HwordMarkerProxy CreateMarker(HwordViewProxy viewProxy)
        {
            // Each call returns a new HwordMarkerProxy wrapping the given view proxy.
            return new HwordMarkerProxy(viewProxy);
        }

        public bool isToolAreaExpanded = true;
    }
}

/*
 * Hosts one spreadsheet document window. It ties a frame window from the application frame manager
 * to a native frame proxy, a document proxy, a layout manager that switches between normal and
 * preview layouts, and the menu, toolbox, status bar and workspace panels. The constructor builds
 * these parts with panel auto-loading turned off and subscribes to the window events. Loaded then
 * loads the panels, registers plugin modules and shows the view. Closing asks the native side
 * whether the window may close, and Closed unlocks the file and disposes everything. Most public
 * members forward to FrameProxy (using its marker), DocProxy (fetched in NewDocument), the layout
 * manager or the window, and the toolbox methods choose which menu tabs to show from the current
 * range or object selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Runtime.InteropServices.ComTypes;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Frame;
using Talretec.Office.Controls.Widgets;
using Talretec.Office.Util;
using Talretec.Util;

using Hcl.View;
using Hcl.Layout;
using Hcl.Define;
using Hcl.Actor;
using HclAppModule;
using BriraTor;
using System.Windows.Threading;
using System.Drawing.Imaging;
using static Hcl.TouchKeyboard;

namespace Hcl
{
    public sealed partial class HclFrame : IHclFrameSiteCli, IDisposable
    {
        /// <summary>
        /// Created by the application frame manager in the constructor and set to null in Dispose
        /// once the events are removed, so handlers that run late see null here.
        /// </summary>
        private FrameWindow frameWindow;
        /// <summary>
        /// Returns the same window as the field, with no guard; after Dispose it returns null.
        /// </summary>
        public FrameWindow FrameWindow
        {
            get { return frameWindow; }
        }

        /// <summary>
        /// Created in the constructor from this frame and the automation site. Its marker
        /// identifies the frame to the action, actor and dialog managers. It is null after Dispose,
        /// which is why most handlers check it first.
        /// </summary>
        public HclFrameProxy FrameProxy { get; private set; }
        /// <summary>
        /// Stays null until NewDocument asks FrameProxy for it. The document queries below return
        /// null, false or nothing while it is unset.
        /// </summary>
        public HclDocProxy DocProxy { get; private set; }

        /// <summary>
        /// Holds the application frame manager so that UnregisterEvent can detach the UxXmlChanged
        /// handler that RegisterEvent attached.
        /// </summary>
        private FrameManager frameManager;


        /// <summary>
        /// Owns the normal and preview layouts. SetActiveLayout and InitFrameLayout take the view
        /// to attach to the window from it.
        /// </summary>
        private HclLayoutManager layoutManager;
        public HclLayoutManager LayoutManager
        {
            get { return layoutManager; }
        }


        /// <summary>
        /// Created in the constructor and disposed in Dispose; here it is only exposed through the
        /// property.
        /// </summary>
        private HclStatusbarManager statusbarManager;
        public HclStatusbarManager StatusbarManager
        {
            get { return statusbarManager; }
        }

        /// <summary>
        /// Written by CloseFrame and read by the Closing handler, which resets it to zero after
        /// every closing attempt.
        /// </summary>
        private HclDef.FrameSaveOption SaveOption { get; set; }
        /// <summary>
        /// Becomes true once, in the Loaded handler. InitFrameLayout reads it to decide whether the
        /// first view starts hidden.
        /// </summary>
        public bool FrameLoaded { get; private set; }
        /// <summary>
        /// Set only by the Closed handler, so CloseFrame(int) can report whether the close actually
        /// went through.
        /// </summary>
        private bool FrameClosed { get; set; }

        /// <summary>
        /// Records whether the tool area was already expanded when preview began, so leaving
        /// preview can collapse it again.
        /// </summary>
        private bool OldToolAreaExpanded { get; set; }
        /// <summary>
        /// Selected menu tab saved on entering preview and selected again on returning to the
        /// normal layout when it is not empty.
        /// </summary>
        private string OldSelectedMenuTabId { get; set; }
        /// <summary>
        /// Last menu tab saved on entering preview and written back to the window on return when it
        /// is not empty.
        /// </summary>
        private string OldLastMenuTabId { get; set; }
        /// <summary>
        /// Computed in Closing and read in Closed to decide whether the whole application exits.
        /// </summary>
        private bool IsOnlyVisibleWindow { get; set; }

        /// <summary>
        /// Maps each layout, cast to int, to the menu tab ids that layout shows. It is filled with
        /// two entries in the constructor and looked up by ChangeFrameLayout.
        /// </summary>
        private Dictionary<int, List<string>> m_LayoutTabs;
        /// <summary>
        /// Created before the frame proxy, which takes it as an argument, and given the window once
        /// it exists. RegisterPluginModule reads its IsExecutedModifyMethod flag.
        /// </summary>
        private FrameAutomationSite frameAutomationSite;
        private bool disposed;
        /// <summary>
        /// Set after the first plugin registration, so later Loaded events register again only when
        /// the automation site reports a modify method.
        /// </summary>
        private bool hasRegisteredPlugin;
        private HclTranslateWorker translateWorker;
        /// <summary>
        /// Created on first read rather than in the constructor, and disposed in Dispose.
        /// </summary>
        public HclTranslateWorker TranslateWorker
        {
            get
            {
                if (translateWorker == null)
                {
                    translateWorker = new HclTranslateWorker();
                }
                return translateWorker;
            }
        }

        /// <summary>
        /// Fetched again in Loaded before advising the input pane.
        /// </summary>
        private TouchKeyboardManager touchKeyboardManager = TouchKeyboardManager.GetInstance();
        /// <summary>
        /// Stays zero until the input pane is advised in Loaded; the Closed handler unadvises only
        /// when it is non-zero.
        /// </summary>
        private int dwTouchKeyboardCookie = 0;

        /// <summary>
        /// Holds the sink passed to AdviseWithHWND for as long as this frame keeps it.
        /// </summary>
        private FrameworkInputPaneHandler handler;

        /// <summary>
        /// The order of steps matters: the automation site comes before the proxy that takes it,
        /// the managers come before the window, and frameManager is stored before RegisterEvent
        /// subscribes to it.
        /// </summary>
        public HclFrame()
        {
            // Profiling markers bracket each costly step. The splash progress climbs 80, 85 and 90
            // here, then 95 in Loaded and 100 in ShowFrame.
            ProfileUtil.Current("HclFrame::생성자 진입");

            HclAppMain.UpdateSplashProgress(80);

            ProfileUtil.Begin("HclFrame::Create - new Talretec.Office.Util.FrameAutomationSite");
            frameAutomationSite = new FrameAutomationSite();
            ProfileUtil.End("HclFrame::Create - new Talretec.Office.Util.FrameAutomationSite");

            ProfileUtil.Begin("HclFrame::Create - new HclFrameProxy");
            this.FrameProxy = new HclFrameProxy(this, frameAutomationSite);
            ProfileUtil.End("HclFrame::Create - new HclFrameProxy");

            HclAppMain.UpdateSplashProgress(85);

            this.layoutManager = new HclLayoutManager(this);
            this.statusbarManager = new HclStatusbarManager();

            ProfileUtil.Begin("HclFrame::Create - HclApp.FrameManager.CreateFrame");
            // The Closed handler is passed to CreateFrame here instead of being attached in
            // RegisterEvent, which is why UnregisterEvent never detaches it.
            this.frameWindow = HclApp.FrameManager.CreateFrame(frameWindow_Closed, false, isHostFrame: true);
            ProfileUtil.End("HclFrame::Create - HclApp.FrameManager.CreateFrame");

            HclAppMain.UpdateSplashProgress(90);

            // The site was created before the window existed, so it only receives the window after
            // CreateFrame returns.
            frameAutomationSite.FrameWindow = FrameWindow;

            // Outside the viewer the toolbox waits for the explicit load in Loaded; in the viewer
            // its auto-load setting is left unchanged.
            if (!HclApp.Instance.IsViewer())
            {
                frameWindow.ToolBoxPanel.IsAutoLoad = false;
            }

            // The toolbar and status bar also wait for Loaded, where LoadCurrent runs once before
            // auto-loading is turned back on.
            frameWindow.ToolBarPanel.IsAutoLoad = false;
            this.frameWindow.StatusBarPanel.IsAutoLoad = false;
            // The status bar context menu is loaded lazily from its control id.
            this.frameWindow.StatusBarPanel.SetContextMenu(HclApp.ContextMenuManager.LazyLoad("IDC_StatusBar"));

            m_LayoutTabs = new Dictionary<int, List<string>>();
            // Each layout's tab list is built once, so the viewer check inside GetLayoutTab is
            // made at construction time.
            m_LayoutTabs.Add((int)HclDef.FrameLayout.NormalLayout, GetLayoutTab(HclDef.FrameLayout.NormalLayout));
            m_LayoutTabs.Add((int)HclDef.FrameLayout.PreviewLayout, GetLayoutTab(HclDef.FrameLayout.PreviewLayout));

            // This must be set before RegisterEvent below, which subscribes to
            // frameManager.UxXmlChanged.
            this.frameManager = HclApp.FrameManager;
            this.SaveOption = 0;
            this.FrameClosed = false;
            // Starting as true means that returning to the normal layout without an earlier
            // preview never toggles the tool area.
            this.OldToolAreaExpanded = true;
            this.IsOnlyVisibleWindow = false;

            // Icon file name used for the window when it runs as an OLE client.
            this.frameWindow.OleClientAppIconPath = "hcell.ico";

            ProfileUtil.Begin("HclFrame::Create - RegisterEvent");
            // Events are attached last, once the window and every manager they touch exist.
            this.RegisterEvent();
            ProfileUtil.End("HclFrame::Create - RegisterEvent");

        }

        /// <summary>
        /// Public cleanup entry point; it always takes the managed path.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Calls after the first do nothing; the frame removes itself from the application last,
        /// after its parts are released.
        /// </summary>
        public void Dispose(bool disposing)
        {
            // A second call returns at once, so each part is disposed at most once.
            if (disposed)
            {
                return; //이미 객체가 정리되었으면 변경란 없슴
            }

            // When disposing is false, none of the managed parts is touched and only the disposed
            // flag is set.
            if (disposing)
            {
                //관리되는 자원들 정리

                if (this.frameAutomationSite != null)
                {
                    // The automation site is released first and set to null, which also makes
                    // RegisterPluginModule return early afterwards.
                    frameAutomationSite.Dispose();
                    frameAutomationSite = null;
                }

                // Workspaces are closed before the proxies they may still use are disposed.
                if (this.FrameWindow?.WorkspaceManager != null)
                {
                    this.FrameWindow.WorkspaceManager.CloseAllWorkspaces();
                }

                if (translateWorker != null)
                {
                    // Each part is disposed and then set to null, so later calls through the
                    // properties see null.
                    translateWorker.Dispose();
                    translateWorker = null;
                }

                if (this.statusbarManager != null)
                {
                    this.statusbarManager.Dispose();
                    this.statusbarManager = null;
                }

                if (this.layoutManager != null)
                {
                    this.layoutManager.Dispose();
                    this.layoutManager = null;
                }

                // The document proxy is released before the frame proxy that produced it.
                if (this.DocProxy != null)
                {
                    this.DocProxy.Dispose();
                    this.DocProxy = null;
                }

                if (this.FrameProxy != null)
                {
                    this.FrameProxy.Dispose();
                    this.FrameProxy = null;
                }

                if (m_LayoutTabs != null)
                {
                    // Each tab list is emptied before the dictionary itself is cleared and
                    // dropped.
                    foreach (List<string> list in m_LayoutTabs.Values)
                    {
                        list.Clear();
                    }
                    m_LayoutTabs.Clear();
                    m_LayoutTabs = null;
                }

                // Events are removed before the window reference is dropped, since UnregisterEvent
                // needs frameWindow.
                if (this.frameWindow != null)
                {
                    this.UnregisterEvent();
                    this.frameWindow = null;
                }

                // Runs only on the managed path, after every part has been released.
                HclApp.Instance.RemoveFrame(this);
            }
            // Set whether or not disposing was true, so any later call returns at once.
            this.disposed = true;
        }

        #region FrameWindow 이벤트

        private void frameWindow_Loaded(object sender, EventArgs e)
        {
            // The handler works only for a FrameWindow sender and returns otherwise.
            var window = sender as FrameWindow;
            if (window == null)
            {
                return;
            }

            // The startup mutex is released once the first frame has loaded; later frames see it
            // as null and skip this.
            if (HclAppMain.FrameMutex != null)
            {
                HclAppMain.FrameMutex.ReleaseMutex();
                HclAppMain.FrameMutex.Dispose();
                HclAppMain.FrameMutex = null;
            }

            // Plugin registration and the workspace changes need the native proxy. The status
            // progress bar is created here and enabled later by the Loaded-priority call queued in
            // ShowFrame.
            if (this.FrameProxy != null)
            {
                ProgressBarHwndHostWidget.CreateStatusProgressBar(window); 
                RegisterPluginModule();
                // The dictionary workspace item is disabled only when the framework has the
                // TFOffice option.
                DisableTFOfficeWorkspaceItem("IDC_WORKSPACE_Dic");
                window.WorkspaceManager.IsDisableWorkspace("IDC_ChatBot");
            }

            // In the viewer the menu bar fold control is hidden.
            if (HclApp.Instance.IsViewer())
            {
                this.frameWindow.MenuBar.FoldVisibility = false;
            }

            if (!HclApp.Instance.IsViewer())
            {
                // Outside the viewer the toolbox loads the menu bar's default toolbox id.
                this.frameWindow.ToolBoxPanel.LoadCurrent(this.frameWindow.MenuBar.GetDefaultToolBoxId());
            }

            // The toolbar and status bar load their current content once before auto-loading is
            // turned back on below.
            this.frameWindow.ToolBarPanel.LoadCurrent();
            this.frameWindow.StatusBarPanel.LoadCurrent();

            HclAppMain.UpdateSplashProgress(95);

            // Auto-loading of the panels stays off until their first explicit LoadCurrent above,
            // and only then is turned on again.
            if (!HclApp.Instance.IsViewer())
            {
                this.frameWindow.ToolBoxPanel.IsAutoLoad = true;
            }
            this.frameWindow.ToolBarPanel.IsAutoLoad = true;
            this.frameWindow.StatusBarPanel.IsAutoLoad = true;

            // FrameLoaded must be true before the view is shown; InitFrameLayout keeps the view
            // hidden while it is false.
            this.FrameLoaded = true;
            
            // Layout is brought up to date before the toolbox is refreshed and the view is made
            // visible.
            FrameWindow.UpdateLayout();

            // Picks the menu tabs for the current selection; it does nothing before a document is
            // attached.
            UpdateToolBox();
            // This undoes the Hidden state that InitFrameLayout set while FrameLoaded was false.
            if (this.frameWindow != null && this.frameWindow.View != null && this.frameWindow.View.Visibility != Visibility.Visible)
            {
                this.frameWindow.View.Visibility = Visibility.Visible;
            }

            if (this.frameWindow != null && this.frameWindow.WorkspaceManager != null)
            {
                // Saved workspaces are restored only after the view is visible.
                this.frameWindow.WorkspaceManager.LoadSerializedWorkspace();
            }


            this.touchKeyboardManager = TouchKeyboardManager.GetInstance();
            if (this.touchKeyboardManager.FrameworkInputPane != null)
            {
                // The handler is advised with this window's handle, and the returned cookie is
                // kept for the Unadvise call in Closed.
                this.handler = new FrameworkInputPaneHandler();
                ((IFrameworkInputPane)this.touchKeyboardManager.FrameworkInputPane).AdviseWithHWND(GetWindowHandle(), this.handler, out this.dwTouchKeyboardCookie);
            }
        }

        private void frameWindow_Closing(object sender, CancelEventArgs e)
        {

            // Ending preview is tried first; when that succeeds the close is cancelled, so the
            // first close request in preview only leaves preview and a second one closes the
            // window.
            if (EndPreview())
            {
                e.Cancel = true;
                return;
            }

            // With no document attached, only the save option is reset and the close goes ahead.
            if (FrameProxy != null && DocProxy != null)
            {
                 // An OLE client closes its in-place item before the native closing check.
                 if (frameWindow.IsOleClient)
                {
                    FrameProxy.OleCloseInplaceItem();
                }

                if (HclApp.Instance != null)
                {
                    // Whether this is the last visible window is decided now, while the window
                    // still counts as visible, and used later by the Closed handler.
                    IsOnlyVisibleWindow = HclApp.Instance.CheckOnlyVisibleWindow(this);
                }

                // The native side decides whether closing may go on under the stored save option;
                // only on success is the file lock released, otherwise the close is cancelled.
                if (FrameProxy.OnClosingFrame((int)SaveOption))
                {
                    // The path is read while DocProxy is still set and passed to both unlock
                    // calls.
                    string OldPath = GetDocumentFullName();
                    NetfficeUtil.FileUnlock(HclApp.ControlEngine, OldPath);
                    HclApp.ControlEngine.VfsManager.UnLockFile(OldPath);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            // The save option is reset after every closing attempt, so an option passed to
            // CloseFrame applies to one close only.
            SaveOption = 0;
        }

        private void frameWindow_Closed(object sender, EventArgs e)
        {
            // A cookie of zero means the touch keyboard pane was never advised in Loaded, so there
            // is nothing to unadvise.
            if (this.dwTouchKeyboardCookie != 0 && this.touchKeyboardManager.FrameworkInputPane != null)
            {
                ((IFrameworkInputPane)this.touchKeyboardManager.FrameworkInputPane).Unadvise(this.dwTouchKeyboardCookie);
            }

            // Read by CloseFrame(int) to report that the close completed.
            this.FrameClosed = true;

            if (this.FrameProxy != null)
            {
                // The native module is unregistered before Dispose sets FrameProxy to null.
                this.FrameProxy.UnRegisterXllActionModule();
            }

            // The document name must be read before Dispose, which clears DocProxy; after that
            // GetDocumentFullName returns null.
            string OldPath = GetDocumentFullName();

            this.Dispose();
            // Runs after Dispose with the path captured before it; when no document was attached
            // the path is null.
            HclApp.ControlEngine.VfsManager.CloseFile(OldPath);
            // IsOnlyVisibleWindow is set in Closing, so the application exits only when this was
            // the last visible frame.
            if ((this.IsOnlyVisibleWindow) && (HclApp.Instance != null))
            {
                // Exit follows only after this frame has disposed itself.
                HclApp.Instance.Exit();
            }
        }

        /// <summary>
        /// Activation is passed to the native frame as true; AlreadyActivated does the same and
        /// Deactivated passes false.
        /// </summary>
        private void frameWindow_Activated(object sender, EventArgs e)
        {
            if (this.FrameProxy != null)
            {
                this.FrameProxy.OnActivate(true);
            }
        }

        private void frameWindow_AlreadyActivated(object sender, EventArgs e)
        {
            if (FrameProxy != null)
            {
                FrameProxy.OnActivate(true);
            }
        }

        private void frameWindow_Deactivated(object sender, EventArgs e)
        {
            if (this.FrameProxy != null)
            {
                this.FrameProxy.OnActivate(false);
            }
        }

        private void frameWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Without a native frame, keys are left to the window and the status bar is not
            // refreshed.
            if (this.FrameProxy == null)
            {
                return;
            }

            // When the document turns shortcuts off, the handler returns before any routing and
            // before the status bar refresh.
            if (this.DocProxy != null)
            {
                if (!this.DocProxy.IsEnableShortCut())
                {
                    return;
                }
            }

            // bInvoked decides whether frame shortcut routing is skipped below.
            bool bInvoked = false;
            string invokedKey = "";
            // For example, Ctrl+B gives "b" and Ctrl+Shift+B gives "B". Ctrl+F5 gives "f5", which
            // has two characters and so is never checked as a single key. Any other modifier
            // combination leaves the string empty.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control && !e.GetRealKey().IsModifierKey())
            {
                invokedKey = e.GetRealKey().ToString().ToLower();
            }
            else if (e.KeyboardDevice.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift) && !e.GetRealKey().IsModifierKey())
            {
                invokedKey = e.GetRealKey().ToString().ToUpper();
            }

            // A single-character Ctrl or Ctrl+Shift key registered with the document counts as
            // invoked and skips frame shortcut routing; the case of the letter (lower for Ctrl,
            // upper for Ctrl+Shift) tells the two apart. DocProxy is not null-checked here.
            if ((invokedKey.Length == 1) && DocProxy.IsExistInvokeKey(invokedKey)) //single key
            {
                bInvoked = true;
            }

            if (!bInvoked)
            { 
                // Shortcut mode order: the launcher when shown, then the active layout, then a
                // view-host source. In normal layout the object-workspace shortcuts come first,
                // and editing or sheet-tab shortcuts apply only when the active view has focus.
                if ((FrameWindow.Launcher != null) && frameWindow.Launcher.IsShow())
                {
                    // The launcher, when shown, takes every shortcut in its own mode. Comparing
                    // with true counts any other result as unhandled.
                    e.Handled = frameWindow.ProcessShortCut(e, ShortCutMode.FusionNew, false) == true;
                }
                else if (layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.NormalLayout)
                {
                    // Object workspace shortcuts are tried first. Edit or sheet tab shortcuts are
                    // tried only when those did not handle the key and the active view has focus.
                    e.Handled = frameWindow.ProcessShortCut(e, ShortCutMode.ObjectWorkspace, true) == true;
                    if (!e.Handled)
                    {
                        if (this.FrameProxy.IsActiveViewFocused())
                        {
                            // The native frame reports the current shortcut mode as an int, which
                            // is compared with the sheet tab value of the enum.
                            if (this.FrameProxy.GetShortCutMode() == (int)ShortCutMode.SheetTab)
                            {
                                e.Handled = frameWindow.ProcessShortCut(e, ShortCutMode.SheetTab, false) == true;
                            }
                            else
                            {
                                e.Handled = frameWindow.ProcessShortCut(e, ShortCutMode.Edit, false) == true;
                            }
                        }
                    }
                }
                else if (layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.PreviewLayout)
                {
                    // In preview only the preview shortcut set applies.
                    e.Handled = frameWindow.ProcessShortCut(e, ShortCutMode.Preview, false) == true;
                }
                else if (e.Source is HclViewHost)
                {
                    e.Handled = frameWindow.ProcessShortCut(e, ShortCutMode.ObjectWorkspace, true) == true;
                }
            }

            // The refresh is queued after every key that gets this far, handled or not.
            if (this.frameWindow != null && this.frameWindow.StatusBarPanel != null)
            {
                // The status bar refresh is queued at SystemIdle so it reads state after the key
                // has been fully processed; the frame is checked again because it may be disposed
                // by then.
                this.frameWindow.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (this.frameWindow != null && this.frameWindow.StatusBarPanel != null)
                    {
                        this.frameWindow.StatusBarPanel.Update();
                    }
                }), DispatcherPriority.SystemIdle);
            }
        }

        private void frameWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The native frame is told the new size only when a dimension changed, truncated to
            // whole units, so a width of 1024.7 is sent as 1024. LayoutUpdated is sent on every
            // event.
            if (this.FrameProxy != null)
            {
                if (e.WidthChanged || e.HeightChanged)
                {
                    this.FrameProxy.OnSizeChanged((int)e.NewSize.Width, (int)e.NewSize.Height);
                }

                this.FrameProxy.LayoutUpdated();
            }

            // The smart tag control is repositioned after both resize and move.
            if (HclApp.Instance.SmartTag != null)
            {
                HclApp.Instance.SmartTag.UpdateCtrl();
            }
        }

        private void frameWindow_LocationChanged(object sender, EventArgs e)
        {
            if (HclApp.Instance.SmartTag != null)
            {
                HclApp.Instance.SmartTag.UpdateCtrl();
            }
        }

        /// <summary>
        /// A second instance posts UM_FILE_OPEN with its thread id (0 when it had no files); the
        /// command line it left in shared memory is opened here.
        /// </summary>
        private void frameWindow_WindowMessageProc(object sender, WindowMessageEventArgs e)
        {
            if (e.Msg == HclAppMain.UM_FILE_OPEN && HclApp.Instance.AppMain != null)
            {
                // A zero parameter is passed as 0, anything else as its 64-bit value.
                HclApp.Instance.AppMain.OpenFromOtherInstance(e.IParam == IntPtr.Zero ? 0 : e.IParam.ToInt64());
            }
        }

        private void frameWindow_SearchTextChanged(object sender, ItemEventArgs<string> e)
        {
            // The search runs on the dispatcher at Send priority and is skipped once disposed; the
            // parameter set and action are disposed after Execute.
            frameWindow.Dispatcher.BeginInvoke((Action)(() =>
            {
                if (!disposed)
                {
                    // The action is created through CreateAction, so it is bound to this frame's
                    // marker.
                    TalretecAction pAction = this.CreateAction(34263);
                    TalretecParameterSet pSet = new TalretecParameterSet(1309);
                    // Defaults are loaded first, so every parameter not set in the next three
                    // lines keeps its default value.
                    pAction.GetDefault(pSet);
                    pSet.SetInt(16401, 5, 0);
                    pSet.SetInt(16419, 5, 1);
                    pSet.SetString(16385, e.EventData);
                    pAction.Execute(pSet);
                    pSet.Dispose();
                    pAction.Dispose();

                    // Focus returns to the quick search edit after the search has run.
                    FrameWindow.MoveFocusQuickSearchEdit();
                }
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// After the tab change reaches the native frame, focus goes back to the equation edit, but
        /// only when a document is in edit mode outside the cell and the extended equation view
        /// exists and is expanded.
        /// </summary>
        private void frameWindow_MenuTabChanged(object sender, EventArgs e)
        {
            if (this.FrameProxy != null)
            {
                this.FrameProxy.OnMenuTabChanged();

                if (this.DocProxy != null)
                {
                    if (this.DocProxy.IsEditing())
                    {
                        if (!this.DocProxy.IsEditingInCell())
                        {
                            if (this.layoutManager.HclNormalLayout.EqView != null)
                            {
                                if (this.layoutManager.HclNormalLayout.EqView.EqEditExt != null)
                                {
                                    if (this.layoutManager.HclNormalLayout.EqView.Expanded)
                                    {
                                        this.layoutManager.HclNormalLayout.EqView.EqEdit.Focus();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requests to focus the editing view are passed on to the layout manager.
        /// </summary>
        void FrameWindow_FocusedOnEditingView(object sender, RoutedEventArgs e)
        {
            if (this.layoutManager != null)
            {
                this.layoutManager.SetFocus();
            }
        }

        void FrameWindow_Drop(object sender, DragEventArgs e)
        {
            string[] droppedFiles = null;

            // GetData is asked to convert formats, and anything that is not a string array is
            // treated as no files.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                droppedFiles = e.Data.GetData(DataFormats.FileDrop, true) as string[];
            }

            // A drop without file names is ignored.
            if (droppedFiles == null || droppedFiles.Length == 0)
            {
                return;
            }

            // Files are opened in a queued call at Send priority, so the drop event finishes
            // before DropFiles runs.
            FrameWindow.Dispatcher.BeginInvoke(DispatcherPriority.Send, (Action)(() =>
            {
                HclDropFile.DropFiles(this, droppedFiles);
            }));
        }

        /// <summary>
        /// The window asks for a menu tab refresh; this reruns the selection-based toolbox update.
        /// </summary>
        private void FrameWindow_UpdateMenuTabRequested(object sender, EventArgs e)
        {
            UpdateToolBox();
        }

        /// <summary>
        /// When the frame manager's UX XML changes, the caption and toolbox are rebuilt for the
        /// current document.
        /// </summary>
        private void FrameManager_UxXmlChanged(object sender, EventArgs e)
        {
            UpdateCaption();
            UpdateToolBox();
        }

        /// <summary>
        /// ShowFrame does not set up the layout while the launcher is shown, so it is done here at
        /// Background priority once the launcher closes, followed by a layout update with -1 and a
        /// caption refresh.
        /// </summary>
        private void FrameWindow_Launcher_Closed(object sender, EventArgs e)
        {
            frameWindow.Dispatcher.BeginInvoke((Action)(() =>
            {
                InitFrameLayout();
                UpdateLayout(-1);
                UpdateCaption();
            }), DispatcherPriority.Background);
        }

        private void FrameWindow_Launcher_Shown(object sender, EventArgs e)
        {
            bool bOpenLauncher = true;

            // The flag defaults to true when the property is absent; only a stored false switches
            // the launcher body to the contents download panel.
            HclApp.Instance.AppProperty.GetProperty(HclAppProperty.Key.FIRSTEXEC_CELLS, ref bOpenLauncher);
            if (!bOpenLauncher)
            {
                if (FrameWindow.Launcher != null)
                {
                    FrameWindow.Launcher.SetBodyPanel(LauncherBodyType.ContentsDownload);
                }
            }
        }

        private void FrameWindow_ActiveOleInPlaceChanged(object sender, ItemEventArgs<bool> active)
        {
            // When an OLE in-place item becomes active, the current view is detached from the
            // frame and handed to the in-place host; when it deactivates, the view is put back
            // only if the frame has no view yet.
            if (active.EventData == true)
            {
                // The view is taken from the window before being handed to the in-place host, so
                // it is never held by both at once.
                var view = frameWindow.View;
                frameWindow.View = null;
                FrameWindow.SetOleInPlaceUIElement(active.EventData, view);
                view.Visibility = Visibility.Visible;
                // The toolbar is refreshed for the in-place state.
                FrameWindow.ToolBarPanel.Update();
            }
            else
            {
                var view = FrameWindow.GetOleInPlaceUIElement();
                FrameWindow.SetOleInPlaceUIElement(active.EventData, null);
                // The view is put back only when the frame has no view of its own yet.
                if (FrameWindow.View == null && view != null)
                {
                    FrameWindow.View = view;
                }
            }
        }

        #endregion FrameWindow 이벤트

        #region IHclFrameSiteCli 멤버

        /// <summary>
        /// Idle processing is passed to the native frame while it exists.
        /// </summary>
        public void OnIdle()
        {
            if (this.FrameProxy != null)
            {
                this.FrameProxy.OnIdle();
            }
        }

        #endregion

        #region 공개 메서드

        /// <summary>
        /// Layout setup and the caption refresh run even when hiding; showing or hiding itself is
        /// skipped once the frame is disposed.
        /// </summary>
        public void ShowFrame(bool isShow)
        {
            if (this.frameWindow == null)
            {
                return;
            }

            // While the launcher is showing, the normal layout is not set up; the launcher Closed
            // handler does it instead.
            if (FrameWindow.Launcher == null || !frameWindow.Launcher.IsShow())
            {
                this.InitFrameLayout();
            }

            // Does nothing until a document is attached; otherwise it reflects the launcher or the
            // document.
            UpdateCaption();

            if (!disposed)
            {
                if (isShow == true)
                {
                    // The splash reaches 100 immediately before the window is shown.
                    HclAppMain.UpdateSplashProgress(100);
                    frameWindow.Show();
                    if (this.frameWindow != null)
                    {
                        // The progress bar is enabled at Loaded priority, after Show has produced
                        // the window; the frame may have been disposed by then.
                        this.frameWindow.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            if (this.frameWindow != null)
                            {
                                ProgressBarHwndHostWidget.EnableStatusProgressBar(this.frameWindow, true);
                            }
                        }), DispatcherPriority.Loaded);
                    }
                }
                else
                {
                    frameWindow.Hide();
                }
            }
        }

        /// <summary>
        /// Returns the native result, or -1 when there is no frame proxy. The document proxy is
        /// fetched only when none is held yet, so later calls keep the first one.
        /// </summary>
        public int NewDocument(bool IsOpenFromOtherInstance = false)
        {
            if (this.FrameProxy != null)
            {
                // The bool is sent to the native side as 1 or 0.
                int ret = this.FrameProxy.NewDocument(IsOpenFromOtherInstance ? 1 : 0);
                
                if (this.DocProxy == null)
                {
                    this.DocProxy = this.FrameProxy.GetDocProxy();
                }

                return ret;
            }
            return -1;
        }

        /// <summary>
        /// Returns false without both proxies. An edit in progress must end first. On a successful
        /// save the document's current full name is uploaded through the virtual file system.
        /// </summary>
        public bool SaveDocument(uint saveattr, string path = null, HclDef.HclFileType fileType = HclDef.HclFileType.NONE)
        {
            if (this.FrameProxy == null || DocProxy == null)
            {
                return false;
            }

            // If the edit cannot be ended, the user is warned, focus returns to the editing view,
            // and nothing is saved.
            if (DocProxy.IsEditingMode() && !DocProxy.EndEditMode(true))
            {
                var msg = HclDlgApp.ControlEngine.StringManager.GetFormatString("SSERROR_FILE_OPEN_DENIED_WHILE_EDITING", ContainerType.Document);
                HclDlgApp.ControlEngine.Framework.WarningMessage(msg);
                FrameWindow.FocusEditingView();
                return false;
            }

            // The file type enum is sent as its int value, together with the save attribute flags.
            bool result = this.FrameProxy.SaveDocument(path, (int)fileType, saveattr);

            if (result)
            {
                // The name is read after the save, so it is whatever the document reports at that
                // point.
                HclApp.ControlEngine.VfsManager.UploadFile(GetDocumentFullName());
            }
            return result;
        }

        public bool CloseDocument()
        {
            if (this.FrameProxy == null)
            {
                return false;
            }
            // The name is captured before closing; it is unlocked and closed in the file system
            // only when the native close succeeds.
            string fullName = GetDocumentFullName();
            if (this.FrameProxy.CloseDocument())
            {
                NetfficeUtil.FileUnlock(HclApp.ControlEngine, fullName);
                HclApp.ControlEngine.VfsManager.CloseFile(fullName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The option is stored for the Closing handler and then the window is asked to close;
        /// DoNotSave is the default.
        /// </summary>
        public void CloseFrame(HclDef.FrameSaveOption option = HclDef.FrameSaveOption.DoNotSave)
        {
            this.SaveOption = option;

            FrameWindow.Close();
        }

        /// <summary>
        /// A document counts as attached once NewDocument has fetched the document proxy.
        /// </summary>
        public bool IsAttachDocument()
        {
            if (this.DocProxy == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This and the next two getters return null until a document is attached and otherwise
        /// forward to the document proxy.
        /// </summary>
        public string  GetDocumentPath()
        {
            if (this.DocProxy == null)
            {
                return null;
            }
            return this.DocProxy.GetDocumentPath();
        }

        public string GetDocumentTitle()
        {
            if (this.DocProxy == null)
            {
                return null;
            }
            return this.DocProxy.GetDocumentTitle();
        }

        public string GetDocumentFullName()
        {
            if (this.DocProxy == null)
            {
                return null;
            }
            return this.DocProxy.GetDocumentFullName();
        }

        #endregion

        #region SplashBorder / RootBorder 관련

        private void InitFrameLayout()
        {
            // The normal layout is attached only once, when the frame has no view yet.
            if (this.layoutManager != null && this.frameWindow.View == null)
            {
                layoutManager.SetActiveLayout(HclDef.FrameLayout.NormalLayout);
                frameWindow.View = layoutManager.GetLayout(HclDef.FrameLayout.NormalLayout);

                if (!FrameLoaded)
                {
                    this.frameWindow.View.Visibility = Visibility.Hidden;
                }

                if (this.DocProxy != null)
                {
                    // Selection is initialised only when a document is already attached.
                    this.DocProxy.InitSelection();
                }

                // Native memory is cleared after the normal layout is attached.
                HclApp.Instance.ClearNativeMemory(true);
            }
        }

        public void SetActiveLayout(int layoutType)
        {
            // Nothing happens when the requested layout is already active, so the menu tabs and
            // tool area state saved in ChangeFrameLayout are not overwritten.
            if ((this.layoutManager != null) && (this.layoutManager.GetActiveLayoutType() != (HclDef.FrameLayout)layoutType))
            {
                this.layoutManager.SetActiveLayout((HclDef.FrameLayout)layoutType);
                // The window's view is swapped for the layout that was just made active.
                this.FrameWindow.View = this.layoutManager.GetLayout((HclDef.FrameLayout)layoutType);

                // Toolbars, menu tabs, status bar and workspaces are then adjusted for the new
                // layout, and activation is sent to the native frame again.
                ChangeFrameLayout((HclDef.FrameLayout)layoutType);
                FrameProxy.OnActivate(true);

                if (layoutType == (int)HclDef.FrameLayout.PreviewLayout)
                {
                    // In preview, focus is set at Render priority, once the new view has been
                    // placed.
                    this.FrameWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, (Action)(() =>
                    {
                        this.LayoutManager.SetFocus();
                    }));
                }
            }
        }

        /// <summary>
        /// Reports false when there is no layout manager, for example after Dispose.
        /// </summary>
        public bool IsPreview()
        {
            if (layoutManager == null)
            {
                return false;
            }

            if (layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.PreviewLayout)
            {
                return true;
            }

            return false;
        }

        public bool EndPreview()
        {
            if (layoutManager == null)
            {
                return false;
            }

            if (layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.PreviewLayout)
            {
                // Preview is ended by running command 53314; the return value reports whether the
                // actor ran, and frameWindow_Closing uses it to cancel the close.
                HclCommand cmd = HclApp.CommandManager.GetCommand(53314) as HclCommand;

                if (cmd != null)
                {
                    // Runs the preview-ending command through the actor manager with this frame's
                    // marker.
                    return HclApp.ActorManager.Run(cmd, FrameProxy.GetMarker());
                }
            }

            return false;
        }

        #endregion SplashBorder / RootBorder 관련

        #region ActionBase Interface

        // Action /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public bool ExecuteAction(int actionID)
        {
            // Every action call goes through the shared action manager with this frame's marker,
            // so it acts on this frame's document.
            return HclActionManager.GetInstance().ExecuteAction(FrameProxy.GetMarker(), actionID);
        }

        public bool ExecuteSetAction(int actionID, TalretecParameterSet set)
        {
            return HclActionManager.GetInstance().ExecuteAction(FrameProxy.GetMarker(), actionID, set);
        }

        /// <summary>
        /// Fills the set with the action's defaults and disposes the action; returns false when no
        /// action could be created.
        /// </summary>
        public bool GetDefault(int actionID, TalretecParameterSet set)
        {
            TalretecAction pAction = this.CreateAction(actionID);
            if (pAction == null)
            {
                return false;
            }
            bool result = pAction.GetDefault(set);
            pAction.Dispose();
            return result;
        }

        /// <summary>
        /// The caller owns the returned action and disposes it, as GetDefault and the search
        /// handler do.
        /// </summary>
        public TalretecAction CreateAction(int actionID)
        {
            return HclActionManager.GetInstance().CreateAction(FrameProxy.GetMarker(), actionID);
        }

        public bool IsEnabledAction(int actionID)
        {
            return HclActionManager.GetInstance().IsEnabledAction(FrameProxy.GetMarker(), actionID);
        }

        /// <summary>
        /// Returns false when there is no UI helper, which includes the case with no frame proxy.
        /// </summary>
        public bool IsCheckedAction(int actionID)
        {
            if (GetUIHelper() == null)
            {
                return false;
            }

            return GetUIHelper().IsCheckedAction(actionID);
        }

        public bool HasParam(int actionID)
        {
            // Unlike the other action calls, this one passes no frame marker.
            return HclActionManager.GetInstance().HasParam(actionID);
        }

        // ColorChanger /////////////////////////////////////////////////////////////////////////////////////////////////////////////
        public bool IsChangedColorScheme(TalretecParameterSet colorSchemeSet)
        {
            // Every color scheme set is reported as changed; the set is not inspected.
            return true;
        }

        /// <summary>
        /// Returns IntPtr.Zero when there is no frame proxy or no image manager; otherwise the
        /// image manager draws the item, and hashCode is passed along with the sizes.
        /// </summary>
        public IntPtr GetOwnerDrawItem(int ctrlID, int groupIndex, int itemIndex, int imageWidth, int imageHeight, bool isEnabled, int hashCode = 0)
        {
            if (this.FrameProxy == null)
            {
                return IntPtr.Zero;
            }

            UIImageManager imageManager = FrameProxy.GetUIImageManager();

            if (imageManager != null)
            {
                return imageManager.GetDrawItem(ctrlID, groupIndex, itemIndex, imageWidth, imageHeight, hashCode);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns false when there is no frame proxy or no image manager to ask.
        /// </summary>
        public bool IsResetOwnerDraw(int ctrlID, int groupIndex, int itemIndex, int imageWidth, int imageHeight)
        {
            if (this.FrameProxy == null)
            {
                return false;
            }

            UIImageManager imageManager = FrameProxy.GetUIImageManager();

            if (imageManager != null)
            {
                return imageManager.IsResetOwnerDraw(ctrlID, groupIndex, itemIndex, imageWidth, imageHeight);
            }

            return false;
        }

        /// <summary>
        /// Returns an empty string, never null, when there is no frame proxy or no image manager.
        /// </summary>
        public string GetOwnerDrawItemCaption(int ctrlID, int groupIndex, int itemIndex)
        {
            if (this.FrameProxy == null)
            {
                return string.Empty;
            }

            UIImageManager imageManager = FrameProxy.GetUIImageManager();

            if (imageManager != null)
            {
                return imageManager.GetOwnerDrawItemCaption(ctrlID, groupIndex, itemIndex);
            }

            return string.Empty;
        }
        /// <summary>
        /// Null when no frame proxy exists; IsCheckedAction relies on that.
        /// </summary>
        public UIHelper GetUIHelper()
        {
            if (this.FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetUIHelper();
        }

        /// <summary>
        /// Only keys present in the stored list change their ref parameter, so the caller's values
        /// act as defaults. If the recent manager is not an OfficeRecentManager, nothing changes.
        /// </summary>
        public void GetSavePdfOptions(ref int nRange, ref int nTarget, ref int nQuality, ref int nHiddenSheet, ref int nStartPage, ref int nEndPage)
        {
            var recentManager = HclApp.ControlEngine.RecentManager as OfficeRecentManager;

            if (recentManager != null)
            {
                List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
                // The recent manager fills the list with key and text pairs; for example
                // "StartPage" with "3" sets nStartPage to 3.
                recentManager.GetSaveAsPdfOption(ref list);

                foreach (var data in list)
                {
                    switch (data.Key)
                    {
                        case "Range":
                            // Each value is parsed as short, so text that is not a number or
                            // exceeds the short range throws; HiddenSheet can only set the flag to
                            // 1, never clear it.
                            nRange = short.Parse(data.Value);
                            break;
                        case "StartPage":
                            nStartPage = short.Parse(data.Value);
                            break;
                        case "EndPage":
                            nEndPage = short.Parse(data.Value);
                            break;
                        case "Target":
                            nTarget = short.Parse(data.Value);
                            break;
                        case "HiddenSheet":
                            // The stored text is read as a bool, and "True" in any letter case
                            // sets the flag.
                            if (bool.Parse(data.Value))
                            {
                                nHiddenSheet = 1;
                            }
                            break;
                        case "Quality":
                            nQuality = short.Parse(data.Value);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Focus goes to the active layout through the layout manager, when one exists.
        /// </summary>
        public void SetFocusMainView()
        {
            if (this.layoutManager != null)
            {
                this.layoutManager.SetFocus();
            }
        }

        /// <summary>
        /// Returns false without a frame proxy; otherwise the native frame runs the OLE verb at
        /// that index.
        /// </summary>
        public bool DoVerbOleClient(int index)
        {
            if (FrameProxy == null)
            {
                return false;
            }

            return this.FrameProxy.DoVerbOleClient(index);
        }

        #endregion ActionBase Interface

        #region PlugIn 관련

        /// <summary>
        /// Attaches every window handler except Closed, which was passed to CreateFrame. Launcher
        /// handlers are attached only if the launcher exists at this point.
        /// </summary>
        private void RegisterEvent()
        {
            frameWindow.Loaded += frameWindow_Loaded;
            frameWindow.Activated += frameWindow_Activated;
            frameWindow.AlreadyActivated += frameWindow_AlreadyActivated;
            frameWindow.Deactivated += frameWindow_Deactivated;
            frameWindow.Closing += frameWindow_Closing;
            frameWindow.KeyDown += frameWindow_KeyDown;
            frameWindow.SearchTextChanged += frameWindow_SearchTextChanged;
            frameWindow.SizeChanged += frameWindow_SizeChanged;
            frameWindow.LocationChanged += frameWindow_LocationChanged;
            frameWindow.WindowMessageProc += frameWindow_WindowMessageProc;
            frameWindow.MenuTabChanged += frameWindow_MenuTabChanged;
            frameWindow.FocusedOnEditingView += FrameWindow_FocusedOnEditingView;
            frameWindow.Drop += FrameWindow_Drop;

            frameWindow.MenuTabClosed += FrameWindow_MenuTabClosed;
            frameWindow.UpdateMenuTabRequested += FrameWindow_UpdateMenuTabRequested;
            frameWindow.DocumentClosing += FrameWindow_DocumentClosing;
            frameWindow.WindowMessageClose += FrameWindow_WindowMessageClose;
            frameWindow.PreviewMouseDown += FrameWindow_PreviewMouseDown;
            frameWindow.MouseDown += FrameWindow_MouseDown;
            if (frameWindow.Launcher != null)
            {
                frameWindow.Launcher.Closed += FrameWindow_Launcher_Closed;
                frameWindow.Launcher.Shown += FrameWindow_Launcher_Shown;
            }
            frameWindow.ActiveOleInPlaceChanged += FrameWindow_ActiveOleInPlaceChanged;

            // The frame manager handler needs frameManager, which the constructor sets before
            // calling this method.
            frameManager.UxXmlChanged += FrameManager_UxXmlChanged;
        }

        /// <summary>
        /// Detaches the handlers RegisterEvent attached. It needs frameWindow and frameManager to
        /// be set, so Dispose calls it before dropping the window.
        /// </summary>
        private void UnregisterEvent()
        {
            frameWindow.Loaded -= frameWindow_Loaded;
            frameWindow.Activated -= frameWindow_Activated;
            frameWindow.AlreadyActivated -= frameWindow_AlreadyActivated;
            frameWindow.Closing -= frameWindow_Closing;
            frameWindow.KeyDown -= frameWindow_KeyDown;
            frameWindow.SearchTextChanged -= frameWindow_SearchTextChanged;
            frameWindow.SizeChanged -= frameWindow_SizeChanged;
            frameWindow.LocationChanged -= frameWindow_LocationChanged;
            frameWindow.WindowMessageProc -= frameWindow_WindowMessageProc;
            frameWindow.MenuTabChanged -= frameWindow_MenuTabChanged;
            frameWindow.FocusedOnEditingView -= FrameWindow_FocusedOnEditingView;
            frameWindow.Drop -= FrameWindow_Drop;
            frameWindow.MenuTabClosed -= FrameWindow_MenuTabClosed;
            frameWindow.UpdateMenuTabRequested -= FrameWindow_UpdateMenuTabRequested;
            frameWindow.DocumentClosing -= FrameWindow_DocumentClosing;
            frameWindow.WindowMessageClose -= FrameWindow_WindowMessageClose;
            frameWindow.PreviewMouseDown -= FrameWindow_PreviewMouseDown;
            frameWindow.MouseDown -= FrameWindow_MouseDown;
            if (frameWindow.Launcher != null)
            {
                frameWindow.Launcher.Closed -= FrameWindow_Launcher_Closed;
                frameWindow.Launcher.Shown -= FrameWindow_Launcher_Shown;
            }
            frameWindow.ActiveOleInPlaceChanged -= FrameWindow_ActiveOleInPlaceChanged;
            frameManager.UxXmlChanged -= FrameManager_UxXmlChanged;
        }

        public void RegisterPluginModule()
        {
            // Requires the window, the frame proxy and the automation site; after Dispose the site
            // is null, so the method returns.
            if (this.FrameWindow == null || this.FrameProxy == null || this.frameAutomationSite == null)
            {
                return;
            }

            //////////////////////////////////////////////////////////////////////////
            // HCell 플러그인 모듈은 Instance가 1개이므로
            // 마지막에 생성된 문서에 대한 정보를 가지고 있습니다.

            // 그래서 최초의 한번 또는 MVP 모듈정보가 수정 되었을 때 HCF를 등록해 두었다가
            // 다른 문서가 생성 되면 해당 문서에 모듈을 다시 등록해야 합니다.
            //////////////////////////////////////////////////////////////////////////
            if (this.hasRegisteredPlugin)
            {
                // A repeat call registers again only when the automation site reports that its
                // modify method ran.
                if (!this.frameAutomationSite.IsExecutedModifyMethod)
                {
                    return;
                }
            }

            // Registration applies to the active frame, so this frame is activated for the calls
            // and the previously current frame is activated again afterwards.
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame != this)
            {
                this.Activate();
            }

            // Plugin action modules, the XLL action module and plugin workspace modules are
            // registered in this order; the Closed handler unregisters the XLL module.
            this.FrameProxy.RegisterStartPluginActionModule();
            this.FrameProxy.RegisterXllActionModule();
            this.FrameProxy.RegisterStartPluginWorkspaceModule();

            hclFrame.Activate();
            // Set after the first registration, so the next call is limited by the check above.
            this.hasRegisteredPlugin = true;
        }

        #endregion PlugIn 관련

        #region 다중 LayoutTab 관련

        /// <summary>
        /// Lists the menu tabs for each layout; the help tab exists only in the viewer.
        /// </summary>
        private List<string> GetLayoutTab(HclDef.FrameLayout layoutType)
        {
            // Any other layout gets an empty list.
            List<string> tabs = new List<string>();

            switch (layoutType)
            {
                case HclDef.FrameLayout.NormalLayout:
                    {
                        tabs.Add("IDC_File");
                        tabs.Add("IDC_Edit");
                        tabs.Add("IDC_View");
                        tabs.Add("IDC_Insert");
                        tabs.Add("IDC_Format");
                        tabs.Add("IDC_Equation");
                        tabs.Add("IDC_Data");
                        tabs.Add("IDC_Tool");
                        tabs.Add("IDC_PageLayout");
                        tabs.Add("IDC_Review");

                        if (HclApp.Instance.IsViewer())
                        {
                            tabs.Add("IDC_Help");
                        }

                        break;
                    }
                case HclDef.FrameLayout.PreviewLayout:
                    {
                        tabs.Add("IDC_Preview");
                        break;
                    }
                default:
                    break;
            }

            return tabs;
        }

        private void ChangeFrameLayout(HclDef.FrameLayout layoutType)
        {
            // In the normal layout the viewer shows its own toolbar widget and collapses the
            // preview one, and in every case the toolbar panel is shown.
            if (layoutType == HclDef.FrameLayout.NormalLayout)
            {
                if (HclApp.Instance.IsViewer())
                {
                    foreach (Widget widget in this.frameWindow.ToolBarPanel.Children)
                    {
                        if (widget.Id == "IDC_Viewer_ToolBar")
                        {
                            widget.Visibility = AttrType.Visibility.Show;
                        }
                        else if (widget.Id == "IDC_Preview_ToolBar")
                        {
                            widget.Visibility = AttrType.Visibility.Collapse;
                        }
                    }
                }

                FrameWindow.ShowToolBarPanel(true);
            }
            else
            {
                // In preview, the editor hides the whole toolbar panel, while the viewer keeps the
                // panel and swaps which of the two toolbar widgets is visible.
                if (!HclApp.Instance.IsViewer())
                {
                    FrameWindow.ShowToolBarPanel(false);
                }
                else
                {
                    foreach (Widget widget in this.frameWindow.ToolBarPanel.Children)
                    {
                        if (widget.Id == "IDC_Viewer_ToolBar")
                        {
                            widget.Visibility = AttrType.Visibility.Collapse;
                        }
                        else if (widget.Id == "IDC_Preview_ToolBar")
                        {
                            widget.Visibility = AttrType.Visibility.Show;
                        }
                    }
                }
            }

            List<string> list = new List<string>();
            // The list is looked up in the tabs built in the constructor; a layout with no entry
            // leaves the menu tabs unchanged.
            if (m_LayoutTabs.TryGetValue((int)layoutType, out list))
            {
                if (layoutType == HclDef.FrameLayout.PreviewLayout)
                {
                    // Entering preview keeps the selected and last menu tabs so that returning to
                    // the normal layout can restore them.
                    this.OldSelectedMenuTabId = FrameWindow.SelectedMenuTabId;
                    this.OldLastMenuTabId = FrameWindow.LastMenuTabId;
                    FrameWindow.ShowMenuTabs(list.ToArray(), true);
                    if (!HclApp.Instance.IsViewer())
                    {
                        // Outside the viewer the first toolbox tab is selected; the viewer instead
                        // turns off the tool context menu while in preview.
                        FrameWindow.SelectFirstToolBoxTab();
                    }
                    else
                    {
                        FrameWindow.HasToolContextMenu = false;
                    }
                }
                else
                {
                    // Returning to the normal layout shows its tabs, then restores the saved last
                    // and selected tabs when they were recorded.
                    FrameWindow.ShowMenuTabs(list.ToArray(), true);
                    if (!string.IsNullOrEmpty(this.OldLastMenuTabId))
                    {
                        FrameWindow.LastMenuTabId = this.OldLastMenuTabId;
                    }

                    if (!string.IsNullOrEmpty(this.OldSelectedMenuTabId))
                    {
                        FrameWindow.SelectMenuTab(this.OldSelectedMenuTabId, true, false);
                    }

                    if (HclApp.Instance.IsViewer())
                    {
                        // The viewer turns the tool context menu back on when leaving preview.
                        FrameWindow.HasToolContextMenu = true;
                    }
                }
            }

            if (layoutType == HclDef.FrameLayout.PreviewLayout)
            {
                // Preview hides the status bar and the menu bar's search, fold and close-document
                // controls; the normal layout shows them again.
                this.FrameWindow.StatusBarPanel.Visibility = AttrType.Visibility.Hide;
                FrameWindow.MenuBar.SearchVisibility = false;
                FrameWindow.MenuBar.FoldVisibility = false;
                FrameWindow.MenuBar.CloseDocVisibility = false;

                // Open workspaces are remembered and closed for preview, then reopened by
                // OpenSavedWorkspace in the normal layout.
                if (FrameWindow.WorkspaceManager != null && FrameWindow.WorkspaceManager.IsOpenWorkspaceItem())
                {
                    FrameWindow.WorkspaceManager.SaveOpeningWorkspacesId();
                    FrameWindow.WorkspaceManager.CloseAllWorkspaces();
                }

                // Preview needs the tool area expanded; OldToolAreaExpanded records whether it had
                // to be opened so that leaving preview collapses it again.
                if (!FrameWindow.ToolAreaExpanded)
                {
                    FrameWindow.ToggleToolArea();
                    this.OldToolAreaExpanded = false;
                }
                else
                {
                    this.OldToolAreaExpanded = true;
                }
            }
            else
            {
                this.FrameWindow.StatusBarPanel.Visibility = AttrType.Visibility.Show;
                FrameWindow.MenuBar.SearchVisibility = true;
                FrameWindow.MenuBar.FoldVisibility = true;
                FrameWindow.MenuBar.CloseDocVisibility = true;

                if (FrameWindow.WorkspaceManager != null)
                {
                    // Workspaces saved when preview began are reopened here.
                    FrameWindow.WorkspaceManager.OpenSavedWorkspace();
                }

                // For example, if the tool area was collapsed before preview, preview expands it
                // and records false, so this toggle collapses it again.
                if (!this.OldToolAreaExpanded)
                {
                    FrameWindow.ToggleToolArea();
                }
            }
        }

        /// <summary>
        /// Returns null when the command is missing, when the actor it creates is not a workspace
        /// view actor, or when no workspace has that actor's id.
        /// </summary>
        private WorkspaceItem GetWorkspaceItem(int nID)
        {
            HclCommand cmd = HclApp.CommandManager.GetCommand(nID) as HclCommand;

            if (cmd != null)
            {
                // The actor is created with this frame's marker, not run, only to read its
                // workspace id.
                HclWorkspaceViewActor actor = HclApp.ActorManager.Create(cmd, FrameProxy.GetMarker()) as HclWorkspaceViewActor;
                if (actor != null)
                {
                    return FrameWindow.WorkspaceManager.Find(actor.WorkspaceId) as WorkspaceItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Only applies when the framework has the TFOffice option; the workspace item is then
        /// searched in depth and disabled if found.
        /// </summary>
        private void DisableTFOfficeWorkspaceItem(string workSpaceControlId)
        {
            if (this.frameWindow.Engine.Framework.IsOption("TFOffice"))
            {
                WorkspaceItem workspaceItem = FrameWindow.WorkspaceManager.Find(workSpaceControlId, true) as WorkspaceItem;

                if (workspaceItem != null)
                {
                    workspaceItem.IsEnabled = false;
                }
            }
        }

        #endregion 다중 LayoutTab 관련

        #region Frame 제어 관련

        public IntPtr GetWindowHandle()
        {
            // Returns the window handle; the true argument is passed to the window as it stands.
            return FrameWindow.GetWindowHandle(true);
        }

        public void Activate()
        {
            FrameWindow.Activate();
        }

        public bool CloseFrame(int option)
        {
            CloseFrame((HclDef.FrameSaveOption)option);
            // FrameClosed is set only in the Closed handler, so this returns false when the close
            // was cancelled.
            return this.FrameClosed;
        }

        public bool ShowWindow(bool bShow)
        {
            // The visibility before the change is returned, not after.
            bool visible = IsWindowVisible();
            this.ShowFrame(bShow);
            return visible;
        }

        public bool IsWindowVisible()
        {
            return FrameWindow.IsVisible();
        }

        /// <summary>
        /// Showing restores the previous window state after Show; hiding minimizes before hiding.
        /// It always returns true.
        /// </summary>
        public bool SetShowFrameInPlaceActive(bool show)
        {
            if (show == true)
            {
                FrameWindow.Show();
                FrameWindow.RestoreState();
            }
            else
            {
                FrameWindow.Minimize();
                FrameWindow.Hide();
            }
            return true;
        }

        public void SetWindowState(int state)
        {
            // The int follows the WPF WindowState values: 0 normal, 1 minimized, 2 maximized.
            FrameWindow.WindowState = (WindowState)state;
        }

        public int GetWindowState()
        {
            return (int)FrameWindow.WindowState;
        }

        /// <summary>
        /// Takes the view area size from the layout manager.
        /// </summary>
        public Size GetViewAreaSize()
        {
            return this.layoutManager.GetViewAreaSize();
        }

        public void ArrangeWindow(int type)
        {
            // Does nothing when no control engine exists.
            Engine engine = HclApp.ControlEngine;

            if (engine != null)
            {
                switch (type)
                {
                    // The command ids select the arrangement: vertical tile (1), horizontal tile
                    // (0), cascade, or minimize all; any other id does nothing.
                    case 23346:     //수직 나누기
                        engine.FrameSite.WindowAlignTile(1);
                        break;
                    case 23347:     //수평 나누기
                        engine.FrameSite.WindowAlignTile(0);
                        break;
                    case 23348:     //계단식 정렬
                        engine.FrameSite.WindowAlignCascade();
                        break;
                    case 23349:     //바닥에 정렬
                        engine.FrameSite.WindowMinimizeAll();
                        break;
                }
            }
        }

        public bool OpenDocument(uint openattr = 0)
        {
            // Opens through the file manager with this frame; the third argument is false.
            return HclFileManager.Instance.OpenDocument(this, openattr, false);
        }

        /// <summary>
        /// Passes the path, open type, attributes and an optional argument to the file manager for
        /// this frame.
        /// </summary>
        public bool OpenDocument(string path, uint opentype, uint openattr, string arg = null)
        {
            return HclFileManager.Instance.OpenDocument(this, path, opentype, openattr, arg);
        }

        public bool GetOpenFilename(ref List<string> pathList, ref uint openAttr, string fileFilter, int filterIndex, string dialogTitle, bool allowMultiSelect)
        {
            // The dialog is owned by this window's handle and receives this frame's marker.
            return HclFileDialogManager.GetOpenFilename(ref pathList, ref openAttr, FrameProxy.GetMarker(), this.FrameWindow.GetWindowHandle(true), fileFilter, filterIndex, dialogTitle, allowMultiSelect);
        }

        public bool GetSaveAsFilename(ref string path, ref uint saveAttr, ref int filterIndex, string initialFileName, string fileFilter, string dialogTitle)
        {
            // The save dialog is owned by this window's handle and receives this frame's marker;
            // path, attributes and filter index come back through the ref parameters.
            return HclFileDialogManager.GetSaveAsFilename(ref path, ref saveAttr, ref filterIndex, FrameProxy.GetMarker(), this.FrameWindow.GetWindowHandle(true), initialFileName, fileFilter, dialogTitle);
        }

        /// <summary>
        /// Full screen is set only when it is off; both calls always return true.
        /// </summary>
        public bool StartFullScreen()
        {
            if (!this.frameWindow.IsFullScreen)
            {
                frameWindow.IsFullScreen = true;
            }

            return true;
        }

        public bool EndFullScreen()
        {
            if (frameWindow.IsFullScreen)
            {
                frameWindow.IsFullScreen = false;
            }

            return true;
        }

        public bool IsFullScreen()
        {
            return frameWindow.IsFullScreen;
        }

        /// <summary>
        /// Both view switches act on the sheet tab view of the normal layout.
        /// </summary>
        public void SetHclView()
        {
            this.layoutManager.HclNormalLayout.SheetTabView.SetHclView();
        }

        public void SetPageLayoutView()
        {
            this.layoutManager.HclNormalLayout.SheetTabView.SetPageLayoutView();
        }

        public void GetCurSkinName(ref string skinName)
        {
            // The skin name comes from the application path manager.
            skinName = HclApp.PathManager.SkinName;
        }

        /// <summary>
        /// Split changes apply only while the normal layout is active; in preview they are ignored.
        /// </summary>
        public void SetSplitPos(int x, int y)
        {
            if ((this.layoutManager != null) && (this.layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.NormalLayout))
            {
                this.layoutManager.HclNormalLayout.SheetTabView.SetSplitPos(x, y);
            }
        }

        public void NeedsRecoverSplitHorz(int height)
        {
            if ((this.layoutManager != null) && (this.layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.NormalLayout))
            {
                this.layoutManager.HclNormalLayout.SheetTabView.NeedsRecoverSplitHorz(height);
            }
        }
        
        public void NeedsRecoverSplitVert(int width)
        {
            if ((this.layoutManager != null) && (this.layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.NormalLayout))
            {
                this.layoutManager.HclNormalLayout.SheetTabView.NeedsRecoverSplitVert(width);
            }
        }

        #endregion Frame 제어 관련

        #region EqBar 제어 관련

        public int GetEqBarHeight()
        {
            if (this.LayoutManager != null && this.LayoutManager.HclNormalLayout != null)
            {
                return this.LayoutManager.HclNormalLayout.EqBarHeight;
            }

            return 0;
        }

        public int GetEqBarVisibleLines()
        {
            if (this.LayoutManager != null && this.LayoutManager.HclNormalLayout != null)
            {
                return this.LayoutManager.HclNormalLayout.EqBarVisibleLines;
            }

            return 1;
        }

        /// <summary>
        /// The new line count is dropped when there is no normal layout.
        /// </summary>
        public void SetEqBarVisibleLines(int nLines)
        {
            if (this.LayoutManager != null && this.LayoutManager.HclNormalLayout != null)
            {
                this.LayoutManager.HclNormalLayout.EqBarVisibleLines = nLines;
            }
        }

        /// <summary>
        /// The text is written only when the layout, the equation view and its defined-name combo
        /// all exist.
        /// </summary>
        public void SetNameDefineText(string lpszText)
        {
            if (this.LayoutManager != null && this.LayoutManager.HclNormalLayout != null && this.LayoutManager.HclNormalLayout.EqView != null && this.LayoutManager.HclNormalLayout.EqView.DefinedNameCombo != null)
            {
                this.LayoutManager.HclNormalLayout.EqView.DefinedNameCombo.Text = lpszText;
            }
        }

        public int GetEqResizerHeight()
        {
            int height = 0;

            if (this.LayoutManager != null)
            {
                if (this.LayoutManager.HclNormalLayout != null)
                {
                    height = this.LayoutManager.HclNormalLayout.EqResizerHeight;
                }
            }

            return height;
        }

        #endregion EqBar 제어 관련

        #region StatusBar 제어 관련

        /// <summary>
        /// Normal layout writes to the description item and preview writes to the preview info
        /// item. In any other layout nothing is written. Only the description item collapses when
        /// the text is empty.
        /// </summary>
        public void SetStatusBarText(string text)
        {
            ITalretecView view = null;

            if (this.layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.NormalLayout)
            {
                view = this.FrameWindow.StatusBarPanel.Find("StatusBarDescription", true);
                if (view != null)
                {
                    // The description item collapses when the text is null or empty, so an empty
                    // message takes no space.
                    view.Visibility = (string.IsNullOrEmpty(text) == true ? AttrType.Visibility.Collapse : AttrType.Visibility.Show);
                }
            }
            else if (this.layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.PreviewLayout)
            {
                view = this.FrameWindow.StatusBarPanel.Find("StatusBarPreviewInfo", true);
            }

            if (view != null)
            {
                // Text is set only when the found item supports text.
                ITalretecTextable textItem = view as ITalretecTextable;
                if (textItem != null)
                {
                    textItem.Text = text;
                }
            }
        }

        /// <summary>
        /// Reads from the same item that SetStatusBarText writes for the active layout.
        /// </summary>
        public string GetStatusBarText()
        {
            ITalretecView view = null;

            if (this.layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.NormalLayout)
            {
                view = this.FrameWindow.StatusBarPanel.Find("StatusBarDescription", true);
            }
            else if (this.layoutManager.GetActiveLayoutType() == HclDef.FrameLayout.PreviewLayout)
            {
                view = this.FrameWindow.StatusBarPanel.Find("StatusBarPreviewInfo", true);
            }

            if (view != null)
            {
                ITalretecTextable textItem = view as ITalretecTextable;
                if (textItem != null)
                {
                    return textItem.Text;
                }
            }

            // An empty string is returned when no item matches the active layout or it holds no
            // text.
            return "";
        }

        #endregion StatusBar 제어 관련

        #region StatusProgressBar 제어 관련

        /// <summary>
        /// Returns an empty string, not null, when there is no window.
        /// </summary>
        public string GetFrameId()
        {
            if (FrameWindow == null)
            {
                return string.Empty;
            }
            return FrameWindow.Id;
        }

        /// <summary>
        /// Does nothing once the window reference has been cleared.
        /// </summary>
        public void EnableStatusProgressBar(bool enabled)
        {
            if (this.frameWindow != null)
            {
                ProgressBarHwndHostWidget.EnableStatusProgressBar(this.frameWindow, enabled);
            }
        }

        /// <summary>
        /// Passes the value and text to the status progress bar of this window.
        /// </summary>
        public void ProgressStatus(int value, string text)
        {
            ProgressBarHwndHostWidget.ProgressStatus(FrameWindow, value, text);
        }

        #endregion StatusProgressBar 제어 관련

        #region 이벤트

        #region Caption / Layout

        /// <summary>
        /// Does nothing until a document is attached. While the launcher is shown the window gets
        /// the application caption and task title; otherwise the file manager builds the caption
        /// from the document.
        /// </summary>
        public void UpdateCaption()
        {
            if (DocProxy == null)
            {
                return;
            }

            if (FrameWindow.Launcher != null && FrameWindow.Launcher.IsShow())
            {
                FrameWindow.Title = HclApp.Instance.Caption;
                FrameWindow.AppTitle = HclApp.StringManager.GetString("IDS_TaskTitle", false);
            }
            else
            {
                string title = DocProxy.GetDocumentTitle();
                string path = DocProxy.GetDocumentPath();

                // The flags are read-only, more than one sheet selected, and XLS compatibility;
                // for example two selected sheets make the second flag true.
                HclFileManager.Instance.SetFrameCaption(this, title, path, DocProxy.IsReadOnlyFile(), DocProxy.GetSelectedSheets() > 1, DocProxy.IsXlsCompatible());
            }
        }

        /// <summary>
        /// The layout manager updates first, then the native frame is told the layout changed.
        /// </summary>
        public void UpdateLayout(int layoutType)
        {
            if (this.layoutManager != null)
            {
                this.layoutManager.UpdateLayout(layoutType);
            }

            if (FrameProxy != null)
            {
                FrameProxy.LayoutUpdated();
            }
        }

        #endregion Caption / Layout

        #region WorkSpace / Task

        /// <summary>
        /// For the three command ids, the command is run with this frame's marker and the method
        /// returns. If the command is not found, the case breaks and falls through to the generic
        /// workspace lookup below.
        /// </summary>
        public void ShowWorkSpace(int nID, bool show)
        {
            switch (nID)
            {
                // These workspace ids are toggled by running their command, so the show flag is
                // ignored for them.
                case 45798:
                case 54416:
                case 47747:
                    {
                        HclCommand cmd = HclApp.CommandManager.GetCommand(nID) as HclCommand;
                        if (cmd != null)
                        {
                            HclApp.ActorManager.Run(cmd, FrameProxy.GetMarker());
                            return;
                        }
                        break;
                    }
            }

            // Other ids map to a workspace item through their command's actor; show sets Show and
            // hide sets Collapse, and nothing happens when no item is found.
            WorkspaceItem item = GetWorkspaceItem(nID);
            if (item != null)
            {
                if (show)
                {
                    item.VisibilityStatus = AttrType.Visibility.Show;
                }
                else
                {
                    item.VisibilityStatus = AttrType.Visibility.Collapse;
                }
            }
        }

        /// <summary>
        /// False when no item is found; otherwise only the Show status counts as visible.
        /// </summary>
        public bool IsWorkSpaceVisible(int nID)
        {
            WorkspaceItem item = GetWorkspaceItem(nID);
            return item != null && item.VisibilityStatus == AttrType.Visibility.Show;
        }

        #endregion WorkSpace / Task

        #region Toolbox 제어 관련

        private void FrameWindow_MenuTabClosed(object sender, MenuTabClosingEventArgs e)
        {
            // Closing only the preview tab acts like ending preview: the normal layout comes back
            // and the Close actor runs.
            if ((e.ClosingMenuTabIds.Length == 1) && (e.ClosingMenuTabIds[0] == "IDC_Preview"))
            {
                // This acts on the application's current frame rather than necessarily on this
                // one; the Close actor then runs with no marker.
                HclApp.Instance.Current.SetActiveLayout((int)HclDef.FrameLayout.NormalLayout);
                HclApp.ControlEngine.ActorManager.Run("Close", null);
            }
        }

        /// <summary>
        /// Searches the current frame of the frame manager, not necessarily this window, and clears
        /// the category keyed by the found panel's hash code.
        /// </summary>
        public void ClearUserCatalog()
        {
            var linear = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;

            if (linear == null)
            {
                return;
            }

            HclWSUserCatalogProxy.GetInstance().CategoryClear(linear.GetHashCode());
        }

        #endregion Toolbox 제어 관련

        #region DocumentChanged / WindowClosed / MouseDown / MouseWheel / Focus 변경 이벤트

        private void FrameWindow_DocumentClosing(object sender, RoutedEventArgs e)
        {
            // The viewer closes the whole window, which runs the Closing and Closed handlers. The
            // editor closes only the document and unlocks and closes its file when the native
            // close succeeds, leaving the window open.
            if (HclApp.Instance.IsViewer())
            {
                if (this.frameWindow != null)
                {
                    this.frameWindow.Close();
                }
            }
            else
            {
                if (FrameProxy != null)
                {
                    string OldPath = GetDocumentFullName();
                    if (FrameProxy.CloseDocument())
                    {
                        NetfficeUtil.FileUnlock(HclApp.ControlEngine, OldPath);
                        HclApp.ControlEngine.VfsManager.CloseFile(OldPath);
                    }
                }
            }
        }

        private void FrameWindow_WindowMessageClose(object sender, EventArgs e)
        {
        }

        void FrameWindow_PreviewMouseDown(object sender, MouseEventArgs e)
        {
            // DocProxy is used without a null check, so a mouse press before a document is
            // attached would throw.
            if (this.DocProxy.IsEditing())
            {
                if (!this.DocProxy.IsEditingInCell())
                {
                    if (this.layoutManager.HclNormalLayout.EqView != null)
                    {
                        if (this.layoutManager.HclNormalLayout.EqView.EqEditExt != null)
                        {
                            if (this.layoutManager.HclNormalLayout.EqView.Expanded)
                            {
                                // A press on the menu bar marks the extended equation edit as
                                // having a submenu open, unless the press landed on a Border
                                // without a child.
                                if (e.Source is MenuBarImpl)
                                {
                                    System.Windows.Controls.Border border = e.OriginalSource as System.Windows.Controls.Border;
                                    if (border != null)
                                    {
                                        if (border.Child != null)
                                        {
                                            this.layoutManager.HclNormalLayout.EqView.EqEditExt.SubmenuOpened = true;
                                        }
                                    }
                                    else
                                    {
                                        this.layoutManager.HclNormalLayout.EqView.EqEditExt.SubmenuOpened = true;
                                    }
                                }

                                // Focus is returned unless the press was on the minimize or
                                // restore title button.
                                bool bIsFocused = true;

                                if (e.Source is TitleBarImpl)
                                {
                                    if (e.OriginalSource is FrameworkElement)
                                    {
                                        DependencyObject template = (e.OriginalSource as FrameworkElement).TemplatedParent;
                                        if (template != null)
                                        {
                                            if (template is TitleButtonImpl)
                                            {
                                                // Minimize and restore title buttons must not return
                                                // focus to the equation edit.
                                                if ((template as TitleButtonImpl).Name == "PART_Min" || (template as TitleButtonImpl).Name == "PART_Restore")
                                                {
                                                    bIsFocused = false;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Focus moves to the equation edit only when keyboard focus is not
                                // already inside the window.
                                if (!this.frameWindow.GetNativeImpl().IsKeyboardFocusWithin)
                                {
                                    if (bIsFocused)
                                    {
                                        this.layoutManager.HclNormalLayout.EqView.EqEdit.Focus();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Under the same editing conditions as the menu tab handler, any mouse press returns focus
        /// to the equation edit.
        /// </summary>
        void FrameWindow_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.DocProxy.IsEditing())
            {
                if (!this.DocProxy.IsEditingInCell())
                {
                    if (this.layoutManager.HclNormalLayout.EqView != null)
                    {
                        if (this.layoutManager.HclNormalLayout.EqView.EqEditExt != null)
                        {
                            if (this.layoutManager.HclNormalLayout.EqView.Expanded)
                            {
                                this.layoutManager.HclNormalLayout.EqView.EqEdit.Focus();
                            }
                        }
                    }
                }
            }
        }

        #endregion DocumentChanged / MouseDown / MouseWheel / Focus 변경 이벤트

        #region UpdateToolBox 관련

        private void UpdateObjectToolBox(int selectedObj, bool isSelect)
        {
            // Object menu items are hidden first, so only the tabs collected below reappear.
            FrameWindow.MenuBar.HideObjectMenuItems();

            List<int> selectedObjs = new List<int>();

            //selectedObj가 -1인 경우는 UpdateToolBox(bool)에서 호출한 경우이다.
            //여러 객체가 선택된 경우(그림, 텍스트 등이 함께 선택된 경우), 첫 번째 객체만 넘어오므로 전체 객체 검사가 필요하다.
            if (selectedObj == -1) 
            {
                this.DocProxy.GetSelectedObjectList(selectedObjs);
                
                // With an empty selection, selectedObj stays -1 and no case below matches, so the
                // last menu tab is selected.
                if (selectedObjs.Count > 0)
                {
                    selectedObj = selectedObjs[0];
                }
            }
            else
            {
                selectedObjs.Add(selectedObj);
            }

            // The tabs to show come from every selected object type, while the tab to select comes
            // from the single selectedObj.
            List<string> showTabs = CollectShowObjectTabs(selectedObjs);

            if (showTabs != null)
            {
                MainMenuItem menuItem = FrameWindow.FindMenuItem("IDC_Shape");

                if (menuItem != null)
                {
                    // When none of the collected tabs is an object main menu item, IDC_Shape is
                    // still shown but disabled, so the shape tab appears without being usable.
                    if (!FrameWindow.ContainsObjectMainMenuItem(showTabs))
                    {
                        showTabs.Add("IDC_Shape");
                        menuItem.IsEnabled = false;
                    }
                    else
                    {
                        menuItem.IsEnabled = true;
                    }
                }

                FrameWindow.ShowMenuTabs(showTabs.ToArray(), false);
            }

            string strTabId = "";
            switch (selectedObj)
            {
                case 0:             /*도형 객체*/
                    strTabId = "IDC_Shape"; break;
                case 2:             /*그림 객체*/
                    strTabId = "IDC_Picture";
                    MainMenuItem pictureMenuItem = FrameWindow.FindMenuItem("IDC_Picture");
                    if (selectedObj == 2)
                    {
                        // While the background removal editor is active, the picture item is
                        // placed behind and its tab is selected. Otherwise the background removal
                        // item is hidden and the picture item is placed in front.
                        if (DocProxy.CheckBackgroundRemovalEditor())
                        {
                            if (pictureMenuItem != null)
                            {
                                pictureMenuItem.ItemStyle = MainMenuItemStyle.DirectBack;
                            }
                            strTabId = "IDC_PictureBackgroundRemoval";
                        }
                        else
                        {
                            MainMenuItem backgroundRemovalMenuItem = FrameWindow.FindMenuItem("IDC_PictureBackgroundRemoval");
                            if (backgroundRemovalMenuItem != null)
                            {
                                backgroundRemovalMenuItem.Visibility = AttrType.Visibility.Hide;
                            }
                            if (pictureMenuItem != null)
                            {
                                pictureMenuItem.ItemStyle = MainMenuItemStyle.DirectFront;
                            }
                        }
                    }
                    break;
                case 3:             /*차트 객체*/
                case 9:             /*진단 차트 객체*/
                    // Type 3 selects the chart design tab only when the current tab is set and is
                    // not chart format, so a user already on chart format stays there; type 9
                    // always goes to chart design.
                    if (selectedObj == 3)
                    {
                        if (FrameWindow.SelectedMenuTabId != null)
                        {
                            if (!FrameWindow.SelectedMenuTabId.Equals("IDC_ChartFormat"))
                            {
                                strTabId = "IDC_ChartDesign";
                            }
                        }
                    }
                    else
                    {
                        strTabId = "IDC_ChartDesign";
                    }

                    foreach (MenuItemBase menuItem in FrameWindow.MenuBar.Children)
                    {
                        if (menuItem is MainMenuItem)
                        {
                            MainMenuItem mainItem = menuItem as MainMenuItem;

                            if (mainItem.ToolBoxId == "IDC_ChartDesignToolBox")
                            {
                                // The chart design item is placed in front for a diagnostic chart
                                // (9) and behind for a normal chart (3); the loop stops at the
                                // first match.
                                if (selectedObj == 9)
                                {
                                    mainItem.ItemStyle = MainMenuItemStyle.DirectFront;
                                }
                                else
                                {
                                    mainItem.ItemStyle = MainMenuItemStyle.DirectBack;
                                }
                                break;
                            }
                        }
                    }
                    break;
                case 6:             /*워드아트 객체*/
                    strTabId = "IDC_Wordshop"; break;
                case 5:             /*오르딕 미디어 객체*/
                case 10:            /*오르딕 프레임 객체*/
                    strTabId = "IDC_Shape"; break;
                case 7:             /*워드아트 그림 객체 */
                    // A picture-type object of this kind selects the picture tab when pictures are
                    // selected and the shape tab otherwise.
                    if (DocProxy.IsSelectedPictures())
                    {
                        strTabId = "IDC_Picture";
                    }
                    else
                    {
                        strTabId = "IDC_Shape";
                    }
                    break;
                case 12:
                    strTabId = "IDC_Shape"; break;
                case 15:            // smart 다이어그램
                    strTabId = "IDC_Diagram"; break;
            }

            if (!string.IsNullOrEmpty(strTabId))
            {
                // isSelect comes from the document's insert-shape mode in UpdateToolBox; when it
                // is set the object's tab is always selected.
                if (isSelect)
                {
                    FrameWindow.SelectMenuTab(strTabId, true, false);
                }
                else 
                { 
                    var item = FrameWindow.FindMenuItem(FrameWindow.SelectedMenuTabId);
                    // Without an explicit select request, a selected tab with a Direct* style is
                    // kept through its style; otherwise the last menu tab is restored.
                    if ((item != null) && ((item.ItemStyle == MainMenuItemStyle.DirectAppear) ||
                        (item.ItemStyle == MainMenuItemStyle.DirectFront) ||
                        (item.ItemStyle == MainMenuItemStyle.DirectBack)))
                    {
                        // The style overload selects a tab according to that style.
                        FrameWindow.SelectMenuTab(item.ItemStyle, true);
                    }
                    else
                    {
                        FrameWindow.SelectMenuTab(FrameWindow.LastMenuTabId, true, false);
                    }
                }
            }
            else
            {
                // An unknown or empty object type falls back to the last tab the user had open.
                FrameWindow.SelectMenuTab(FrameWindow.LastMenuTabId, true, false);
                return;
            }
        }

        /// <summary>
        /// Maps object types to menu tab ids; for example [3] gives chart design and chart format,
        /// and [3, 0] becomes [0] after the removals and gives only the shape tab. Repeated types
        /// add their tabs again, and types 8 and 11 are handled here but not in the selection
        /// switch.
        /// </summary>
        private List<string> CollectShowObjectTabs(List<int> selectedObjs)
        {
            List<string> showTabs = new List<string>();
         
            List<int> lstObjTypes = selectedObjs;
            if (lstObjTypes.Count > 1)
            {
                lstObjTypes.Remove(3);
                // With more than one object selected, chart (3), diagnostic chart (9) and smart
                // diagram (15) each lose their first occurrence before tabs are collected, so a
                // mixed selection does not raise their tabs; the removal works on the caller's
                // list itself, since lstObjTypes is the same instance as selectedObjs.
                lstObjTypes.Remove(9);
                lstObjTypes.Remove(15);
            }

            foreach (int objType in selectedObjs)
            {
                switch (objType)
                {
                    case 0:             /*도형 객체*/
                        showTabs.Add("IDC_Shape");
                        break;
                    case 2:             /*그림 객체*/
                        showTabs.Add("IDC_Picture");
                        showTabs.Add("IDC_PictureBackgroundRemoval");
                        break;
                    case 8:
                        showTabs.Add("IDC_Picture");
                        break;

                    case 3:             /*차트 객체*/
                        showTabs.Add("IDC_ChartDesign");
                        showTabs.Add("IDC_ChartFormat");
                        break;
                    case 9:             /*진단 차트 객체*/
                        showTabs.Add("IDC_ChartDesign");
                        break;
                    case 6:             /*워드아트 객체*/
                        showTabs.Add("IDC_Wordshop");
                        break;
                    case 7:             /*워드아트 그림 객체 */
                        showTabs.Add("IDC_Shape");
                        if (DocProxy.IsSelectedPictures())
                        {
                            showTabs.Add("IDC_Picture");
                        }
                        break;
                    case 5:             /*오르딕 미디어 객체*/
                    case 10:            /*오르딕 프레임 객체*/
                    case 11:
                        showTabs.Add("IDC_Shape");
                        break;
                    case 12:
                        showTabs.Add("IDC_Shape");
                        break;
                    case 15:            /*smart 다이어그램 객체 */
                        showTabs.Add("IDC_Diagram");
                        break;
                }
            }

            return showTabs;
        }

        /// <summary>
        /// A non-empty list hides object items, shows the range tabs and selects the first. An
        /// empty list calls UpdateObjectToolBox with -2, which collects no tab and matches no case,
        /// so the last menu tab is selected.
        /// </summary>
        private void UpdateRangeToolBox(List<string> rangeTabs)
        {
            if (rangeTabs.Count > 0)
            {
                FrameWindow.MenuBar.HideObjectMenuItems();
                FrameWindow.ShowMenuTabs(rangeTabs.ToArray(), false);
                FrameWindow.SelectMenuTab(rangeTabs[0], true, false);
            }
            else
            {
                UpdateObjectToolBox(-2, false);
            }
        }

        /// <summary>
        /// Does nothing before a document is attached. A range selection takes precedence over
        /// objects, and the force flag lets the object path run even when no object is reported
        /// selected.
        /// </summary>
        public void UpdateToolBox(bool bForceUpdateObjectToolBox = false)
        {
            if (DocProxy == null)
            {
                return;
            }

            if (DocProxy.IsRangeSelected())
            {
                List<string> rangeTabhs = new List<string>();

                // A pivot table is checked before a smart table; when neither applies the list
                // stays empty.
                if (DocProxy.IsPivotTableSelected())
                {
                    rangeTabhs.Add("IDC_PivotTable");
                }
                else if (DocProxy.IsSmartTableSelected())
                {
                    rangeTabhs.Add("IDC_TableDesign");
                }

                UpdateRangeToolBox(rangeTabhs);
            }
            else if (DocProxy.IsObjectSelected((int)ObjId.Any, true) || bForceUpdateObjectToolBox)
            {
                // Passes the document's selected object type and its insert-shape mode as the
                // select flag.
                UpdateObjectToolBox(DocProxy.GetSelectedObjectType(), DocProxy.IsInsertShapeMode());
            }
        }

        #endregion UpdateToolBox 관련

        #region UpdateWorkspace 관련

        /// <summary>
        /// A null id updates both the pivot and translate workspaces and skips the generic update.
        /// Any other id gets a generic Update on the current frame's workspace manager, for example
        /// an id matching neither named branch.
        /// </summary>
        public void UpdateWorkspace(string id = null)
        {
            var bProperty = true;

            if (id == null || id == "IDC_PivotWorkspace")
            {

                // The pivot item is updated when the frame workspace is valid or the pivot pane
                // may be shown; it is enabled and opened only when the pivot manager allows it,
                // the sheet has no protection flag for unlocked selection, and a pivot table is
                // selected.
                bool bFrameWorkspace = FrameWindow.WorkspaceManager.IsValid;

                bool bPivotWorkspace = true;

                CHclPivotLayoutMgrProxy clsPivotLayoutMgrProxy = this.DocProxy.GetPivotLayoutManager();

                if (clsPivotLayoutMgrProxy != null)
                {
                    // With no pivot manager, bPivotWorkspace stays true and the pane is opened.
                    bPivotWorkspace &= clsPivotLayoutMgrProxy.IsEnableWorkSpace();
                    bPivotWorkspace &= !this.DocProxy.GetEnableSheetProtection((int)ProtectionAllowImpl.SELECTUNLOCKED);
                    bPivotWorkspace &= this.DocProxy.IsPivotTableSelected();
                }

                // When both are false the item is left untouched.
                if (bFrameWorkspace || bPivotWorkspace)
                {
                    var item = FrameWindow.WorkspaceManager.Find("IDC_PivotWorkspace", true) as WorkspaceItem;

                    if (item != null)
                    {
                        // The item's enabled state follows the pivot result, and the item is
                        // opened or closed to match it.
                        item.IsEnabled = bPivotWorkspace;

                        if (bPivotWorkspace)
                        {
                            item.OpenWorkspaceItem(null);
                        }
                        else
                        {
                            item.CloseWorkspaceItem();
                        }
                    }
                }

                // An id matched by a named branch is handled there and skips the generic Update
                // below.
                if (id != null)
                {
                    bProperty = false;
                }
            }

            if (id == null || id == "IDC_TRANSLATE")
            {
                var item = FrameWindow.WorkspaceManager.Find("IDC_TRANSLATE", true) as WorkspaceItem;
                if (item != null)
                {
                    // Only the translate progress part of the item is refreshed.
                    item.Update((int)Hcl.Workspace.UpdateFlag.TranslateProgress);
                }

                if (id != null)
                {
                    bProperty = false;
                }
            }

            if (id != null)
            {
                if (bProperty)
                {
                    WorkspaceItem item = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find(id) as WorkspaceItem;
                    if (item != null)
                    {
                        item.Update();
                    }
                }
            }
        }

        public void UpdateFloatingWorkspacePos()
        {
            // Each floating workspace is checked against the active cell, whose rectangle is
            // fetched again for every item.
            List<FrameworkElement> items = FrameWindow.WorkspaceManager.GetFloatingWorkspaces();

            if (items != null)
            {
                foreach (FrameworkElement item in items)
                {
                    var workspace = (FloatingWorkspaceImpl)item;

                    if (workspace != null)
                    {
                        int left = 0, top = 0, right = 0, bottom = 0;

                        // The native side reports the active cell as left, top, right and bottom
                        // in screen pixels.
                        DocProxy.GetActiveCellScreenRect(ref left, ref top, ref right, ref bottom);

                        //내보내지는 위치는 HCell에서 화면 픽셀 좌표이므로 WPF에서 좌표계가 깨지 않도록 WPF Graphic 좌표계로 변경한다
                        Rect activeCellDipRect = CoordinateUtil.PixelRectToDipRect(new Rect(left, top, right - left, bottom - top));

                        Rect workspaceDipRect = workspace.GetRect();

                        // A floating workspace that overlaps the active cell is pushed off along
                        // the first edge that crosses it: right of the cell, left by the overlap,
                        // below, or up by the overlap; for example a workspace from x=100 to 300
                        // and a cell from 250 to 350 moves to x=50.
                        if (workspaceDipRect.IntersectsWith(activeCellDipRect))
                        {
                            // A cell lying wholly inside the workspace matches none of the four
                            // edge checks, so the workspace stays where it is.
                            if ((activeCellDipRect.Left < workspaceDipRect.Left) && (activeCellDipRect.Right > workspaceDipRect.Left))
                            {
                                workspace.Move(activeCellDipRect.Right, workspaceDipRect.Top);
                            }
                            else if ((activeCellDipRect.Left < workspaceDipRect.Right) && (activeCellDipRect.Right > workspaceDipRect.Right))
                            {
                                workspace.Move(workspaceDipRect.Left - (workspaceDipRect.Right - activeCellDipRect.Left), workspaceDipRect.Top);
                            }
                            else if ((activeCellDipRect.Top < workspaceDipRect.Top) && (activeCellDipRect.Bottom > workspaceDipRect.Top))
                            {
                                workspace.Move(workspaceDipRect.Left, activeCellDipRect.Bottom);
                            }
                            else if ((activeCellDipRect.Top < workspaceDipRect.Bottom) && (activeCellDipRect.Bottom > workspaceDipRect.Bottom))
                            {
                                workspace.Move(workspaceDipRect.Left, workspaceDipRect.Top - (workspaceDipRect.Bottom - activeCellDipRect.Top));
                            }
                        }
                    }
                }
            }
        }

        #endregion UpdateWorkspace 관련

        #region 설정 정보 가져오기

        public int GetDefaultPrecision(int type, bool isShape)
        {
            // The int type is cast to the unit enum before the lookup.
            return DefaultPrecision.GetDefaultPrecision((UnitType)type, isShape);
        }

        public bool IsInstalledAssistant()
        {
            // The answer comes from the certification utility proxy.
            return BrineVo.TalretecCertificationUtilProxy.IsInstalledAssistant();
        }

        #endregion

        #region 번역 관련 설정

        public void CheckTranslatorValidSession()
        {
        }

        /// <summary>
        /// Only the session check is cancelled; the login state is not changed.
        /// </summary>
        public void LogoutTranslate()
        {
            HclAppModule.TranslateManager manager = FrameProxy.GetTranslateManager();
            if (manager == null)
            {
                return;
            }

            // Session Check 중지
            manager.SetCancelSessionCheck(true);
        }

        /// <summary>
        /// Does nothing when there is no translate manager. Otherwise it sets the login state and
        /// then refreshes the translate workspace.
        /// </summary>
        public void SetTranslateState(bool isLogin)
        {
            HclAppModule.TranslateManager manager = FrameProxy.GetTranslateManager();
            if (manager == null)
            {
                return;
            }

            // 로그인/아웃 관련 처리
            if (isLogin)
            {
                manager.SetLogin(true);
            }
            else
            {
                manager.SetLogin(false);
            }

            UpdateWorkspace("IDC_TRANSLATE");
        }

        #endregion 번역 관련 설정 End

        #endregion 이벤트 끝

        #region explicit interface implementation

        #region IHclFrameSiteCli 멤버

        /// <summary>
        /// The interface calls reach the public methods, which act only while the normal layout is
        /// active.
        /// </summary>
        void IHclFrameSiteCli.NeedsRecoverSplitHorz(int height)
        {
            this.NeedsRecoverSplitHorz(height);
        }

        void IHclFrameSiteCli.NeedsRecoverSplitVert(int width)
        {
            this.NeedsRecoverSplitVert(width);
        }

        #endregion

        #endregion
    }
}

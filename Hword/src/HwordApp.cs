/*
 * Lazily creates a single application object that builds the frame engine, exposes that engine's
 * managers through static shortcuts, and owns the native app proxy together with the resource
 * sites handed to it. The native side comes up in order. CreateNativeInstance builds the sites and
 * proxy and registers this object as the app site. InitAppEngine and PostInitAppEngine then
 * initialize it, and ExitAppEngine and ClearNativeMemory tear it down. ProcessShellCommand routes
 * shell commands to frames owned by the viewer frame manager, creating, opening, printing and
 * closing frames and their documents.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Static;
using Talretec.Util;
using HwordAppModule;
using BrineVo;
using Talretec.Office.Util;

namespace Hword
{
    public sealed class HwordApp : IHwordAppSiteProxy
    {
        /// <summary>
        /// Holds the one instance; the Instance getter assigns it before calling Init.
        /// </summary>
        private static HwordApp s_Instance = null;

        public static HwordMarkerProxy Marker
        {
            // Reads the marker of the active viewer frame, so an active frame is required; with
            // none, the chain dereferences null.
            get { return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker; }
        }

        #region 프로퍼티
        /// <summary>
        /// 워드 앱 인스턴스를 얻는다.
        /// </summary>
        public static HwordApp Instance
        {
            get
            {
                if (null == s_Instance)
                {
                    // The instance is stored before Init runs. Init reaches FrameManager through
                    // the static Instance getter, which must get this object back rather than
                    // construct another one recursively.
                    s_Instance = new HwordApp();
                    // Init registers the clipboard event handlers, so they are in place from the
                    // first access onward.
                    s_Instance.Init();
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// 네이티브 인스턴스인 HwordAppProxy를 얻는다.
        /// </summary>
        public HwordAppProxy AppProxy { get; private set; }

        /// <summary>
        /// 네이티브 인스턴스인 CHwordEngineSiteProxy를 얻는다.
        /// </summary>
        public CHwordEngineSiteProxy EngineSiteProxy { get; private set; }

        /// <summary>
        /// 워드 앱 프로퍼티 인스턴스를 얻는다.
        /// </summary>
        public HwordAppProperty AppProperty { get; set; }

        /// <summary>
        /// 워드 프레임 엔진 인스턴스를 얻는다.
        /// </summary>
        public HwordFrameEngine FrameEngine { get; private set; }

        /// <summary>
        /// 베이스 프레임 엔진 인스턴스를 얻는다.
        /// </summary>
        public Talretec.Frame.FrameEngine BaseFrameEngine { get; set; }

        /// <summary>
        /// 워드 앱 메인 인스턴스를 얻는다.
        /// </summary>
        public HwordAppMain AppMain { get; set; }

        /// <summary>
        /// 커맨드 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Frame.CommandManager CommandManager
        {
            // Each static manager shortcut goes through Instance, so the first access to any of
            // them also creates the app and registers its events.
            get { return Instance.FrameEngine.CommandManager; }
        }

        /// <summary>
        /// UxXmlLoader 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Frame.Loader.UxXmlLoader UxXmlLoader
        {
            get { return Instance.FrameEngine.UxXmlLoader; }
        }

        /// <summary>
        /// 프레임 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Frame.FrameManager FrameManager
        {
            get { return Instance.FrameEngine.FrameManager; }
        }

        /// <summary>
        /// 데이터 영역 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Frame.DataSourceManager DataSourceManager
        {
            get { return Instance.FrameEngine.DataSourceManager; }
        }

        /// <summary>
        /// Control 엔진 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Controls.Engine ControlEngine
        {
            get { return Instance.FrameEngine.ControlEngine; }
        }

        /// <summary>
        /// 프레임워크 인스턴스를 얻는다.
        /// </summary>
        public static HwordOfficeFramework Framework
        {
            // The as-cast yields null when the control engine's framework is not a
            // HwordOfficeFramework; RecentManager below casts the same way.
            get { return Instance.FrameEngine.ControlEngine.Framework as HwordOfficeFramework; }
        }

        /// <summary>
        /// 컨텍스트 메뉴 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Controls.Manager.ContextMenuManager ContextMenuManager
        {
            get { return Instance.FrameEngine.ControlEngine.ContextMenuManager; }
        }

        /// <summary>
        /// 액터 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Controls.Manager.ActorManager ActorManager
        {
            get { return Instance.FrameEngine.ControlEngine.ActorManager; }
        }

        /// <summary>
        /// The engine's action manager, which creates and runs the engine actions by id.
        /// </summary>
        public static HwordAppModule.HwordActionManager ActionManager
        {
            // Comes from the action manager's own singleton, not from the frame engine like the
            // other shortcuts.
            get { return HwordAppModule.HwordActionManager.GetInstance(); }
        }

        /// <summary>
        /// 업데이트 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Controls.Manager.UpdaterManager UpdaterManager
        {
            get { return Instance.FrameEngine.ControlEngine.UpdaterManager; }
        }

        /// <summary>
        /// 문자열 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Controls.Manager.StringManager StringManager
        {
            get { return Instance.FrameEngine.ControlEngine.StringManager; }
        }

        /// <summary>
        /// 경로 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Controls.Manager.PathManager PathManager
        {
            get { return Instance.FrameEngine.ControlEngine.PathManager; }
        }

        /// <summary>
        /// 이미지 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Controls.Manager.ImageManager ImageManager
        {
            get { return Instance.FrameEngine.ControlEngine.ImageManager; }
        }

        /// <summary>
        /// 스킨 매니저 인스턴스를 얻는다.
        /// </summary>
        public static Talretec.Controls.Manager.SkinManager SkinManager
        {
            get { return Instance.FrameEngine.ControlEngine.SkinManager; }
        }

        /// <summary>
        /// 최근 문서 매니저 인스턴스를 얻는다
        /// </summary>
        public static HwordRecentManager RecentManager
        {
            get { return Instance.FrameEngine.ControlEngine.RecentManager as HwordRecentManager; }
        }

        /// <summary>
        /// SHAPE ENGINE RESOURCE SITE를 얻는다
        /// </summary>
        public ShapeEngineResSite ShapeEngineResSite { get; private set; }

        /// <summary>
        /// UI ENGINE RESOURCE SITE를 얻는다
        /// </summary>
        public UIEngineResSite UIEngineResSite { get; private set; }

        /// <summary>
        /// EDITOR RESOURCE SITE를 얻는다
        /// </summary>
        public EditorResSite EditorResSite { get; private set; }
        /// <summary>
        /// CHART RESOURCE SITE를 얻는다
        /// </summary>
        public ChartResSite ChartResSite { get; private set; }

        /// <summary>
        /// DIAGRAM RESOURCE SITE를 얻는다
        /// </summary>
        public DiagramEngineResSite DiagramResSite { get; private set; }

        /// <summary>
        /// 엔진 프록시를 얻는다.
        /// </summary>
        public CHwordEngineProxy EngineProxy { get; private set; }

        #endregion

        /// <summary>
        /// Shared across frames. ProcessShellCommand reads it after a failed open to detect the
        /// too-many-windows case and resets it to no-error.
        /// </summary>
        public static HwordDefine.FrameErrorType LastError { get; set; }

        /// <summary>
        /// Records that ClearNativeMemory has run at least once, so later first-pass calls can be
        /// skipped.
        /// </summary>
        private bool m_ClearMemory = false;
        /// <summary>
        /// 생성자
        /// </summary>
        private HwordApp()
        {
            AppProperty = new HwordAppProperty();
            FrameEngine = new HwordFrameEngine();
            // The frame engine must exist before EditExt starts, because both arguments are built
            // from its control engine.
            EditExt.Instance.Start(FrameEngine.ControlEngine, new Talretec.Office.Dlg.OfficeEditExtSite(FrameEngine.ControlEngine));            
        }

        #region 초기화 함수
        /// <summary>
        /// 네이티브쪽의 인스턴스 생성을 위한 준비를 한다.
        /// </summary>
        /// <returns>준비 성공 여부</returns>
        public bool CreateNativeInstance(bool embedded)
        {
            // Every resource site wraps the same control engine and is passed to the native proxy
            // below; they stay assigned even when the native instance turns out invalid.
            ShapeEngineResSite = new ShapeEngineResSite(ControlEngine);
            UIEngineResSite = new UIEngineResSite(ControlEngine);
            EditorResSite = new EditorResSite(ControlEngine);
            ChartResSite = new ChartResSite(ControlEngine);
            DiagramResSite = new DiagramEngineResSite(ControlEngine);
            
            EngineProxy = new CHwordEngineProxy();

            // The framework is handed over through an as-cast to IOfficeFrameworkSiteCli, so a
            // framework lacking that interface arrives as null.
            AppProxy = new HwordAppProxy(FrameEngine.ControlEngine.Framework as IOfficeFrameworkSiteCli,
                                                                          ShapeEngineResSite,
                                                                          UIEngineResSite,
                                                                          EditorResSite,
                                                                          ChartResSite,
                                                                          DiagramResSite);
            // On an invalid native instance this returns false before SetAppSite, so the native
            // side never receives this object as its site.
            if (!AppProxy.IsValidNativeInstance())
                return false;

            // Registers this object, through IHwordAppSiteProxy, as the site the native app calls
            // back into.
            AppProxy.SetAppSite(this);
            return true;
        }
        /// <summary>
        /// 네이티브 인스턴스의 초기화를 요청한다.
        /// </summary>
        public void InitAppEngine()
        {
            // Needs AppProxy from CreateNativeInstance; the engine site proxy is created only
            // after the native instance has been initialized.
            AppProxy.InitInstance();
            EngineSiteProxy = new CHwordEngineSiteProxy();
        }

        /// <summary>
        /// 네이티브 인스턴스의 초기화 후처리 함수임
        /// </summary>
        public bool PostInitAppEngine()
        {
            // Passes the native post-initialization result straight back to the caller.
            return AppProxy.PostInitInstance();
        }

        /// <summary>
        /// 네이티브 인스턴스에 종료를 요청한다.
        /// </summary>
        public void ExitAppEngine()
        {
            // The null checks let shutdown proceed when the proxies were never created or were
            // already released, so a second call only repeats the AppMain reset and the browser
            // shutdown.
            AppMain = null;

            if (AppProxy != null)
                AppProxy.ExitInstance();

            if (AppProxy != null)
            {
                AppProxy.Dispose();
                AppProxy = null;
            }

            if (EngineSiteProxy != null)
            {
                EngineSiteProxy.Dispose();
                EngineSiteProxy = null;
            }

            // The web browser utility is shut down and closed only after the native proxies have
            // been released.
            TalretecWebBrowserUtil.Shutdown();
            TalretecWebBrowserUtil.Close();
        }

        /// <summary>
        /// 네이티브 메모리를 소멸한다.
        /// </summary>
        public void ClearNativeMemory(bool isFirst)
        {
            // Only a first-pass call is skipped once memory was cleared; a call with isFirst false
            // always clears. Example: true clears, a second true returns early, then false clears
            // again.
            if (isFirst == true && m_ClearMemory == true)
                return;

            m_ClearMemory = true;

            AppProxy.ClearMemory();
        }

        /// <summary>
        /// 이벤트핸들러를 등록한다.
        /// </summary>
        public void RegisterEvent()
        {
            // Clipboard widgets announce their lifetime through these view events, which the
            // handlers below use to attach the clipboard to the native proxy and detach it again.
            FrameManager.RegisterEventHandler("IDC_Clipboard", "Initialized", new Talretec.Controls.Views.ViewEventHandler(clipboard_Initialized));
            FrameManager.RegisterEventHandler("IDC_Clipboard", "Uninitialized", new Talretec.Controls.Views.ViewEventHandler(clipboard_Uninitialized));
        }

        public void RegisterDRMModule()
        {
            // Forwards to the native proxy, so AppProxy must already exist.
            AppProxy.RegisterDRMModule();
        }

        /// <summary>
        /// 클립보드의 초기화 이벤트 핸들러이다
        /// </summary>
        public static void clipboard_Initialized(object sender, EventArgs eventArgs)
        {
            // Senders that are not Clipboard widgets are ignored.
            Talretec.Office.Controls.Widgets.Clipboard clipboard = sender as Talretec.Office.Controls.Widgets.Clipboard;

            if (clipboard != null)
            {
                HwordApp hwordApp = HwordApp.Instance;
                // Relies on AppProxy having been created by CreateNativeInstance.
                hwordApp.AppProxy.RegisterClipboardSite(clipboard);
            }
        }

        /// <summary>
        /// 클립보드의 소멸 이벤트 핸들러이다
        /// </summary>
        private static void clipboard_Uninitialized(object sender, EventArgs eventArgs)
        {
            HwordApp hwordApp = HwordApp.Instance;
            // The sender is cast directly rather than checked, so it must be a Clipboard widget.
            hwordApp.AppProxy.UnregisterClipboardSite((Talretec.Office.Controls.Widgets.Clipboard)sender);
        }


        #endregion

        #region 쉘 실행 커맨드 실행 부분

        /// <summary>
        /// 쉘에서 실행되어야하는 커맨드를 실행한다.
        /// </summary>
        public bool ProcessShellCommand(CommandParser commandParser, bool isStart)
        {
            // Stays false unless a branch reports success; shell command types without a case fall
            // through the switch and return false.
            bool result = false;
            CommandParser.ShellCommandType sct = commandParser.ShellCommand;

            HwordFrame hwordFrame = null;
            switch (sct)
            {
                #region 쉘 새 문서 커맨드 새 창에서 빈화면
                case CommandParser.ShellCommandType.FileNew:
                    // State is saved from the active frame first; LoadState runs only when
                    // CreateFrame returned a frame other than the active one.
                    if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame != null)
                        HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.SaveState();
                    hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.CreateFrame(HwordDefine.FrameModeFlag.ViewerOpen);
                    if (hwordFrame != null)
                    {
                        if (hwordFrame != HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame)
                            hwordFrame.LoadState();
                        hwordFrame.FrameWindow.Activate();
                        if (hwordFrame.ActiveView != null)
                            hwordFrame.ActiveView.FocusViewHost();
                        hwordFrame.SetFocusMainView();
                        result = true;
                    }

                    // The ad screen is shown modally and disposed only when the frame was set up,
                    // ads are enabled and the viewer is running.
                    if (result && Instance.FrameEngine.ControlEngine.IsShowAdView && ViewerUtil.IsViewerRunning())
                    {
                        Talretec.AdScreen.AdScreen dlg = new Talretec.AdScreen.AdScreen(ControlEngine);
                        dlg.ShowDialog();
                        dlg.Dispose();
                    }

                    // If the open dialog actor fails, the new frame is closed when one was
                    // created.
                    if (!Instance.FrameEngine.ControlEngine.ActorManager.Run("OpenDlg", null))
                    {
                        if (hwordFrame != null)
                            hwordFrame.CloseFrame();
                        return false;
                    }
                    // When CreateFrame returned null, result is still false here even though the
                    // open dialog ran, so the method returns false.
                    break;
                #endregion

                #region 쉘 열기 커맨드 파일이름으로 시작
                /***** 파일 이름으로 시작된 경우 *****/
                case CommandParser.ShellCommandType.FileOpen:
                    {
                        // Both flags start at 0. openflag becomes 8 after a netffice link converts
                        // with status 1, and it is passed to OpenDocument next to nOpenFlag.
                        int nOpenFlag = 0;
                        hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame;
                        // With no frames at all a new frame is created; otherwise documents go to
                        // the active frame, which must be non-null for the next line.
                        if (HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount() == 0)
                            hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.CreateFrame(HwordDefine.FrameModeFlag.NormalNoRuncher);
                        hwordFrame.IsOpeningDocument = true;

                        // Paths are handled in order, each into whichever frame is active at that
                        // moment.
                        string[] sourcePaths = commandParser.SourcePaths;
                        string url = "";
                        int openflag = 0;
                        foreach (string source_path in sourcePaths)
                        {
                            if (HwordNativeUtilFuncCaller.IsNetfficeProtocol(source_path))
                            {
                                // Status 1 is the only result without an error message; 2, 3 and
                                // any other value each show their own message.
                                uint ret = HwordNativeUtilFuncCaller.ConvertNetfficeProtocolToUrl(source_path, ref url);
                                if (ret == 1)
                                {
                                    openflag = 8;
                                }
                                else if (ret == 2)
                                {
                                    Framework.ErrorMessageUsingKey("IDS_NETFFICE_PROTOCOL_ACCOUNT_NOT_MATCH");
                                }
                                else if (ret == 3)
                                {
                                    Framework.ErrorMessageUsingKey("IDS_NETFFICE_PROTOCOL_CONVERTING_USER_CANCEL");
                                }
                                else
                                {
                                    //일반적인 경우
                                    Framework.ErrorMessageUsingKey("IDS_NETFFICE_PROTOCOL_CONVERTING_FAIL");
                                }
                            }
                            else
                            {
                                // Other sources go through the VFS manager's protocol-to-file-path
                                // conversion.
                                url = ControlEngine.VfsManager.ConvertProtocolToFilePath(source_path);
                            }

                            if (String.IsNullOrEmpty(url))
                            {
                                // An empty url ends the whole command: the current frame is closed
                                // and false is returned, even when earlier paths in the list
                                // already opened.
                                if (hwordFrame != null)
                                    hwordFrame.CloseFrame();
                                return false;
                            }

                            // A path that is already open counts as success and is not reopened.
                            if (!hwordFrame.IsOpenedDoc(url,HwordDefine.OpenAttr.DOCUMENT_OPEN))
                            {
                                if (!hwordFrame.OpenDocument(url, nOpenFlag, openflag))
                                {
                                    // On a too-many-windows failure, LastError is reset and the
                                    // break leaves the foreach loop, not the switch, so remaining
                                    // paths are skipped. Any other failure moves on to the next
                                    // path.
                                    if (LastError == HwordDefine.FrameErrorType.FrameError_TooManyWindow)
                                    {
                                        LastError = HwordDefine.FrameErrorType.FrameError_NoError;
                                        break;
                                    }
                                }
                                else
                                    result = true;
                            }
                            else
                            {
                                result = true;
                            }
                            // The active frame is fetched again because opening can change which
                            // frame is active. The layout, ruler and native window are then
                            // refreshed before focusing.
                            hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame;
                            if (hwordFrame != null)
                            {
                                hwordFrame.FrameWindow.UpdateLayout();
                                hwordFrame.UpdateRullerInfo();
                                hwordFrame.FrameProxy.UpdateAllWindow();
                                // UpdateWindow asks Win32 to paint the frame's window handle right
                                // away rather than waiting for the message loop.
                                NativeMethods.UpdateWindow(hwordFrame.FrameWindow.GetWindowHandle(true));
                                hwordFrame.FrameWindow.Activate();
                                if (hwordFrame.ActiveView != null)
                                    hwordFrame.ActiveView.FocusViewHost();
                                hwordFrame.SetFocusMainView();
                            }
                        }
                        // Example: with paths a and b, if a fails normally and b opens, result is
                        // true. If a fails with too many windows, b is never tried and the frame
                        // is closed. An empty path list also ends here with false.
                        if (!result)
                        {
                            if (hwordFrame != null)
                                hwordFrame.CloseFrame();
                            return false;
                        }
                        // No result check is needed here, since reaching this line means at least
                        // one path succeeded.
                        if (Instance.FrameEngine.ControlEngine.IsShowAdView && ViewerUtil.IsViewerRunning())
                        {
                            Talretec.AdScreen.AdScreen dlg = new Talretec.AdScreen.AdScreen(ControlEngine);
                            dlg.ShowDialog();
                            dlg.Dispose();
                        }
                    }
                    break;
                #endregion

                #region 쉘 VFS(VOLUME FILE SYSTEM) 문서
                /***** VFS 문서인 경우 *****/
                case CommandParser.ShellCommandType.FileVfs:
                    {
                        // As in FileOpen, an existing active frame is reused, and a FileOpen-mode
                        // frame is created only when none exist.
                        hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame;
                        if (HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount() == 0)
                            hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.CreateFrame(HwordDefine.FrameModeFlag.FileOpen);

                        string path = commandParser.SourcePath;

                        // VFS Decode 를 한번더 해준다
                        HwordNativeUtilFuncCaller.DecodeVfsPath(ref path);

                        // result mirrors the open, but the active frame is shown afterwards either
                        // way, which needs some frame to be active.
                        result = hwordFrame.OpenDocument(path, 0, 0);

                        hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame;
                        hwordFrame.ShowFrame(true);
                    }
                    break;
                #endregion

                #region 쉘 인쇄 커맨드
                /***** 인쇄 커맨드인 경우 *****/
                case CommandParser.ShellCommandType.FilePrint:
                    {
                        // Printing uses a fresh frame that is closed after printing, or straight
                        // away when the open fails. A null printer name is passed, whereas
                        // FilePrintTo passes the parsed name.
                        hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.CreateFrame();

                        if (hwordFrame != null)
                        {
                            string path = commandParser.SourcePath;
                            if (hwordFrame.OpenDocument(path, 1, 0))
                            {
                                hwordFrame.PrintDocFromShell(null, commandParser.PrintDefaultSetting);                                
                            }
                            hwordFrame.CloseFrame();                            
                        }
                    }

                    // This case does not set result, so the method returns false after it.
                    break;
                #endregion

                #region 쉘 인쇄커맨드2
                /***** 프린터로 출력하는 경우 *****/
                case CommandParser.ShellCommandType.FilePrintTo:
                    {
                        hwordFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.CreateFrame();

                        if (hwordFrame != null)
                        {
                            string path = commandParser.SourcePath;
                            if (hwordFrame.OpenDocument(path, 1, 0))
                            {
                                // result is set as soon as the document opens, before printing, so
                                // it reflects the open and not the print.
                                result = true;
                                hwordFrame.PrintDocFromShell(commandParser.PrinterName, commandParser.PrintDefaultSetting);
                            }
                            hwordFrame.CloseFrame();
                        }
                    }

                    break;
                #endregion
            }
            return result;
        }

        #endregion

        /// <summary>
        /// 워드 프레임 수를 얻는다.
        /// </summary>
        public int GetFrameCount()
        {
            return HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount();
        }

        /// <summary>
        /// 워드 프레임 프록시 객체를 얻는다.
        /// </summary>
        public HwordFrameProxy GetFrameByIndex(int index)
        {
            // Index lookup is left to the frame manager; a missing frame gives a null proxy
            // instead of an exception here.
            HwordFrame frame = HwordBaseFrameManager<HwordViewerFrame>.Instance.GetAt(index);
            if (frame == null)
                return null;

            return frame.FrameProxy;
        }

        private void Init()
        {
            // Called once, from the Instance getter, right after the instance is stored.
            RegisterEvent();
        }

        /// <summary>
        /// 활성화된 워드 프레임 프록시 객체를 얻는다.
        /// </summary>
        public HwordFrameProxy GetActiveFrameProxy()
        {
            // Returns null when no frame is active.
            if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame != null)
                return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy;
            return null;
        }

        public void Quit()
        {
            // Ends the WPF application through Application.Current.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// 에이전트 상태를 시작한다.
        /// </summary>
        /// <param name="message"></param>
        public void BeginAgent(string message)
        {
        }

        /// <summary>
        /// 에이전트 상태를 끝낸다.
        /// </summary>
        /// <param name="message"></param>
        public void EndAgent(string message)
        {
        }

        /// <summary>
        /// 액터를 수행한다.
        /// </summary>
        /// <param name="actorName"></param>
        public void RunActor(string actorName)
        {
            // The success value from Run is dropped, so callers cannot tell whether the actor ran.
            ActorManager.Run(actorName, null);
        }
        public void DramezaSpaceTitleBarButtonMenuContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            if (!(sender is Talretec.Controls.Views.ContextMenu)) return;

            Talretec.Controls.Views.ContextMenu menu = sender as Talretec.Controls.Views.ContextMenu;
            // The handler detaches itself on close, so it fires once per subscription. Removing
            // through a new delegate works because delegates compare by target and method.
            menu.Closed -= new RoutedEventHandler(DramezaSpaceTitleBarButtonMenuContextMenu_Closed);
        }

        public void AddSecurityLevel()
        {
        }
    }
}

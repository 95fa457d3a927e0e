using Hcl.Define;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Talretec.Static;
using Talretec.Util;
using HclAppModule;
using BrineVo;
using System;
using System.Collections.Generic;
using System.Windows.Interop;

namespace Hcl
{
    /// <summary>
    /// 뷰어 애플리케이션 클래스.
    /// </summary>
    internal sealed class HclApp : IHclAppSiteCli
    {
        /// <summary>
        /// What the engine's HclDocProxy.GetSelectedObjectType answers for the current selection
        /// (HclFrame's object tabs name the same kinds by number).
        /// </summary>
        public enum HclSelectionType
        {
            OBJ_NONE = -1,
            OBJ_SHAPE = 0,
            OBJ_PICTURE = 2,
            OBJ_CHART = 3,
            /// <summary>A series inside a chart.</summary>
            OBJ_CHART_SER = 4,
            OBJ_WORDART = 6,
            OBJ_DIAGRAM_CHART = 9,
        }

        /// <summary>
        /// 싱글톤 인스턴스.
        /// </summary>
        static private HclApp s_Instance = null;

        /// <summary>
        /// HclFrame 객체 관리 리스트.
        /// </summary>
        private List<HclFrame> hclFrames;
        private bool firstIdle = true;

        #region Constructor & Destructor
        private HclApp() : base()
        {
            // Setting FrameEngine stores the engine in the shared dialog app instance, and the two
            // manager assignments that follow register this app's getters there.
            hclFrames = new List<HclFrame>();
            FrameEngine = new HclFrameEngine();
            HclDlgApp.Instance.CurrentMakerGetter = new HclCurrentMakerGetter();
            HclDlgApp.Instance.DocumentsManager = new HclDocumentsManager();
            clearMemory = false;
        }
        #endregion

        #region Get/Set
        /// <summary>
        /// Hcl 앱의 인스턴스를 리턴.
        /// </summary>
        static public HclApp Instance
        {
            get
            {
                // Not thread-safe; first access is expected on the UI thread.
                if (s_Instance == null)
                {
                    s_Instance = new HclApp();
                }

                return s_Instance;
            }
        }
        /// <summary>
        /// 프로퍼티 반환.
        /// </summary>
        public HclAppProperty AppProperty
        {
            get { return HclDlgApp.Instance.AppProperty; }
        }
        /// <summary>
        /// 프레임 엔진 getter/setter.
        /// </summary>
        public Talretec.Frame.FrameEngine FrameEngine
        {
            get { return HclDlgApp.Instance.FrameEngine; }
            private set { HclDlgApp.Instance.FrameEngine = value; }
        }
        /// <summary>
        /// 프레임 프록시 getter/setter.
        /// </summary>
        public HclAppProxy AppProxy
        {
            get;
            private set;
        }

        // 캡션 변경.
        public string Caption
        {
            get
            {
                return this.AppProxy != null ? this.AppProxy.GetCaption() : StringManager.GetString("IDS_AppTitle");
            }
            set
            {
                if (this.AppProxy != null)
                {
                    this.AppProxy.SetCaption(value);
                }
            }
        }

        /// <summary>
        /// 대표 프레임 반환(IDocument에서 사용).
        /// </summary>
        public HclFrame Current
        {
            get { return Get(HclApp.FrameManager.CurrentFrame); }
        }
        #endregion

        #region Public
        #region Header
        /// <summary>
        /// 커맨드 매니저 반환.
        /// </summary>
        static public CommandManager CommandManager
        {
            get { return HclDlgApp.CommandManager; }
        }
        /// <summary>
        /// UxXmlLoader 반환.
        /// </summary>
        static public UxXmlLoader UxXmlLoader
        {
            get { return HclDlgApp.UxXmlLoader; }
        }
        /// <summary>
        /// 프레임 매니저 반환.
        /// </summary>
        static public FrameManager FrameManager
        {
            get { return HclDlgApp.FrameManager; }
        }
        /// <summary>
        /// 데이터 소스 매니저 반환.
        /// </summary>
        static public DataSourceManager DataSourceManager
        {
            get { return HclDlgApp.DataSourceManager; }
        }
        /// <summary>
        /// Control 엔진 반환.
        /// </summary>
        static public Engine ControlEngine
        {
            get { return HclDlgApp.ControlEngine; }
        }
        /// <summary>
        /// OfficeFramework 반환(ControlEngine 상속)
        /// </summary>
        static public OfficeFramework Framework
        {
            get { return HclDlgApp.Framework; }
        }
        /// <summary>
        /// 컨텍스트 메뉴 매니저 반환.
        /// </summary>
        static public ContextMenuManager ContextMenuManager
        {
            get { return HclDlgApp.ContextMenuManager; }
        }
        /// <summary>
        /// 액터 매니저 반환.
        /// </summary>
        static public ActorManager ActorManager
        {
            get { return HclDlgApp.ActorManager; }
        }
        /// <summary>
        /// 컨트롤 업데이터 매니저 반환(ControlEngine 내에 존재).
        /// </summary>
        static public UpdaterManager UpdaterManager
        {
            get { return HclDlgApp.ControlEngine.UpdaterManager; }
        }
        /// <summary>
        /// 문자열 관리자 반환.
        /// </summary>
        static public StringManager StringManager
        {
            get { return HclDlgApp.StringManager; }
        }
        /// <summary>
        /// 경로 관리자 반환.
        /// </summary>
        static public PathManager PathManager
        {
            get { return HclDlgApp.PathManager; }
        }
        /// <summary>
        /// 이미지 관리자 반환.
        /// </summary>
        static public ImageManager ImageManager
        {
            get { return HclDlgApp.ImageManager; }
        }
        /// <summary>
        /// 스킨 관리자 반환.
        /// </summary>
        static public SkinManager SkinManager
        {
            get { return HclDlgApp.SkinManager; }
        }
        /// <summary>
        /// 최근 파일 관리자 반환.
        /// </summary>
        static public HclRecentManager RecentManager
        {
            get { return HclDlgApp.RecentManager as HclRecentManager; }
        }
        #endregion
        #region Subsystem
        /// <summary>
        /// 도형 서브시스템 연결을 위한 Site Object.
        /// </summary>
        public ShapeEngineResSite ShapeEngineResSite
        {
            get;
            set;
        }
        /// <summary>
        /// 공용 UI 서브시스템 연결을 위한 Site Object.
        /// </summary>
        public UIEngineResSite UIEngineResSite
        {
            get;
            set;
        }
        /// <summary>
        /// 에디터 서브시스템 연결을 위한 Site Object.
        /// </summary>
        public EditorResSite EditorResSite
        {
            get;
            set;
        }
        /// <summary>
        /// 표 서브시스템 연결을 위한 Site Object.
        /// </summary>
        public TableResSite TableResSite
        {
            get;
            set;
        }
        /// <summary>
        /// 차트 서브시스템 연결을 위한 Site Object.
        /// </summary>
        public ChartResSite ChartResSite
        {
            get;
            set;
        }
        /// <summary>
        /// 다이어그램 서브시스템 연결을 위한 Site Object.
        /// </summary>
        public DiagramEngineResSite DiagramEngineResSite
        {
            get;
            set;
        }
        #endregion
        #region Native Interface
        /// <summary>
        /// Native로부터 전달되어 오는 프레임 이벤트를 처리하기 위한 클래스.
        /// </summary>
        public HclAppMain AppMain
        {
            get;
            set;
        }
        #endregion

        #region Application Engine
        /// <summary>
        /// - 쓰레드당 1회만 수행될 초기화 과정.
        /// - App.OnStartup() 함수내에서 호출됨. (초기화 과정)
        /// </summary>
        /// <returns></returns>
        public bool CreateAppEngine()
        {
            ShapeEngineResSite = new ShapeEngineResSite(ControlEngine);
            UIEngineResSite = new UIEngineResSite(ControlEngine);
            EditorResSite = new EditorResSite(ControlEngine);
            TableResSite = new TableResSite(ControlEngine);
            ChartResSite = new ChartResSite(ControlEngine);
            DiagramEngineResSite = new DiagramEngineResSite(ControlEngine);

            if (AppProxy == null)
            {
                AppProxy = new HclAppProxy();
            }

            // Native instance creation takes all six subsystem sites built above, so they must
            // exist before this call.
            AppProxy.CreateInstance(FrameEngine.ControlEngine.Framework as IOfficeFrameworkSiteCli, ShapeEngineResSite,
                UIEngineResSite, EditorResSite, TableResSite, ChartResSite, DiagramEngineResSite);

            // If the native instance is invalid, false is returned before SetSite, so the native
            // side never gets a link back to this app.
            if (!AppProxy.IsValidNativeInstance())
            {
                return false;
            }

            // From here the native engine can call back into this object through IHclAppSiteCli.
            AppProxy.SetSite(this);

            return true;
        }
        public void InitAppEngine(bool embedded, bool automated, int automationMode)
        {
            AppProxy.InitInstance(embedded, automated, automationMode);
        }

        /// <summary>
        /// - 쓰레드당 1회만 수행될 초기화 과정.
        /// - App.OnStartup() 함수내에서 호출됨. (초기화 과정 : 후기화)
        /// </summary>
        /// <returns></returns>
        public bool PostInitAppEngine()
        {
            if (AppProxy == null)
            {
                return false;
            }

            AppProxy.SetViewerMode(IsViewer());
            // The filter is added once per thread here and removed in ExitAppEngine; adding it
            // twice would run the idle pump twice for each message.
            ComponentDispatcher.ThreadFilterMessage += new ThreadMessageEventHandler(OnThreadFilterMessage);
            // 프로퍼티 초기화.
            {
                // appName and recentInfoPath are cached here; ResetRecentFile and ClearAppRegistry
                // depend on this call having run first.
                this.appName = PathManager.AppName;
                this.recentInfoPath = ControlEngine.PathManager.RecentInfoPath;
            }
            return AppProxy.PostInitInstance();
        }
        /// <summary>
        /// ※ 일한에서는 없어야 하는 코드라, TalretecOffice 모듈에 합치지 않음.
        /// </summary>
        public void DelayInitialize()
        {
            AppProxy.DelayInitialize();
        }
        /// <summary>
        /// - 쓰레드 종료 전에 1회만 수행될 종료 과정.
        /// </summary>
        public void ExitAppEngine()
        {
            // native To managed의 링크를 제거합니다.
            AppMain = null;

            // 주기적 타이머를 해제하여, (Idle 들어왔을 때) OnIdle이 CreateX로 실행되지 않도록.
            // (런타임 에러 가능성을 차단)
            ComponentDispatcher.ThreadFilterMessage -= new ThreadMessageEventHandler(OnThreadFilterMessage);

            // Disposing the proxy after the message filter is removed stops idle work from
            // reaching a disposed native instance.
            if (AppProxy != null)
            {
                AppProxy.Dispose();
            }
            // WebBrowser Shutdown
            TalretecWebBrowserUtil.Shutdown();
            // Shutdown is followed by Close so the web browser helper's event handlers are
            // released as well.
            TalretecWebBrowserUtil.Close(); // 이벤트 해제를 위해 Close 호출한다.
        }
        #endregion

        #region Frame Engine
        public bool Exit()
        {
            // 단일 Frame 전용 종료 Flag.
            FrameManager.isAsyncAllClose = true;
            // The all-close flag is set only for the duration of this call and is cleared whatever
            // the result.
            bool res = CloseAllFrames();
            FrameManager.isAsyncAllClose = false;
            return res;
        }

        /// <summary>
        /// 명령 매개변수로부터 프로세스 관련 실행 명령 처리 함수.
        /// </summary>
        /// <param name="commandParser">명령어 파서.</param>
        public void PreProcessShellCommand(CommandParser commandParser)
        {
            switch (commandParser.ShellCommand)
            {
                case CommandParser.ShellCommandType.AppRegister:
                    {
                        // Register and unregister may run before CreateAppEngine, so the proxy is
                        // created here if needed; no native instance is created for it.
                        if (AppProxy == null)
                        {
                            AppProxy = new HclAppProxy();
                        }
                        AppProxy.RegisterServer(true);
                    }
                    break;
                case CommandParser.ShellCommandType.AppUnregister:
                    {
                        if (AppProxy == null)
                        {
                            AppProxy = new HclAppProxy();
                        }
                        AppProxy.RegisterServer(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// 쉘에서 실행되어야하는 커맨드를 실행한다. A new or empty open command gives the first frame
        /// a blank workbook with the launcher (a request from another instance opens a new window
        /// instead); files open each into a frame; print commands open the file in a hidden frame
        /// and print it; embedding and automation create a hidden workbook and register the COM
        /// objects. Registering and unregistering (done in PreProcessShellCommand) end the run.
        /// </summary>
        /// <param name="commandParser">명령어 파서.</param>
        /// <param name="isStart">true while the app starts, false for a request from another instance.</param>
        public bool ProcessShellCommand(HclCommandParser commandParser, bool isStart)
        {
            HclFileManager fileManager = HclFileManager.Instance;
            switch (commandParser.ShellCommand)
            {
                case CommandParser.ShellCommandType.FileOpen:
                    {
                        string[] paths = commandParser.SourcePaths;
                        if (paths != null && paths.Length > 0)
                        {
                            return fileManager.OpenDocumentByShell(paths);
                        }
                        return NewDocumentByShell(commandParser, isStart);
                    }
                case CommandParser.ShellCommandType.FileTempleteOpen:
                    return fileManager.OpenDocumentByShellForTemplete(commandParser.SourcePaths);
                case CommandParser.ShellCommandType.FilePrint:
                case CommandParser.ShellCommandType.FilePrintTo:
                    return fileManager.PrintDocFromShell(commandParser.SourcePath, commandParser.PrinterName,
                        commandParser.PrinterDriver, commandParser.PrinterPort);
                case CommandParser.ShellCommandType.AppRegister:
                case CommandParser.ShellCommandType.AppUnregister:
                    return false;
                case CommandParser.ShellCommandType.appEmbedded:
                    {
                        bool result = fileManager.NewDocument(HclDef.FrameMode.NEW, false) && Current != null;
                        if (result)
                        {
                            Current.ShowFrame(false);
                            RegisterDocObject();
                        }
                        return result;
                    }
                case CommandParser.ShellCommandType.appAutomated:
                    {
                        // Class objects are registered before the workbook is made so that
                        // automation clients can connect; the workbook is not shown.
                        RegisterClassObjects();
                        bool result = fileManager.NewDocument(HclDef.FrameMode.NEW, false) && Current != null;
                        if (result)
                        {
                            Current.ShowFrame(false);
                        }
                        return result;
                    }
                default:
                    return NewDocumentByShell(commandParser, isStart);
            }
        }

        /// <summary>
        /// At start the first frame is created and gets a blank workbook with the launcher; a
        /// later request opens a new window.
        /// </summary>
        private bool NewDocumentByShell(HclCommandParser commandParser, bool isStart)
        {
            if (!isStart || commandParser.IsOpenFromOtherInstance)
            {
                return HclFileManager.Instance.NewDocument(HclDef.FrameMode.NEW, commandParser.IsOpenFromOtherInstance);
            }

            if (GetFrameCount() == 0 && CreateFrame() == null)
            {
                return false;
            }
            return HclFileManager.Instance.NewDocument(HclDef.FrameMode.NEW_BY_LAUNCHER, false);
        }

        /// <summary>
        /// 최대로 Idle(더이상 Native 메시지가 오지 않았을 경우 계속 루프를 돌리므로) 횟수, OnThreadFilterMessage 에서 조건 체크에 사용됨.
        /// </summary>
        private static int MAX_IDLE_COUNT = 2;

        // WndProc처럼 제대로 돌리면, 컨트롤 증가 코드가 돌때 레이아웃 오류가 발생함.
        // 원래대로 돌아가기 전까지 안돌리도록 하여, 컨트롤 증가 코드에 안걸리도록 함.
        private System.Windows.Interop.MSG tempMsg;
        private bool isIdle;
        /// <summary>
        /// Idle(더이상 Native 메시지가 오지 않았을 경우 계속 루프를 돌리므로) 횟수를 카운트하고 있음. OnThreadFilterMessage 에서 조건 체크에 사용됨.
        /// </summary>
        private int idleCount;
        /// <summary>
        /// - Idle 시점에 프레임의 OnIdle 이벤트 처리.
        /// - 런타임 에러 가능성을 방지하기 위해, ComponentDispatcher.ThreadFilterMessage = OnThreadFilterMessage;를
        /// 쓰레드당 1회로 수행시키고 쓰레드 종료 전에 해제해야함.
        /// </summary>
        public void OnThreadFilterMessage(ref MSG msg, ref bool handled)
        {
            // App의 주기적 타이머 관리 for Lync plugin issue
            if (hclFrames.Count == 0 || (ComponentDispatcher.IsThreadModal && !AppProxy.IsRangePickerRunning()))
            {
                return;
            }
            // WndProc처럼 제대로 돌리면, 컨트롤 증가 코드가 돌때 레이아웃 오류가 발생함.
            // 원래대로 돌아가기 전까지 안돌리도록 하여, 컨트롤 증가 코드에 안걸리도록 함.
            while (isIdle && !NativeMethods.PeekMessage(ref tempMsg, System.IntPtr.Zero, 0, 0, 0))
            {
                // OnIdle returns false once idleCount exceeds MAX_IDLE_COUNT, so one idle period
                // runs OnIdle for counts 0, 1, 2 and 3, and the call with count 3 clears isIdle.
                isIdle = OnIdle(idleCount++);
            }

            // Idle mode is re-armed only after the idle pump has run for this message, so the
            // message that re-arms it does not trigger idle work itself; the pump waits for the
            // next filtered message.
            if (IsIdleMessage(msg))
            {
                isIdle = true;
                // Resetting the count makes the next idle period start again at 0, the only count
                // at which frames get their OnIdle call.
                idleCount = 0;
            }
        }

        /// <summary>
        /// 메시지가 Idle 조건에 해당하는지 여부를 반환.
        /// </summary>
        bool IsIdleMessage(MSG msg)
        {
            // WM_TIMER + 마우스 왼쪽 버튼: App의 주기적 타이머 관리 for Lync plugin issue
            if (msg.message == 0x0113 && (NativeMethods.GetKeyState((int)VKCode.VK_LBUTTON) & 0xff00) == 0)
            {
                return false;
            }

            // WM_MOUSEMOVE | WM_NCMOUSEMOVE | WM_PAINT | 0x118: WndProc처럼 제대로 돌리면, 컨트롤 증가 코드가 돌때 레이아웃 오류가 발생함.
            if (msg.message == NativeMethods.WM_MOUSEMOVE || msg.message == 0xa0 || msg.message == 0x000f || msg.message == 0x0118) // PowerPoint Viewer에서는 WM_TIMER가 1s 마다 실행, 0x1cd (961ms) => 0x118 (280ms) 로 변경
            {
                return false;
            }

            // Any other message, including a timer during a left-button drag, starts a new idle
            // period.
            return true;
        }
        /// <summary>
        /// - OnIdle(idleCount) 프로시저가 지정된 횟수(2번) 호출 되었는지 검사하여 리턴.
        /// </summary>
        /// <param name="idleCount">OnIdle 프로시저가 호출된 회수.</param>
        /// <returns><code>OnIdle(idleCount)</code>프로시저가 지정된 횟수(<code>2</code>번) 호출 되었는지 여부.</returns>
        public bool OnIdle(int idleCount)
        {
            AppProxy.OnIdle(idleCount);
            // Native memory is cleared once, on the first idle after startup;
            // ClearNativeMemory(true) also returns early if a clear has already happened.
            if (firstIdle)
            {
                ClearNativeMemory(true);

                firstIdle = false;
            }


            // Frames get their OnIdle only on the first pass of each idle period, not on the later
            // passes.
            if (idleCount == 0)
            {
                foreach (HclFrame frame in hclFrames)
                {
                    frame.OnIdle();
                }
            }
            return idleCount <= MAX_IDLE_COUNT;
        }
        public bool CloseAllFrames()
        {
            return AppProxy != null && AppProxy.CloseAllFrames();
        }

        /// <summary>
        /// HclFrame 인스턴스 생성.
        /// </summary>
        /// <param name="isAutomated">자동화 실행 유무.</param>
        /// <returns>HclFrame 인스턴스 반환.</returns>
        public HclFrame CreateFrame(bool isAutomated = false)
        {
            // Returns null when the engine is not set up or the native side refuses another frame;
            // callers must handle null.
            if (AppProxy == null || !AppProxy.CanCreateNewFrame())
            {
                return null;
            }

            HclFrame frame = new HclFrame();
            if (frame != null)
            {
                // The frame is tracked before its window is configured, so idle processing and
                // lookups can see it right away.
                hclFrames.Add(frame);

                if (frame.FrameWindow != null)
                {
                    frame.FrameWindow.IsAutomated = isAutomated;
                }
            }

            return frame;
        }
        /// <summary>
        /// HclFrame 인스턴스 제거.
        /// </summary>
        /// <param name="frame">삭제 할 HclFrame 인스턴스.</param>
        public void RemoveFrame(HclFrame frame)
        {
            hclFrames.Remove(frame);
        }
        /// <summary>
        /// HclFrame을 HclFrameProxy로부터 얻기.
        /// </summary>
        /// <param name="frameProxy">HclFrameProxy 인스턴스.</param>
        /// <returns>HclFrame 인스턴스.</returns>
        public HclFrame GetFrame(HclFrameProxy frameProxy)
        {
            foreach (HclFrame frame in hclFrames)
            {
                if (frame.FrameProxy == frameProxy)
                {
                    return frame;
                }
            }
            return null;
        }
        /// <summary>
        /// HclFrame을 파일 경로로부터 얻기.
        /// </summary>
        /// <param name="filePath">HclFrame에 연결된 경로.</param>
        /// <returns>HclFrame 인스턴스.</returns>
        public HclFrame GetFrame(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            foreach (HclFrame frame in hclFrames)
            {
                string path = frame.GetDocumentPath();
                // Paths are compared with an ordinal, case-sensitive match, so the same file with
                // different casing or separators is not found.
                if (filePath.Equals(path))
                {
                    return frame;
                }
            }

            return null;
        }
        /// <summary>
        /// 지정한 위치의 HclFrame 인스턴스 반환.
        /// </summary>
        /// <param name="index">HclFrame의 인덱스.</param>
        /// <returns>HclFrame 인스턴스.</returns>
        public HclFrame GetAt(int index)
        {
            // No range check; an index outside 0 to GetFrameCount()-1 throws
            // ArgumentOutOfRangeException.
            return hclFrames[index];
        }
        /// <summary>
        /// 관리 목록의 HclFrame 인스턴스 수 반환.
        /// </summary>
        /// <returns></returns>
        public int GetFrameCount()
        {
            return hclFrames.Count;
        }
        #region SubFunctions
        // 최근파일 삭제 기능.
        public void ResetRecentFile()
        {
            // Recent-file records are cleared only when the registry-clearing option is on.
            if (!(HclDlgApp.Instance.isClearAppRegistry))
            {
                return;
            }
            ControlEngine.RecentManager.ClearRecentFileList(this.appName);
        }

        // 불필요한 레지스트리를 삭제한다.
        // 네이티브 map이 사라진 이후에 실행되어야 함.
        public void ClearAppRegistry()
        {
            if (!(HclDlgApp.Instance.isClearAppRegistry))
            {
                return;
            }
            // Removes the appName section from the recent-info INI file; this must run after the
            // native map is gone.
            IniManager iniManager = new Talretec.Controls.Manager.IniManager(recentInfoPath);
            iniManager.Clear(appName);
        }

        /// <summary>
        /// DRM 모듈을 등록하기 위해 사용한다.
        /// </summary>
        public void RegisterDRMModule()
        {
            AppProxy.RegisterDRMModule();
        }

        // 네이티브 자원 해제.
        bool clearMemory = false;
        public void ClearNativeMemory(bool isFirst)
        {
            // With isFirst set, the call does nothing if a clear has already been done; with
            // isFirst false it always clears when a proxy exists. The flag is set only when a
            // proxy is present, so a call without a proxy leaves the first-idle clear pending.
            if (isFirst && clearMemory)
            {
                return;
            }
            if (AppProxy != null)
            {
                clearMemory = true;
                AppProxy.ClearMemory();
            }
        }

        // 뷰어의 경우 닫힘 메시지가 visible 문서에서 2개 들어올 수 있음.
        // 동일함: 중복 예외처리. 다름: MDI 종료 예외처리
        // Blocking 호출도 MDI 창 종료 처리함.
        public bool CheckOnlyVisibleWindow(HclFrame frame)
        {
            // Returns false for a null or hidden frame or when at most one frame is tracked, so a
            // single remaining window never counts as the only visible one.
            if (frame == null || !frame.IsWindowVisible() || hclFrames == null || hclFrames.Count <= 1)
            {
                return false;
            }

            bool onlyVisibleWindow = true;
            foreach (HclFrame foundFrame in hclFrames)
            {
                // Any other visible frame means this one is not the only visible window.
                if (foundFrame != null && foundFrame != frame && foundFrame.IsWindowVisible())
                {
                    onlyVisibleWindow = false;
                    break;
                }
            }

            return onlyVisibleWindow;
        }

        // IsViewer 프로퍼티.
        private bool? isViewer;
        public bool IsViewer()
        {   // Png만 보는 경우 Viewer 빌드로 바인딩해야 함.
            // The viewer check runs once and its result is cached for the life of the instance.
            if (isViewer.HasValue)
            {
                return isViewer.Value;
            }
            isViewer = ViewerUtil.IsViewerRunning();
            return isViewer.Value;
        }

        // 프로퍼티.
        private string appName;
        private string recentInfoPath;

        #endregion SubFunctions

        #region IHclAppSite members
        /// <summary>
        /// hclFrames 리스트를 비웁니다.
        /// </summary>
        private void ClearFrame()
        {
            hclFrames.Clear();
        }
        /// <summary>
        /// HclFrame을 TalretecFrameWindow로부터 얻기.
        /// </summary>
        /// <param name="frameWindow">TalretecFrameWindow.</param>
        /// <returns>HclFrame.</returns>
        private HclFrame Get(FrameWindow frameWindow)
        {
            if (frameWindow == null)
            {
                return null;
            }

            foreach (HclFrame frame in hclFrames)
            {
                if (frame.FrameWindow == frameWindow)
                {
                    return frame;
                }
            }
            return null;
        }
        public void RegisterClassObjects()
        {
            AppProxy.RegisterClassObjects();
        }
        public void RegisterDocObject()
        {
            AppProxy.RegisterDocObject();
        }
        #endregion
        /// <summary>
        /// 새로운 문서 열기.
        /// </summary>
        /// <param name="nCmdShow">열기 옵션.</param>
        /// <returns>HclFrameProxy.</returns>
        public HclFrameProxy CreateNewFrame(int nCmdShow)
        {

            HclFrame frame = CreateFrame();
            if (frame == null)
            {
                return null;
            }

            // NewDocument returns 0 on success; on failure the frame is closed as blank and its
            // proxy is still returned.
            if (frame.NewDocument() == 0)
            {
                // An nCmdShow of 0 creates the frame without showing it.
                if (nCmdShow == 0)
                {
                    frame.ShowFrame(false);
                }
                else
                {
                    frame.ShowFrame(true);
                }
            }
            else
            {
                frame.CloseFrame(HclDef.FrameSaveOption.hccoBlank);
            }
            return frame.FrameProxy;
        }
        public IHclSmartTagSiteCli CreateSmartTag()
        {
            SmartTag = new Widgets.HclSmartTag();
            return SmartTag;
        }
        public Widgets.HclSmartTag SmartTag
        {
            get;
            set;
        }
        #endregion
        #endregion
    }
}

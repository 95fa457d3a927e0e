/*
 * Hosts the app-wide singleton that owns the frame engine, drives the native application proxy,
 * runs command-line requests and schedules idle work. Every static manager accessor reaches its
 * manager through Instance and its frame engine, so the first read of any of them builds the
 * singleton. CreateInstance hands the resource sites to the native proxy. InitAppEngine and
 * PostInitAppEngine initialize the proxy in two steps, and ExitAppEngine unhooks events, disposes
 * frames and tears the proxy down. PostInitAppEngine also attaches a dispatcher message filter and
 * an idle handler, which together decide when OnIdle runs. Exit closes the open frames and asks
 * once about saving when two or more documents are modified.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

using System.Windows.Threading;
namespace Hwp
{
    using Hwp.Dlg;
    using Talretec.Controls.Manager;
    using Talretec.Static;
    using HwpAppModule;
    using Talretec.Controls;
    using Talretec.Util;
    using Talretec.Frame;
    using Talretec.Office.Util;
    using Talretec.Office.Dlg;
    using HwpEngineWrapper;
    using Talretec.Controls.Native;
    using Talretec.Foundation.UI.Addin;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Talretec.Foundation.InternalInterface;
    using BriraTor;

    /// <summary>
    /// HWP App
    /// </summary>
    internal sealed class HwpApp
    {
        /// <summary>
        /// HwpApp 클래스 인스턴스
        /// </summary>
        private static HwpApp s_Instance = null;

        /// <summary>
        /// Win32 message ids and the left-button virtual key, read by IsIdleMessage to decide which
        /// filtered messages restart idle processing.
        /// </summary>
        private const int WM_PAINT = 0x000F;
        private const int WM_NCMOUSEMOVE = 0x00A0;
        private const int WM_TIMER = 0x0113;
        private const int WM_SYSTIMER = 0x0118;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int VK_LBUTTON = 0x01;

        /// <summary>
        /// Created lazily on first read, with no locking. Constructing it builds the frame engine,
        /// so every static manager accessor below depends on this getter.
        /// </summary>
        public static HwpApp Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HwpApp();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// 프레임 엔진
        /// </summary>
        public HwpFrameEngine FrameEngine { get; private set; }

        /// <summary>
        /// 커맨드 매니저
        /// </summary>
        public static Talretec.Frame.CommandManager CommandManager
        {
            get
            {
                return Instance.FrameEngine.CommandManager;
            }
        }

        /// <summary>
        /// UXXML 로더
        /// </summary>
        public static Talretec.Frame.Loader.UxXmlLoader UxXmlLoader
        {
            get
            {
                return Instance.FrameEngine.UxXmlLoader;
            }
        }

        /// <summary>
        /// 프레임 매니저
        /// </summary>
        public static Talretec.Frame.FrameManager FrameManager
        {
            get
            {
                return Instance.FrameEngine.FrameManager;
            }
        }

        /// <summary>
        /// 컨트롤 엔진
        /// </summary>
        public static Talretec.Controls.Engine ControlEngine
        {
            get
            {
                return Instance.FrameEngine.ControlEngine;
            }
        }

        /// <summary>
        /// Office 프레임 웍
        /// </summary>
        public static OfficeFramework Framework
        {
            get
            {
                // Reaches the framework through the control engine. The as cast gives null for any
                // framework that is not an OfficeFramework, and Exit calls InfoMessageUsingKey
                // through this accessor.
                return Instance.FrameEngine.ControlEngine.Framework as OfficeFramework;
            }
        }

        /// <summary>
        /// 컨텍스트 메뉴 매니저
        /// </summary>
        public static Talretec.Controls.Manager.ContextMenuManager ContextMenuManager
        {
            get
            {
                return Instance.FrameEngine.ControlEngine.ContextMenuManager;
            }
        }

        /// <summary>
        /// Action 매니저
        /// </summary>
        public static ActorManager ActorManager
        {
            get
            {
                return Instance.FrameEngine.ControlEngine.ActorManager;
            }
        }

        /// <summary>
        /// Updater 매니저
        /// </summary>
        public static UpdaterManager UpdaterManager
        {
            get
            {
                return Instance.FrameEngine.ControlEngine.UpdaterManager;
            }
        }

        /// <summary>
        /// 문자열 매니저
        /// </summary>
        public static StringManager StringManager
        {
            get
            {
                return Instance.FrameEngine.ControlEngine.StringManager;
            }
        }

        /// <summary>
        /// 경로 매니저
        /// </summary>
        public static PathManager PathManager
        {
            get
            {
                return Instance.FrameEngine.ControlEngine.PathManager;
            }
        }

        /// <summary>
        /// 아이콘 매니저
        /// </summary>
        public static ImageManager ImageManager
        {
            get
            {
                return Instance.FrameEngine.ControlEngine.ImageManager;
            }
        }

        /// <summary>
        /// 스킨 매니저
        /// </summary>
        public static SkinManager SkinManager
        {
            get
            {
                return Instance.FrameEngine.ControlEngine.SkinManager;
            }
        }

        /// <summary>
        /// 최근 문서 및 폴더 매니저
        /// </summary>
        public static HwpRecentManager RecentManager
        {
            get
            {
                // HwpFrameEngine's constructor installs an HwpRecentManager on its control engine,
                // which is the type this cast expects.
                return Instance.FrameEngine.ControlEngine.RecentManager as HwpRecentManager;
            }
        }

        /// <summary>
        /// 데이터 연결 매니저
        /// </summary>
        public static DataSourceManager DataSourceManager
        {
            get
            {
                return Instance.FrameEngine.DataSourceManager;
            }
        }

        /// <summary>
        /// HwpEngine 도형 리소스사이트
        /// </summary>
        public ShapeEngineResSite ShapeResSite { get; set; }

        /// <summary>
        /// HwpEngine 편집 리소스사이트
        /// </summary>
        public EditorResSite EditorResSite { get; set; }

        /// <summary>
        /// HwpEngine UI 리소스사이트
        /// </summary>
        public UIEngineResSite UIResSite { get; set; }
        /// <summary>
        /// HwpEngine 차트 리소스사이트
        /// </summary>
        public ChartResSite ChartResSite { get; set; }

        /// <summary>
        /// 프로그램 종료
        /// </summary>
        public static bool AppClose { get; set; }

        /// <summary>
        /// C++의 LastError API를 대신할 정적 변수
        /// </summary>
        public static HwpDef.FrameErrorType LastError { get; set; }

        /// <summary>
        ///  ApplicationApp의 속성을 갖는 클래스.
        /// </summary>
        public HwpAppMain AppMain { get; set; }

        /// <summary>
        /// Set to true only at the end of a successful InitAppEngine. HwpFrameEngine.Init reads it
        /// to decide whether the ODT commands are checked, so the outcome depends on which of the
        /// two runs first.
        /// </summary>
        public bool IsInitAppEngine { get; set; }

        /// <summary>
        /// 프로그램 전체 Startup Locker Count
        /// </summary>
        public static int APP_STARTUP_LOCK_COUNT { get; set; }

        
        /// <summary>
        /// HwpApp의 생성자
        /// </summary>
        private HwpApp()
        {
            // The frame engine must exist before EditExt starts, because EditExt is given its
            // control engine and an edit-extension site built on that same engine.
            FrameEngine = new HwpFrameEngine();
            EditExt.Instance.Start(FrameEngine.ControlEngine, new Talretec.Office.Dlg.OfficeEditExtSite(FrameEngine.ControlEngine));
            // AppClose is static, so building the singleton resets it; Exit sets it to true before
            // closing frames.
            AppClose = false;
            this.IsInitAppEngine = false;
        }

        /// <summary>
        /// HwpAppProxy의 생성자
        /// </summary>
        public void CreateInstance()
        {
            // ControlEngine here is the static accessor, which resolves through Instance to this
            // object's frame engine; each resource site wraps that engine.
            this.ShapeResSite = new ShapeEngineResSite(ControlEngine);
            this.EditorResSite = new EditorResSite(ControlEngine);
            this.UIResSite = new UIEngineResSite(ControlEngine);
            this.ChartResSite = new ChartResSite(ControlEngine);
            // The frame manager singleton is passed as the UI site the native side calls back into
            // through OnCreateFrame and OnEnableAllWindows. Touching its Instance for the first
            // time also registers the widget event handlers on the frame manager. Each site is
            // handed over through an as cast to its CLI interface.
            HwpAppProxy.GetInstance().CreateInstance(HwpBaseFrameManager<HwpViewerFrame>.Instance, this.FrameEngine.ControlEngine.Framework as BrineVo.IOfficeFrameworkSiteCli,
                this.ShapeResSite as BrineVo.IShapeEngineResSiteCli,
                EditorResSite as BrineVo.IEditorResSiteCli, UIResSite as BrineVo.IUIEngineResSiteCli,
                ChartResSite as BrineVo.IChartResSiteCli);
        }
        
        /// <summary>
        /// 어플리케이션을 초기화한다.
        /// </summary>
        /// <param name="embedded"></param>
        /// <param name="single_process"></param>
        /// <returns></returns>
        public bool InitAppEngine(bool embedded, bool single_process)
        {
            // If native initialization fails, nothing else is set up and IsInitAppEngine stays
            // false.
            if (!HwpAppProxy.GetInstance().InitInstance((embedded ? true : false), (single_process ? true : false))) return false;

            // Family site 로딩
            FrameEngine.CreateXDialogManager();
            // The dialog manager has to be created first, because its control manager and control
            // agent are read from it. Both as casts expect the HwpControlEngine installed by
            // HwpFrameEngine's constructor.
            HwpAppProxy.GetInstance().SetXControlManager((FrameEngine.ControlEngine as HwpControlEngine).XDialogManager.GetXControlManager());
            (FrameEngine.ControlEngine as HwpControlEngine).XDialogManager.GetXControlAgent().SetAppProxy(new XControl.AppProxyImpl());

            // Set last, so a failure in any earlier step leaves the flag false.
            this.IsInitAppEngine = true;

            return true;
        }

        /// <summary>
        /// Attaches the dispatcher handlers before native post-initialization runs.
        /// OnThreadFilterMessage arms idle processing and OnThreadIdle consumes it.
        /// </summary>
        public bool PostInitAppEngine()
        {
            // idle event 추가
            System.Windows.Interop.ComponentDispatcher.ThreadFilterMessage += new ThreadMessageEventHandler(OnThreadFilterMessage);
            System.Windows.Interop.ComponentDispatcher.ThreadIdle += new EventHandler(OnThreadIdle);
            // The native result is returned as is; the handlers stay attached even when it is
            // false.
            return HwpAppProxy.GetInstance().PostInitInstance();
        }

        /// <summary>
        /// 어플리케이션을 종료한다.
        /// </summary>
        public void ExitAppEngine()
        {
            AppMain = null;

            // idle event 삭제
            System.Windows.Interop.ComponentDispatcher.ThreadFilterMessage -= new ThreadMessageEventHandler(OnThreadFilterMessage);
            // Removing through new delegate instances works because delegates compare equal when
            // they share target and method, so both handlers added in PostInitAppEngine are
            // detached.
            System.Windows.Interop.ComponentDispatcher.ThreadIdle -= new EventHandler(OnThreadIdle);
            // Frames are disposed before the native proxy exits and is disposed, and the dialog
            // manager is released only after that.
            HwpBaseFrameManager<HwpViewerFrame>.Instance.DeleteAll();



            HwpAppProxy.GetInstance().ExitInstance();
            HwpAppProxy.GetInstance().Dispose();

            // Family site 해제
            FrameEngine.ReleaseXDialogManager();

            // TalretecWebBrowser 컨트롤 종료
            TalretecWebBrowserUtil.Shutdown();
            TalretecWebBrowserUtil.Close();
        }

        /// <summary>
        /// 프로그램 실행 Shell 명령 처리
        /// </summary>
        public static void PreProcessShellCommand(CommandParser commandParser)
        {
            // Handles registration only: AppRegister calls RegisterServer(true) and AppUnregister
            // calls RegisterServer(false). Every other command passes through untouched and is run
            // later by ProcessShellCommand.
            switch (commandParser.ShellCommand)
            {
                case CommandParser.ShellCommandType.AppRegister:
                    {
                        HwpAppProxy.GetInstance().RegisterServer(true);
                    }
                    break;
                case CommandParser.ShellCommandType.AppUnregister:
                    {
                        HwpAppProxy.GetInstance().RegisterServer(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs the command line's command: documents open into the current frame, which the
        /// first request creates. Print commands close the frame they printed from.
        /// </summary>
        public bool ProcessShellCommand(CommandParser commandParser)
        {
            HwpBaseFrameManager<HwpViewerFrame> frames = HwpBaseFrameManager<HwpViewerFrame>.Instance;
            bool isShow = true;
            switch (commandParser.ShellCommand)
            {
                case CommandParser.ShellCommandType.AppRegister:
                case CommandParser.ShellCommandType.AppUnregister:
                    // PreProcessShellCommand has registered the server; nothing is opened.
                    Application.Current.Shutdown();
                    return true;
                // Embedded and automated starts create their frame hidden. An automated start also
                // registers the class objects before any frame exists.
                case CommandParser.ShellCommandType.appEmbedded:
                    isShow = false;
                    break;
                case CommandParser.ShellCommandType.appAutomated:
                    RegisterClassObjects();
                    isShow = false;
                    break;
            }

            // An existing current frame is reused; otherwise one is created with the chosen
            // visibility. A null frame, for example when CreateFrame hits its window limit, makes
            // the whole command fail.
            HwpViewerFrame frame = frames.Current;
            if (frame == null)
                frame = frames.CreateFrame(isShow);
            if (frame == null)
                return false;

            // An embedded start registers its document object once the frame exists and opens no
            // file.
            if (commandParser.ShellCommand == CommandParser.ShellCommandType.appEmbedded)
            {
                RegisterDocObject();
                return true;
            }

            // An empty conversion result ends the command with success and leaves the frame open
            // with no document.
            string path = ControlEngine.VfsManager.ConvertProtocolToFilePath(commandParser.SourcePath);
            if (string.IsNullOrEmpty(path))
                return true;

            uint openType = 0;
            // The tab-open option is read once and used only by plain open requests: the print
            // paths pass 0, and the AI path does not take it.
            HwpEngineSiteCli.GetInstance().GetProperty((int)HwpPropDef.HwpPropID.HPID_NEWTABOPEN_OPTION, ref openType);

            bool result = false;
            switch (commandParser.ShellCommand)
            {
                case CommandParser.ShellCommandType.AI:
                case CommandParser.ShellCommandType.AIWorkspace:
                    {
                        // A missing or non-numeric scenario leaves 0, since TryParse sets its out
                        // value to 0 on failure.
                        int scenario = 0;
                        int.TryParse(commandParser.Scenario, out scenario);
                        result = frame.OpenAIDocument(path, scenario);
                    }
                    break;
                case CommandParser.ShellCommandType.FilePrint:
                case CommandParser.ShellCommandType.FilePrintTo:
                    result = frame.OpenDocument(path, 0, 0);
                    // Printing and closing happen only if the document opened. On failure the
                    // frame stays open and false is returned.
                    if (result)
                    {
                        frame.PrintDocFromShell(commandParser.PrinterName, commandParser.PrintDefaultSetting);
                        frame.CloseFrame(0);
                    }
                    break;
                case CommandParser.ShellCommandType.FilePrintFootNote:
                case CommandParser.ShellCommandType.FilePrintFootNoteTo:
                    result = frame.OpenDocument(path, 0, 0);
                    if (result)
                    {
                        // The command line carries one footnote text; it is printed at the left.
                        frame.PrintDocFromShellFootNote(commandParser.PrinterName, commandParser.PrintFootnote,
                            string.Empty, string.Empty, commandParser.PrintDefaultSetting);
                        frame.CloseFrame(0);
                    }
                    break;
                // Exports to the parser's output path, then closes the frame in the same way as
                // the print cases.
                case CommandParser.ShellCommandType.PrintPdfEx:
                    result = frame.OpenDocument(path, 0, 0);
                    if (result)
                    {
                        frame.PrintPdfExFromShell(commandParser.OutputPath);
                        frame.CloseFrame(0);
                    }
                    break;
                default:
                    // Each path opens in turn, a HOSI link as its downloaded file (the first path
                    // is converted above); the result is that of the last one.
                    foreach (string sourcePath in commandParser.SourcePaths)
                    {
                        // Empty entries are skipped. Example: for paths [a, "", b], a and b are
                        // opened; if b fails, the command returns false even though a opened.
                        if (!string.IsNullOrEmpty(sourcePath))
                            result = frame.OpenDocument(sourcePath == commandParser.SourcePath ? path : ControlEngine.VfsManager.ConvertProtocolToFilePath(sourcePath), openType, 0);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Exit Command 수행 시 다른 방법으로 종료 되지 않게 LockApp상태로 열려있는 프레임을 닫는다.
        /// </summary>
        public void Exit()
        {
            // Set before any frame closes. The static flag stays true even if a close below is
            // cancelled.
            AppClose = true;
            int frameCount = HwpBaseFrameManager<HwpViewerFrame>.Instance.Count;

            // A single frame is closed directly with option 0, skipping the count of modified
            // documents and the shared prompt.
            if (frameCount == 1)
            {
                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.CloseFrame(0);
                return;
            }

            uint option = 0;

            int i = 0;
            int nMod = 0;
            bool bMulti = false;
            // Counts modified documents across frames, and the inner loop stops once the count
            // reaches two. Example: with three frames holding one modified document each, bMulti
            // is set while scanning the second frame.
            for (i = 0; i < frameCount; i++)
            {
                HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);
                int Doccount = frame.LayoutManager.DocCount;
                for (int j = 0; j < Doccount; j++)
                {
                    HwpAppDocProxy tmpPro = frame.DocManager.GetAt(j) as HwpAppDocProxy;
                    // Each document is taken from the frame's DocManager as an HwpAppDocProxy; a
                    // positive IsModified value counts as modified.
                    if (tmpPro.IsModified() > 0)
                    {
                        if (++nMod >= 2)
                        {
                            bMulti = true;
                            break;
                        }
                    }
                }
            }
            if (bMulti)
            {
                // One prompt covers all modified documents, and its answer maps to the close
                // option: 6 gives 0, 8 gives 1, 7 gives 2, 2 cancels the exit, and any other value
                // keeps 0.
                int result = Framework.InfoMessageUsingKey("IDS_ASK_TO_SAVEALL", "IDS_CLOSE_LAST", 6);
                if (result == 6)
                {
                    option = 0;
                }
                else if (result == 8)
                {
                    option = 1;
                }
                else if (result == 7)
                {
                    option = 2;
                }
                else if (result == 2)
                {
                    return;
                }
            }

            // Closes frameCount frames, taking the current frame each time and falling back to the
            // list from its end. The first CloseFrame that returns false stops the exit and leaves
            // the remaining frames open.
            for(i=0; i<frameCount; ++i)
            { 
                HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                if (frame == null)
                    frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(frameCount-i-1);

                if (!frame.CloseFrame(option)) return;
            }
        }


        /// <summary>
        /// 어플리케이션 Idle 한 상태일 때 호출되는 메소드
        /// </summary>
        /// <returns></returns>
        public bool OnIdle(int nIdleCount)
        {
            // The native side does its idle work first, and its return value decides whether
            // OnThreadIdle keeps calling.
            bool bMoreTime;
            bMoreTime = HwpAppProxy.GetInstance().OnIdle(nIdleCount);
            
            // Frame idle work runs only on the first pass after a qualifying message, and error
            // processing runs from the third pass on. Example: for counts 0, 1, 2, 3, frames idle
            // on 0, only the proxy runs on 1, and ProcessError also runs on 2 and 3.
            if (nIdleCount == 0)
                HwpBaseFrameManager<HwpViewerFrame>.Instance.OnIdle();

            if (nIdleCount >= 2)
                HwpAppProxy.GetInstance().ProcessError();

            return bMoreTime; // 계속 Idle 할지에 대한 여부. 
        }

        public void RegisterClassObjects()
        {
            HwpAppProxy.GetInstance().RegisterClassObjects();
        }

        public void RegisterDocObject()
        {
            HwpAppProxy.GetInstance().RegisterDocObject();
        }

        public void RegisterDRMModule()
        {
            HwpAppProxy.GetInstance().RegisterDRMModule();
        }

        public void HwpAppBeginClosing()
        {
            HwpAppProxy.GetInstance().HwpAppBeginClosing();
        }

        public void InitOleInplaceAction()
        {
            HwpAppProxy.GetInstance().InitOleInplaceAction();
        }

        /// <summary>
        /// SetLastError, GetLastError and ClearLastError use the native proxy's error slot, which
        /// is separate from the static LastError property; CreateFrame writes to both.
        /// </summary>
        public void SetLastError(Int32 errcode)
        {
            HwpAppProxy.GetInstance().SetLastError(errcode);
        }


        public Int32 GetLastError()
        {
            return (Int32)HwpAppProxy.GetInstance().GetLastError();
        }

        public void ClearLastError()
        {
            HwpAppProxy.GetInstance().ClearLastError();
        }

               
        public Int32 IsCrtBusy()
        {
            return (Int32)HwpAppProxy.GetInstance().IsCrtBusy();
        }

        /// <summary>
        /// 클립보드 뷰어 생성 및 어플리케이션 윈도우들의 워치 체인에 포함
        /// </summary>
        public void CreateClipboardViewer()
        {
            HwpAppProxy.GetInstance().CreateClipboardViewer();
        }

        /// <summary>
        /// Also returns early when the native error slot holds 13, the same code CreateFrame sets
        /// when the window limit is reached.
        /// </summary>
        void OnThreadIdle(object sender, EventArgs e)
        {
            // 도움말 호출 중이라면 return
            if (GetLastError() == 13)
            {
                return;
            }

            // Modal loops, including those pushed by the frame manager's OnEnableAllWindows,
            // suspend idle work without disarming it.
            if (ComponentDispatcher.IsThreadModal)
            {
                return;
            }

            // idleCount is post-incremented, so the first call after arming passes 0. Once OnIdle
            // returns false, idle work stops until OnThreadFilterMessage sees another qualifying
            // message.
            if (isIdle)
            {
                isIdle = this.OnIdle(idleCount++);
            }
        }

        /// <summary>
        /// Shared by the two dispatcher handlers: the filter arms isIdle and resets idleCount, and
        /// the idle handler consumes them.
        /// </summary>
        private int idleCount = 0;
        private bool isIdle = false;
        /// <summary>
        /// Runs for each message the dispatcher filters. It never sets handled, so every message
        /// continues on its way.
        /// </summary>
        void OnThreadFilterMessage(ref MSG msg, ref bool handled)
        {

            // Modal 상태이면 return
            if (ComponentDispatcher.IsThreadModal)
            {
                return;
            }

            if (IsIdleMessage(msg) == true)
            {
                isIdle = true;
                idleCount = 0;
            }
        }
        /// <summary>
        /// Returns true for messages that restart idle processing. A WM_TIMER counts only while the
        /// left button is down, which is when GetKeyState's high byte is nonzero; mouse moves,
        /// paints and system timers never count. Example: a key press returns true, while a timer
        /// with the button up returns false.
        /// </summary>
        private bool IsIdleMessage(MSG msg)
        {
            // 마우스 왼쪽 버튼이 눌려 있지 않은 상태의 타이머 메시지는 Idle 로 전환하지 않음
            if (msg.message == WM_TIMER)
            {
                if ((NativeMethods.GetKeyState(VK_LBUTTON) & 0xFF00) == 0)
                {
                    return false;
                }
            }

            if (msg.message == WM_MOUSEMOVE
              || msg.message == WM_NCMOUSEMOVE
              || msg.message == WM_PAINT
              || msg.message == WM_SYSTIMER)
            {
                return false;
            }

            // 0x7FFF 이상의 메시지에 대해서는 idle 상태로 들어가지 않도록 하기.
            if (msg.message >= 0x7FFF)
            {
                return false;
            }

            return true;
        }
    }
}

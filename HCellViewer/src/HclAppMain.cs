/*
 * Starts the viewer process. Main parses the command line, may show a splash, checks a native DLL
 * against a stored SHA-256 digest and loads it, then AppStart builds an HclAppMain and calls Run.
 * In single-process mode, Run looks for a running copy of the same executable, passes its command
 * line over through a memory-mapped file and a posted UM_FILE_OPEN message, and exits; otherwise
 * it creates the WPF Application and blocks in its message loop. OnApplicationStartup and
 * OpenFromOtherInstance both go through StartApp, which re-posts itself on the dispatcher while
 * startup or another start is still in progress. The static splash is shared by all these steps
 * and is closed when the first frame loads, when startup fails or at exit. The process shuts down
 * explicitly once all frames close.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Xml;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Interop;
using System.Threading;
using System.Runtime.InteropServices;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Static;
using Talretec.Util;
using Talretec.SplashScreen;
using Talretec.Controls.Native;

namespace Hcl
{
    sealed partial class HclAppMain
    {
        /// <summary>
        /// Single splash window for the process. It is static so Main can show it before any
        /// HclAppMain exists, and it is set to null each time it is closed.
        /// </summary>
        static Talretec.SplashScreen.SplashScreen splash = null;
        /// <summary>
        /// Set once the splash is shown. ShowSplash returns early while it is true, so a splash
        /// built in Main is not rebuilt by StartApp.
        /// </summary>
        static bool isShowSplash = false;

        public const string ProductName = "hoffice";
        public const string VersionName = "130";
        public const string AppName = "HCellViewer";
        /// <summary>
        /// The version is part of both mutex names, and Main and Run also append the lowercased
        /// executable path.
        /// </summary>
        const string AppMutexName = "HclAppMain_" + VersionName;
        const string AppFrameMutexName = AppMutexName + "_Frame";

        static bool isInitApp = false;
        Application application;
        /// <summary>
        /// Keeps OnApplicationDispatcherUnhandledException from re-entering while its message box
        /// is open and pumping messages.
        /// </summary>
        bool inDispatcherUnhandledException = false;
        /// <summary>
        /// Set true only at the end of OnApplicationStartup; until then, StartApp calls without
        /// isForce are re-posted.
        /// </summary>
        bool isStartUp;

        private string unhandledExceptionMessage = "An error occured while running the program.\nDo you want to exit?";

        /// <summary>
        /// Named mutex whose name identifies this executable; FrameManager_AllFrameClosed releases
        /// and disposes it.
        /// </summary>
        static Mutex appMutex = null;
        /// <summary>
        /// The first single-process instance creates this mutex already owned; a later instance
        /// waits on the same name in Run before passing on its command line.
        /// </summary>
        public static Mutex FrameMutex = null;
        /// <summary>
        /// Message id posted to a running instance's frame window. Its lParam carries the
        /// memory-mapped file key, or zero when there are no arguments.
        /// </summary>
        public static uint UM_FILE_OPEN = OSUtil.AddUACWindowMessageFilter(1226);

        /// <summary>
        /// Set while StartApp runs InitApp and ProcessShellCommand; while it is set, non-forced
        /// start requests are re-posted.
        /// </summary>
        bool lockStartApp = false;
        /// <summary>
        /// The constructor sets HCELL mode; OpenFromOtherInstance drops requests whose Excel-mode
        /// flag disagrees with it.
        /// </summary>
        HCLAUTO_MODE automationMode { get; set; }

        public HclAppMain()
        {
            automationMode = HCLAUTO_MODE.HCLAUTO_HCELL_MODE;
        }

#region BlackFort
        public enum HCLAUTO_MODE
        {
            HCLAUTO_HCELL_MODE = 1,
            HCLAUTO_EXCEL_MODE,
        }

        /// <summary>
        /// LoadBlackFort results: 0 when the option file disables loading, 1 when the DLL is
        /// loaded, -1 on any failure.
        /// </summary>
        const int NO_USE_LOAD = 0;
        const int SUCCESS_LOAD = 1;
        const int FAIL_LOAD = -1;

        /// <summary>
        /// Starts as FAIL_LOAD; Main overwrites it with the LoadBlackFort result.
        /// </summary>
        static int isLoadedBlackFort = FAIL_LOAD;

        const string _BLACKFORT_HASH_VALUE = "034BD5006089C71669B3033322BFC4DEF8FE2639223DB4896C2AAE2242C62337";
        const string _BFAMD_HASH_VALUE = "cf1e6ed6e6df8b9f058f792c5b1b82a4c0895f3373799ffce7d378e2c55da5ef";

        /// <summary>
        /// Runs these checks in order: the option check, reuse of a module that is already loaded,
        /// the path, file existence, the SHA-256 match, and finally LoadLibraryW. Each failing step
        /// writes a trace line and returns.
        /// </summary>
        static int LoadBlackFort()
        {
            if (!PreCheckBlackFort()) {
                Trace.WriteLine("LoadBlackFort() : NO_USE_LOAD");
                return NO_USE_LOAD;
            }

            // A module already mapped from this path counts as loaded, and the file is not hashed
            // again.
            if (GetModuleBlackFort() != IntPtr.Zero) {
                Trace.WriteLine("LoadBlackFort() : GetModuleBlackFort_SUCCESS_LOAD");
                return SUCCESS_LOAD;
            }

            string dllPath = string.Empty;
            GetPathBlackFort(ref dllPath);
            if (string.IsNullOrEmpty(dllPath)) {
                Trace.WriteLine("LoadBlackFort() : Path is NullOrEmpty");
                return FAIL_LOAD;
            }

            if (!System.IO.File.Exists(dllPath)) {
                Trace.WriteLine("LoadBlackFort() : File Not Found");
                return FAIL_LOAD;
            }

            System.IO.FileStream stream = null;
            SHA256 managed = null;
            byte[] hash;

            try {
                stream = new System.IO.FileStream(dllPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                if (stream == null) {
                    Trace.WriteLine("LoadBlackFort() : FileStream is Null");
                    return FAIL_LOAD;
                }
                // The stream and hasher are disposed as soon as the hash is computed, so the file
                // is not held open when LoadLibraryW maps it.
                managed = new SHA256Managed();
                hash = managed.ComputeHash(stream);
                stream.Dispose();
                stream = null;
                managed.Clear();
                managed.Dispose();
                managed = null;
                string checkSum = string.Empty;
                // Each byte becomes two uppercase hex digits, so the 32-byte digest gives a
                // 64-character string; for example, byte 0x3A adds "3A".
                for (int i = 0; i < hash.Length; i++) {
                    checkSum += string.Format("{0:X2}", hash[i]);
                }
                if (string.IsNullOrEmpty(checkSum)) {
                    Trace.WriteLine("LoadBlackFort() : Hash is NullOrEmpty");
                    return FAIL_LOAD;
                }

                // Any difference from the stored digest, letter case included, rejects the file
                // before it is loaded.
                if (checkSum.CompareTo(_BLACKFORT_HASH_VALUE) != 0) {
                    Trace.WriteLine("LoadBlackFort() : Hash Doesn't Match");
                    return FAIL_LOAD;
                }
            }
            catch (Exception ex) {
                // Open and read errors end up here; the stream and hasher are cleaned up only if
                // they are still held.
                Trace.WriteLine("LoadBlackFort() : " + ex.ToString());
                if (stream != null) {
                    stream.Dispose();
                    stream = null;
                }
                if (managed != null) {
                    managed.Clear();
                    managed.Dispose();
                    managed = null;
                }
                return FAIL_LOAD;
            }

            // Only a file whose digest matched reaches this call.
            if (NativeMethods.LoadLibraryW(dllPath) == IntPtr.Zero) {
                Trace.WriteLine("LoadBlackFort() : Failed To Load");
                return FAIL_LOAD;
            }

            Trace.WriteLine("LoadBlackFort() : SUCCESS_LOAD");
            return SUCCESS_LOAD;
        }

        static void UnLoadBlackFort()
        {

        }

        /// <summary>
        /// Returns the handle of a module loaded from the expected DLL path. Returns zero if the
        /// path is empty or no such module is loaded.
        /// </summary>
        static IntPtr GetModuleBlackFort()
        {
            string dllPath = string.Empty;
            GetPathBlackFort(ref dllPath);
            if (string.IsNullOrEmpty(dllPath))
                return IntPtr.Zero;

            return NativeMethods.GetModuleHandleW(dllPath);
        }
        /// <summary>
        /// Returns false only when the option file exists and its root holds
        /// Common/OptionInfo/DisableBlackFort with a value attribute that parses to 1. A missing
        /// file, node or attribute, any other value, or any read or parse error leaves loading
        /// enabled.
        /// </summary>
        static bool PreCheckBlackFort()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify);
            string sHomePath = string.Format(@"{0}\Talretec\", appData); //%APPDATA%/Talretec/
            string fHomePath = string.Format(@"{0}User\", sHomePath); //%APPDATA%/Talretec/User/
            // The option file sits in a subfolder named by VersionName, so each version reads its
            // own settings.
            string saveInfoPath = string.Format(@"{0}Common\{1}\optionInfo.xml", fHomePath, VersionName); //%APPDATA%/Talretec/User/Common/{buildNo}/optionInfo.xml

            if (string.IsNullOrEmpty(saveInfoPath))
                return true;
            try {
                if (!System.IO.File.Exists(saveInfoPath))
                    return true;

                XmlDocument theXmlDoc = new XmlDocument();
                // With no resolver set, Load fetches no external DTDs or entities the file refers
                // to.
                theXmlDoc.XmlResolver = null;
                theXmlDoc.Load(saveInfoPath);

                string rootElement = @"Common";
                string elementLevel1 = @"OptionInfo";
                string elementLevel2 = @"DisableBlackFort";
                string attributeName = @"value";

                XmlNode doc = theXmlDoc.DocumentElement;
                if (doc == null)
                    return true;

                XmlNode commonNode = doc.SelectSingleNode(rootElement);
                if (commonNode == null)
                    return true;

                XmlNode optionInfoNode = commonNode.SelectSingleNode(elementLevel1);
                if (optionInfoNode == null)
                    return true;

                XmlNode blackFortNode = optionInfoNode.SelectSingleNode(elementLevel2);
                if (blackFortNode == null)
                    return true;

                if (blackFortNode.Attributes[attributeName] == null)
                    return true;

                // int.Parse throws on non-numeric text, and the empty catch then falls through to
                // the default true.
                if (int.Parse(blackFortNode.Attributes[attributeName].Value) == 1)
                    return false;
            }
            catch (Exception ex) {
            }

            return true;
        }

        /// <summary>
        /// Builds the DLL path next to the executing assembly. If the assembly location gives no
        /// directory, it falls back to the domain base directory.
        /// </summary>
        static void GetPathBlackFort(ref string blackFortPath)
        {
            string exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrEmpty(exeDir))
                exeDir = AppDomain.CurrentDomain.BaseDirectory;
            if (exeDir[exeDir.Length - 1] != '\\')
                exeDir += '\\';

            exeDir += "\\A3Dll32.dll";
            blackFortPath = exeDir;
        }
#endregion BlackFort

        /// <summary>
        /// Shows the splash at most once. The window is placed from the saved frame position, or
        /// from an empty rect when none was saved, and uses the theme's UX file or the default one.
        /// </summary>
        public static void ShowSplash(double progress = 0)
        {
            if (isShowSplash) return;

            ProfileUtil.Current("스플래쉬 출력 직전");
            ProfileUtil.Begin("스플래쉬 출력 - 위치정보 획득");

            Size size = new Size();
            Point location = new Point();
            Rect primaryRect = new Rect();
            if (RecentManager.GetFramePositionInfo(AppName, VersionName, ref location, ref size))
                primaryRect = new Rect(location, size);

            Rect workingRect = CoordinateUtil.GetWorkingRect(primaryRect); // 듀얼모니터일 경우 Primary Monitor의 Rect

            ThemeInfo themeInfo = ThemeInfo.CreateThemeInfo(AppName, VersionName);
            string culture = PathManager.GetRealCultureName(null, themeInfo, AppName, VersionName);

            ProfileUtil.End("스플래쉬 출력 - 위치정보 획득");

            ProfileUtil.Begin("스플래쉬 출력 - Splash 윈도우 생성");

            splash = new Talretec.SplashScreen.SplashScreen(AppName, themeInfo.UxXmlName == null ? PathManager.DefaultUxXmlName : themeInfo.UxXmlName, PathManager.DefaultUxXmlName, culture,
                                          PathManager.IsRtlCulture(culture), PathManager.ExeDir, workingRect);

            ProfileUtil.End("스플래쉬 출력 - Splash 윈도우 생성");

            ProfileUtil.Begin("스플래쉬 출력 - Show()");

            splash.Show(progress);
            isShowSplash = true;

            ProfileUtil.End("스플래쉬 출력 - Show()");

            ProfileUtil.Current("스플래쉬 출력");
        }

        /// <summary>
        /// Advances the splash bar: Main reports 5, Run 10, and OnApplicationStartup 15 and 20.
        /// Viewer mode skips this, and nothing changes once the bar reaches 100.
        /// </summary>
        public static void UpdateSplashProgress(double value)
        {
            if (HclApp.Instance.IsViewer())
                return;

            if (splash != null && splash.Progress < 100)
            {
                ProfileUtil.Begin("UpdateSplashProgress(" + value.ToString() + ")");
                splash.Progress = value;
                // Calls from Main come before any dispatcher loop runs, so the WinForms message
                // pump is run here to let the splash repaint on the busy startup thread.
                System.Windows.Forms.Application.DoEvents();
                ProfileUtil.End("UpdateSplashProgress(" + value.ToString() + ")");
            }
        }

        /// <summary>
        /// Hides without closing, so RestoreSplash can show the same window again after a modal
        /// dialog.
        /// </summary>
        void HideSplash()
        {
            if (splash != null && isShowSplash)
                splash.Hide();
        }

        void RestoreSplash()
        {
            if (splash != null && isShowSplash)
            {
                // If the framework reports a changed splash, the image is swapped before the
                // window is shown again with progress 0.
                if (((Framework)HclApp.Framework).SplashChanged)
                {
                    splash.ChangeSplashImage();
                }
                splash.Show(0);
            }
        }

        [STAThread]
        public static void Main(string[] args)
        {
            // 글로벌뮤텍스 생성 (단일 프로세스 실행 확인용)
            HclCommandParser commandParser = new HclCommandParser();
            // The arguments are parsed here only to decide single-process mode and whether to show
            // the logo; OnApplicationStartup parses them again from StartupEventArgs.
            commandParser.ExecuteParsing(args);

            bool isSingleProcess = commandParser.IsSingleProcessType();

            if (!isInitApp) {
                if (commandParser.ShowLogo) {
                    // Backslashes are removed because a backslash in a kernel object name is read
                    // as a namespace separator. For example, C:\Apps\HCellViewer.exe becomes
                    // c:appshcellviewer.exe, giving one mutex per install location.
                    string processPath = Process.GetCurrentProcess().MainModule.FileName.Replace("\\", string.Empty).ToLower();
                    // The splash and frame mutex are set up only when OpenMutex reports false, the
                    // same result that makes Run start its own application instead of forwarding.
                    if (!OSUtil.OpenMutex(AppMutexName + processPath, ref appMutex)) {
                        if (isSingleProcess)
                            FrameMutex = new Mutex(true, AppFrameMutexName + processPath);

                        if (!HclApp.Instance.IsViewer())
                            ShowSplash(1);
                    }
                }
            }

            ProfileUtil.Begin("Main - ActivateMultiCoreJit");

            //In case of 32bit OS, This call is returning ERROR_PROCESS_MODE_ALREADY_BACKGROUND which is not fail case.
            StartupOptimization.ActivateMultiCoreJit(AppName);

            ProfileUtil.End("Main - ActivateMultiCoreJit");

            ProfileUtil.Begin("Main - LoadBlackFort");
            // Main goes on to AppStart whatever the result.
            isLoadedBlackFort = LoadBlackFort();
            ProfileUtil.End("Main - LoadBlackFort");

            UpdateSplashProgress(5);

            // AppStart returns only after the WPF message loop ends or after a request has been
            // forwarded, so the lines below run at process exit.
            AppStart(args, isSingleProcess);

            UnLoadBlackFort();
            ProfileUtil.Exit();
        }

        static public bool AppStart(string[] args, bool isSingleProcess)
        {
            ProfileUtil.Current("HclAppMain::AppStart 진입");

            // When a reboot is pending or the display is in reduced color mode, startup is refused
            // before any Application is created.
            if (CommonUtil.IsRequiredReboot()) return false;
            if (CommonUtil.IsReducedColorMode()) return false;

            HclAppMain app = new HclAppMain();

            return app.Run(isSingleProcess, args);
        }

        /// <summary>
        /// Always returns false; the value does not report success.
        /// </summary>
        bool Run(bool isSingleInstance, string[] commandline)
        {
            if (isSingleInstance)
            {
                // 글로벌뮤텍스로 단일 프로세스 실행 확인
                Process currProcess = Process.GetCurrentProcess();
                string processPath = currProcess.MainModule.FileName.Replace("\\", string.Empty).ToLower();

                // A true result means an instance for this executable path already exists, so this
                // process forwards its request and quits without creating an Application.
                if (OSUtil.OpenMutex(AppMutexName + processPath, ref appMutex))
                {
                    try
                    {
                        FrameMutex = new Mutex(true, AppFrameMutexName + processPath);
                        // Blocks until the holder releases the frame mutex. If the mutex was
                        // abandoned, WaitOne throws AbandonedMutexException after acquiring it,
                        // and the catch skips the release and disposal below.
                        FrameMutex.WaitOne();

                        FrameMutex.ReleaseMutex();
                        FrameMutex.Dispose();
                        FrameMutex = null;
                    }
                    catch (AbandonedMutexException ex) { }

                    // Stays zero when there are no arguments, which tells the receiver there is
                    // nothing to read.
                    long threadId = 0;
                    if (commandline.Length > 0)
                    {
                        //Shell Open 시 생성된 프로세스에서 생성된 MemoryMappedFile Writer와
                        //이 새로 올리려는 프로세스에서 읽어 들여 Open 해줄 정보를 공유한다.
                        threadId = currProcess.Id;
                        // The process id is the key of the memory-mapped file that holds the
                        // command line. It is sent as lParam so the receiver can read the data
                        // back, as OpenFromOtherInstance does.
                        OSUtil.CreateOpenMemoryMappedFile(AppName, VersionName, commandline, ref threadId);
                    }

                    foreach (Process process in Process.GetProcessesByName(currProcess.ProcessName))
                    {
                        try
                        {
                            // Only other processes started from the same executable file, compared
                            // case-insensitively, are candidates.
                            if (process.Id != currProcess.Id && string.Compare(process.MainModule.FileName, currProcess.MainModule.FileName, true) == 0)
                            {
                                IntPtr frameWnd = FrameManager.FindFirstFrameWindowImplHandle(process, AppName, false);
                                if (frameWnd != IntPtr.Zero)
                                {
                                    if (commandline.Length == 0)
                                        NativeMethods.PostMessage(frameWnd, UM_FILE_OPEN, IntPtr.Zero, IntPtr.Zero);
                                    else
                                        NativeMethods.PostMessage(frameWnd, UM_FILE_OPEN, IntPtr.Zero, new IntPtr(threadId));

                                    // Stops at the first instance that has a frame window; a
                                    // process that throws on access is skipped.
                                    return false;
                                }
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // Handle the case where the process is not running
                            continue;
                        }
                        catch (Win32Exception)
                        {
                            // Handle the case where the process is not accessible
                            continue;
                        }
                    }

                    // If no running frame is found, the request is dropped and this process still
                    // exits.
                    return false;
                }
            }

            UpdateSplashProgress(10);

            ProfileUtil.Begin("HclAppMain::Run - new Application");
            application = new Application();

            // Closing windows does not end the application. It ends only through Shutdown in
            // FrameManager_AllFrameClosed or after a failed start in OnApplicationStartup.
            application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            application.Startup += new StartupEventHandler(OnApplicationStartup);
            application.Exit += new ExitEventHandler(OnApplicationExit);

            application.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(OnApplicationDispatcherUnhandledException);
            ProfileUtil.End("HclAppMain::Run - new Application");

            // Blocks in the dispatcher loop; Startup fires first and runs OnApplicationStartup.
            application.Run();

            application.Startup -= new StartupEventHandler(OnApplicationStartup);
            application.Exit -= new ExitEventHandler(OnApplicationExit);
            application.DispatcherUnhandledException -= new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(OnApplicationDispatcherUnhandledException);
            return false;
        }

        /// <summary>
        /// Handles a start request from another instance. A non-zero id reads that process's
        /// command line back from the memory-mapped file, and a request whose Excel-mode flag
        /// differs from automationMode is ignored. A zero id or missing data starts with an empty
        /// command line.
        /// </summary>
        public void OpenFromOtherInstance(long threadId)
        {
            HclCommandParser commandParser = new HclCommandParser();
            commandParser.IsOpenFromOtherInstance = true;

            if (threadId != 0)
            {
                string[] commandline = OSUtil.ReadOpenMemoryMappedFile(AppName, VersionName, threadId);
                if (commandline != null)
                {
                    commandParser.ExecuteParsing(commandline);
                    if (commandParser.IsXlMode != (automationMode == HCLAUTO_MODE.HCLAUTO_EXCEL_MODE))
                        return;
                }
            }

            // Not forced, so StartApp defers it until startup has finished and no other start is
            // running.
            StartApp(commandParser);
        }

        void OnApplicationStartup(object sender, StartupEventArgs e)
        {
            ProfileUtil.Begin("HclAppMain::OnApplicationStartup - HclCommandParser::ExecuteParsing");

            HclCommandParser commandParser = new HclCommandParser();
            commandParser.ExecuteParsing(e.Args);

            ProfileUtil.End("HclAppMain::OnApplicationStartup - HclCommandParser::ExecuteParsing");

            UpdateSplashProgress(15);

            ProfileUtil.Begin("HclAppMain::OnApplicationStartup - PreProcessShellCommand");

            HclApp.Instance.PreProcessShellCommand(commandParser); // 커맨드라인에 따라 런타임 옵션 적용

            ProfileUtil.End("HclAppMain::OnApplicationStartup - PreProcessShellCommand");

            UpdateSplashProgress(20);

            // Forced, so StartApp skips its deferral for the first start. On failure the splash is
            // closed and, since shutdown is explicit, the application is shut down here.
            if (StartApp(commandParser, true) == false)
            {
                if (splash != null)
                {
                    splash.Close();
                    splash = null;
                }

                application.Shutdown();
            }

            // Set only after the first start, so calls queued at ApplicationIdle can go ahead from
            // now on.
            isStartUp = true;
        }

        /// <summary>
        /// Closes the splash and clears the saved positions of three other frame names. It then
        /// resets recent files, exits the app engine and frame engine, and clears the app registry,
        /// in that order.
        /// </summary>
        void OnApplicationExit(object sender, ExitEventArgs e)
        {
            if (splash != null) {
                splash.Close();
                splash = null;
            }

            HclApp.ControlEngine.RecentManager.ClearFramePosition("HPhoto");
            HclApp.ControlEngine.RecentManager.ClearFramePosition("TextTo3D");
            HclApp.ControlEngine.RecentManager.ClearFramePosition("TalretecFinder");

            HclApp.Instance.ResetRecentFile();
            HclApp.Instance.ExitAppEngine();
            HclApp.Instance.FrameEngine.Exit();
            HclApp.Instance.ClearAppRegistry();
        }

        /// <summary>
        /// Unhandled UI-thread exceptions of the memory, COM and Win32 kinds are marked handled
        /// without a prompt. Any other kind shows a Yes/No box: Yes leaves it unhandled so WPF ends
        /// the process, and No marks it handled and keeps running.
        /// </summary>
        void OnApplicationDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
			// An exception raised while the message box below is pumping messages is swallowed
			// instead of opening a second box.
			if (inDispatcherUnhandledException) {
				e.Handled = true;
				return;
			}

            inDispatcherUnhandledException = true;

            // Logging comes before the filtering, so the silently handled kinds are also recorded
            // when the option is on.
            if (((Framework)HclApp.Framework).IsOption("EnableExceptionLog"))
                HclApp.ControlEngine.LogManager.SaveExceptionLog(e);

			if (e.Exception is InsufficientMemoryException) {
                e.Handled = true;
                inDispatcherUnhandledException = false;
				return;
			}

            if (e.Exception is COMException) {
                e.Handled = true;
                inDispatcherUnhandledException = false;
                return;
            }

            if (e.Exception is OutOfMemoryException) {
                // A full garbage collection is forced before the application continues.
                GC.Collect();
                inDispatcherUnhandledException = false;
				e.Handled = true;
				return;
			}

			if (e.Exception is Win32Exception) {
                e.Handled = true;
                inDispatcherUnhandledException = false;
				return;
			}

			// The default text is the full exception string; it is shortened below when both the
			// message and the stack trace are present.
			string msg = "\n\n" + e.Exception.ToString();
			string colonString = ")";
			if (!string.IsNullOrEmpty(e.Exception.Message) && !string.IsNullOrEmpty(e.Exception.StackTrace))
			{
				// 이후 문자열은 이미지 로딩 등의 부가 정보이므로 제거
				int colonStringPos = e.Exception.StackTrace.IndexOf(colonString);
				// The stack trace is cut just after its first ')'. For example, "at A.B(Int32 x)
				// at C.D()" keeps "at A.B(Int32 x)", which normally leaves only the top frame.
				if (0 < colonStringPos)
				{
					Type exceptionType = e.Exception.GetType();
					string exceptionTypeName = exceptionType != null ? exceptionType.Name : "Unknown";
					msg = string.Format("\n\n{0} : {1}\n\n{2}", exceptionTypeName, e.Exception.Message, e.Exception.StackTrace.Substring(0, colonStringPos + 1));
				}
			}

            // Only a Yes answer leaves Handled false.
            if (System.Windows.MessageBox.Show(unhandledExceptionMessage + msg, HclApp.PathManager.AppName, MessageBoxButton.YesNo, MessageBoxImage.Error) != MessageBoxResult.Yes) {
                e.Handled = true;
            }

            inDispatcherUnhandledException = false;
        }

        /// <summary>
        /// Runs one start request. Returns true when the start completes or is deferred, and false
        /// when InitApp or ProcessShellCommand fails; lockStartApp is cleared on every path after
        /// it is set.
        /// </summary>
        bool StartApp(HclCommandParser commandParser, bool isForce = false)
        {
            // App Starting 와중에 다시 App Start 요청이 들어오면 Modal Active
            if (isInitApp && HclApp.FrameManager.ActivateSubModalFrame())
                return true;

            // Before startup has finished, or while another start holds the lock, the request
            // re-posts itself at ApplicationIdle and retries until it may run.
            if (!isForce && (!isStartUp || lockStartApp))
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new System.Action(() => { StartApp(commandParser, false); }));
                return true;
            }

            // While the current frame shows a system dialog, the request is retried at Background
            // priority.
            if (!isForce && isInitApp && HclApp.ControlEngine != null && HclApp.ControlEngine.FrameSite != null && HclApp.ControlEngine.FrameSite.GetSystemDialogHandle(HclApp.ControlEngine.FrameSite.CurrentFrame) != IntPtr.Zero)
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Action(() => StartApp(commandParser, false)));
                return true;
            }

            lockStartApp = true;

            // A system modal dispatch still open is cleared before the app starts.
            if (ComponentDispatcher.IsThreadModal)
            {
                HclApp.ControlEngine.DlgManager.ClearModal();
            }

            if (isInitApp == false)
            {
                // 스플래쉬를 너무 일찍 보여주는 문제 (APPMAINFRAME 등록 시점으로 수정)
                if (commandParser.ShowLogo)
                {
                    // ShowSplash returns at once if Main has already shown a splash.
                    if (!HclApp.Instance.IsViewer())
                        ShowSplash(0);
                }
            }

            if (!InitApp(commandParser))
            {
                lockStartApp = false;
                return false;
            }
            
            // On a first run this may show a consent dialog before the shell command is processed.
            AgreeUsabilityDataUsage(HclApp.ControlEngine);

            // 뷰어 광고 표시 여부 설정
            HclApp.Instance.FrameEngine.ControlEngine.SetShowAdView(ViewerUtil.IsViewerAdActive());

            if (!HclApp.Instance.ProcessShellCommand(commandParser, isForce))
            {
                lockStartApp = false;
                return false;
            }

            lockStartApp = false;
            return true;
        }

        /// <summary>
        /// Attaches this instance to HclApp and initializes the frame engine. Only if that succeeds
        /// does it subscribe to the first-frame and all-closed notifications.
        /// </summary>
        bool InitFrameEngine()
        {
            HclApp.Instance.AppMain = this;
            // AppName is a constant that contains "viewer", so this branch always runs; the prefix
            // is set whenever the control engine and path manager exist.
            if (AppName.ToLower().Contains("viewer") == true)
            {
                if (HclApp.Instance.FrameEngine.ControlEngine != null && HclApp.Instance.FrameEngine.ControlEngine.PathManager != null)
                {
                    HclApp.Instance.FrameEngine.ControlEngine.PathManager.CommonResourcePrefix = "Talretec.OfficeViewer";
                }
            }
            ProfileUtil.Begin("HclAppMain::InitFrameEngine - FrameEngine.Init");
            // On failure the profiling section is left open and no frame events are hooked.
            if (HclApp.Instance.FrameEngine.Init(ProductName, VersionName, AppName) == false)
                return false;
            ProfileUtil.End("HclAppMain::InitFrameEngine - FrameEngine.Init");

            //FrameEngine Initialize 성공했으면
            //Frame Manager Notification
            HclApp.Instance.FrameEngine.FrameManager.FirstFrameLoaded += new EventHandler(FrameManager_FirstFrameLoaded);
            HclApp.Instance.FrameEngine.FrameManager.AllFrameClosed += new EventHandler(FrameManager_AllFrameClosed);
            return true;
        }

        /// <summary>
        /// Closes the splash once a frame shows. It then queues DelayInitialize at Background
        /// priority on that frame's dispatcher, so it runs after input and render work already
        /// queued.
        /// </summary>
        void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
        {
            ProfileUtil.Current("프레임 출력");

            if (sender != null)
            {
                if (splash != null)
                {
                    splash.Close();
                    splash = null;
                }

                ((Framework)HclApp.Framework).RemoveAppSplashDelegate();    // AppSplash 이미지 변환 완료되면 Delegate는 즉시 제거한다.

                ((Talretec.Controls.Views.View)(sender as FrameWindow)).GetNativeImpl().Dispatcher.BeginInvoke(new System.Action(() => HclApp.Instance.DelayInitialize()), System.Windows.Threading.DispatcherPriority.Background, null);
            }
        }

        /// <summary>
        /// ReleaseMutex throws ApplicationException when this thread does not own the mutex, and
        /// that is ignored. Shutdown must be called here because the application shuts down only
        /// explicitly.
        /// </summary>
        void FrameManager_AllFrameClosed(object sender, EventArgs e)
        {
            if (appMutex != null)
            {
                try
                {
                    appMutex.ReleaseMutex();
                }
                catch (ApplicationException) { }

                appMutex.Dispose();
                appMutex = null;
            }

            application.Shutdown();
        }

        /// <summary>
        /// Asks for usage-data consent only when usability logging is enabled, neither TFOffice nor
        /// DisableOnlineService is set, and both consent options are still empty. The answer is
        /// stored in both options: "1" if accepted, "0" otherwise, including when the dialog closes
        /// without a result.
        /// </summary>
        void AgreeUsabilityDataUsage(Talretec.Controls.Engine engine)
        {
            if (engine != null && engine.Framework != null)
            {
                //Log 수집 여부를 권한으로 넘겨 받은 상태라면, 여기서 처리를 완료하고 수집으로 넘긴다.
                if (!engine.LogManager.IsEnableUsabilityLog())
                {
                    return;
                }

                if (engine.Framework.IsOption("TFOffice") ||
                    engine.Framework.IsOption("DisableOnlineService"))
                {
                    //테스트팀 요청 및 시연 용도
                    return;
                }

                if (engine.Framework.GetOptionString("EnableUsabilityLog") == "" && 
                    engine.Framework.GetOptionString("EnableUsabilityLogSending") == "")
                {
                    Talretec.Office.Dlg.UsabilityDataDlg dlg = new Talretec.Office.Dlg.UsabilityDataDlg(engine);
                    // The splash is hidden so it does not cover the dialog, and RestoreSplash
                    // shows it again afterwards.
                    HideSplash();
                    string value = dlg.ShowDialog() == true ? "1" : "0";

                    engine.Framework.SetOptionString("EnableUsabilityLog", value, true);
                    engine.Framework.SetOptionString("EnableUsabilityLogSending", value, true);
                    RestoreSplash();
                }
            }
        }
    }
}

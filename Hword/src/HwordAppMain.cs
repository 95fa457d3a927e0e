/*
 * Starts the Hword application, makes sure only one copy runs per executable path, and verifies
 * and loads a native module next to the assembly. Main parses the arguments and sets up the named
 * mutexes. It then calls LoadBlackFort, which reads an XML option, checks a SHA-256 hash and loads
 * the DLL. Next it calls AppStart, which either forwards the command line to an already running
 * copy or runs a WPF Application. Inside that Application, StartApp does the initialization and
 * runs the shell command. The static appMutex and FrameMutex are shared between the
 * single-instance checks in Main and Run and the release in FrameManager_AllFrameClosed.
 */
namespace Hword
{
    using Talretec.Controls;
    using Talretec.Office.Controls;
    using Talretec.Util;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using System.Xml;
    using Environment = System.Environment;

    public sealed partial class HwordAppMain
    {
        /// <summary>
        /// Each name gets the lower-cased executable path with backslashes removed appended to it,
        /// so copies installed in different folders do not block each other.
        /// </summary>
        const string AppMutexName = "HwordViewerAppMain_130";
        const string AppFrameMutexName = "HwordViewerAppMain_130_Frame";

        /// <summary>
        /// Created only in Run when this process becomes the running instance;
        /// FrameManager_AllFrameClosed and OnApplicationStartup call Shutdown on it.
        /// </summary>
        private Application application = null;
        private static bool IsInitApp = false;

        /// <summary>
        /// Filled by OSUtil.OpenMutex in Main or Run, and released and disposed when the last frame
        /// closes.
        /// </summary>
        private static Mutex appMutex = null;
        /// <summary>
        /// Main creates it owned before startup, and a second process in Run waits on it, so that
        /// process does not forward its command line too early.
        /// </summary>
        public static Mutex FrameMutex = null;
        /// <summary>
        /// Set while StartApp initializes, so that nested or queued StartApp calls are deferred
        /// instead of initializing twice.
        /// </summary>
        private bool StartUpAppLocking = false;
        /// <summary>
        /// WM_USER + 202 is 0x0400 + 202 = 1226; this message is posted to the existing frame
        /// window to make it open files or activate.
        /// </summary>
        public static uint UM_FILE_OPEN = OSUtil.AddUACWindowMessageFilter(0x0400 + 202); // WM_USER + 202

        // 블랙포트 로드
        const int NO_USE_LOAD = 0;
        const int SUCCESS_LOAD = 1;
        const int FAIL_LOAD = -1;

        /// <summary>
        /// Holds NO_USE_LOAD (0), SUCCESS_LOAD (1) or FAIL_LOAD (-1); it stays FAIL_LOAD until Main
        /// stores the result of LoadBlackFort.
        /// </summary>
        static int isLoadedBlackFort = FAIL_LOAD;
        /// <summary>
        /// Compared against the uppercase hex digest built in LoadBlackFort, so it must stay as 64
        /// uppercase hex characters.
        /// </summary>
        const string _BLACKFORT_HASH_VALUE = "034BD5006089C71669B3033322BFC4DEF8FE2639223DB4896C2AAE2242C62337";
        const string _BFAMD_HASH_VALUE = "cf1e6ed6e6df8b9f058f792c5b1b82a4c0895f3373799ffce7d378e2c55da5ef";


        /// <summary>
        /// Loads the DLL into this process; the returned handle is not kept or freed.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "LoadLibraryW")]
        private static extern IntPtr LoadLibraryW([MarshalAs(UnmanagedType.LPWStr)] string fileName);

        [DllImport("Kernel32.dll", SetLastError = true, EntryPoint = "FreeLibrary")]
        private static extern void FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Given the full path, this returns a handle only if that module is already loaded in this
        /// process, which lets LoadBlackFort skip a second load.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetModuleHandle")]
        private static extern IntPtr GetModuleHandleW([MarshalAs(UnmanagedType.LPWStr)] string moduleName);

        /// <summary>
        /// Receives an initialization progress value as a percentage.
        /// </summary>
        public delegate void InitFontCallbackFunc(int initPercentage);
        private InitFontCallbackFunc initFontCallbackFunc = null;

        [DllImport("HwordApp.dll", EntryPoint = "SetInitFontCallbackFunc")]
        private static extern void SetInitFontCallbackFunc(InitFontCallbackFunc func);

        /// <summary>
        /// Returns NO_USE_LOAD when the XML option disables the module, SUCCESS_LOAD when the
        /// module is already loaded or loads after its hash matches, and FAIL_LOAD for a missing
        /// file, a hash mismatch, any I/O or hashing exception, or a failed LoadLibraryW.
        /// </summary>
        private static int LoadBlackFort()
        {
            //[22-08-22]옵션을 체크하여 블랙포트 무비를 실행할지 분류
            if (!PreCheckBlackFort())
            {
                Trace.WriteLine("LoadBlackFort() : NO_USE_LOAD");
                return NO_USE_LOAD;
            }

            // GetModuleBlackFort builds the same path as GetPathBlackFort, so an earlier load from
            // that exact path is detected here.
            IntPtr pModule = GetModuleBlackFort();
            if (pModule != IntPtr.Zero)
            {
                Trace.WriteLine("LoadBlackFort() : GetModuleBlackFort_SUCCESS_LOAD");
                return SUCCESS_LOAD;
            }

            string blackFortPath = string.Empty;
            GetPathBlackFort(ref blackFortPath);
            if (string.IsNullOrEmpty(blackFortPath))
            {
                Trace.WriteLine("LoadBlackFort() : Path is NullOrEmpty");
                return FAIL_LOAD;
            }

            if (!File.Exists(blackFortPath))
            {
                Trace.WriteLine("LoadBlackFort() : File Not Found");
                return FAIL_LOAD;
            }
            
            FileStream fileStream = null;
            SHA256 sha256 = null;
            try
            {
                fileStream = new FileStream(blackFortPath, FileMode.Open, FileAccess.Read);
                if (fileStream == null)
                {
                    Trace.WriteLine("LoadBlackFort() : FileStream is Null");
                    return FAIL_LOAD;
                }

                // The file is hashed in full and the stream is closed before the hash is compared,
                // so no handle stays open when LoadLibraryW runs.
                sha256 = new SHA256Managed();
                var hashValue = sha256.ComputeHash(fileStream);
                fileStream.Close();
                fileStream.Dispose();
                fileStream = null;
                sha256.Clear();
                sha256.Dispose();
                sha256 = null;

                // Each byte becomes two uppercase hex digits, for example 0x0A gives "0A". A
                // 32-byte SHA-256 digest gives 64 characters, matching the constant.
                var computedHashValue = string.Empty;
                for (int i = 0; i < hashValue.Length; i++)
                {
                    computedHashValue += string.Format("{0:X2}", hashValue[i]);
                }

                if (string.IsNullOrEmpty(computedHashValue))
                {
                    Trace.WriteLine("LoadBlackFort() : Hash is NullOrEmpty");
                    return FAIL_LOAD;
                }

                // Any single differing character makes the module count as not genuine, and it is
                // never passed to LoadLibraryW.
                if (computedHashValue.CompareTo(_BLACKFORT_HASH_VALUE) != 0)
                {
                    Trace.WriteLine("LoadBlackFort() : Hash Doesn't Match");
                    return FAIL_LOAD;
                }
            }
            catch (Exception e)
            {
                // The streams are closed here because the early returns inside try bypass the
                // normal cleanup.
                Trace.WriteLine("LoadBlackFort() : " + e.ToString());
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                    fileStream = null;
                }
                if (sha256 != null)
                {
                    sha256.Clear();
                    sha256.Dispose();
                    sha256 = null;
                }
                return FAIL_LOAD;
            }

            // 로드한 라이브러리를 취합하지 않음
            IntPtr pBlackFort = LoadLibraryW(blackFortPath);
            // IntPtr.Zero means the OS refused the load, for example because of a missing
            // dependency or a wrong architecture.
            if (pBlackFort == IntPtr.Zero)
            {
                Trace.WriteLine("LoadBlackFort() : Failed To Load");
                return FAIL_LOAD;
            }

            Trace.WriteLine("LoadBlackFort() : SUCCESS_LOAD");
            return SUCCESS_LOAD;
        }

        private static void UnLoadBlackFort()
        {
            // 일단 해제는 블랙포트 쪽에서 알아서 할거니까 아무것도 안하기로 함.            
        }

        //[22-08-19]모듈 핸들을 얻어옴
        private static IntPtr GetModuleBlackFort()
        {
            // Returns IntPtr.Zero when no path can be built; otherwise it returns whatever handle
            // GetModuleHandleW finds for that path.
            string dllPath = string.Empty;
            GetPathBlackFort(ref dllPath);
 
            if (string.IsNullOrEmpty(dllPath) == true)
            { 
                return IntPtr.Zero;
            }

            return GetModuleHandleW(dllPath);
        }

        //[22-08-22]블랙포트 무비를 실행할것인지 옵션을 판단
        private static bool PreCheckBlackFort()
        {
            // Reads optionInfo.xml under the roaming ApplicationData folder, in a Common folder
            // named after HwordAppDefine.VersionName; the default answer is true, meaning load the
            // module.
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify);
            string modulePath = string.Format("{0}\\Talretec\\", appData);
            string userPath = string.Format("{0}User\\", modulePath);
            string optionPath = string.Format("{0}Common\\{1}\\optionInfo.xml", userPath, HwordAppDefine.VersionName);

            if (string.IsNullOrEmpty(optionPath))
            {
                return true;
            }

            try
            {
                //[22-08-22]설정에 해당하는 값이 없을 경우 바이너리 실행
                if (File.Exists(optionPath) == false)
                {
                    return true;
                }

                //[22-08-19]xml로부터 설정값을 가져옴
                XmlDocument xml = new XmlDocument();
                // With no resolver, external DTDs and entities in the option file are not fetched
                // while loading.
                xml.XmlResolver = null;
                xml.Load(optionPath);
                string STR_Common = "Common";
                string STR_OptionInfo = "OptionInfo";
                string STR_disableBlackFort = "DisableBlackFort";
                string STR_value = "value";
                int optionValue = 0;

                // The expected shape is root/Common/OptionInfo/DisableBlackFort with a value
                // attribute; any missing step returns true.
                XmlNode rootNode = xml.DocumentElement;
                if (rootNode == null)
                {
                    return true;
                }

                XmlNode Common = rootNode.SelectSingleNode(STR_Common);
                if (Common == null)
                {
                    return true;
                }
                XmlNode OptionInfo = Common.SelectSingleNode(STR_OptionInfo);
                if (OptionInfo == null)
                {
                    return true;
                }
                XmlNode disableBlackFort = OptionInfo.SelectSingleNode(STR_disableBlackFort);
                if (disableBlackFort == null)
                {
                    return true;
                }
                if (disableBlackFort.Attributes[STR_value] == null)
                {
                    return true;
                }

                // Only the integer 1 disables loading. For example, value="0" returns true, and
                // value="yes" throws a FormatException, which is swallowed, so the result is also
                // true.
                optionValue = int.Parse(disableBlackFort.Attributes[STR_value].Value);
                if (optionValue == 1)
                {
                    return false;
                }
            }
            catch (Exception)
            {
            }

            // Reached when the value is not 1 or when reading or parsing the XML threw an
            // exception.
            return true;
        }

        /// <summary>
        /// Builds the full path of A3Dll32.dll in the directory of the executing assembly.
        /// </summary>
        private static void GetPathBlackFort(ref string blackFortPath)
        {
            string asmPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string exePath = Path.GetDirectoryName(asmPath);

            // Location can be empty, for example for an assembly loaded from bytes, so the
            // AppDomain base directory is used instead.
            if (string.IsNullOrEmpty(exePath))
            {
                exePath = AppDomain.CurrentDomain.BaseDirectory;
            }

            // Makes sure the folder ends with a separator before the file name is appended.
            if (exePath[exePath.Length - 1] != '\\')
            {
                exePath += "\\";
            }

            exePath += "\\A3Dll32.dll";
            blackFortPath = exePath;
        }


        /// <summary>
        /// WPF requires an STA thread, so the entry point must keep this attribute.
        /// </summary>
        [STAThread]
        public static void   Main(string[] args)
        {
            Talretec.Static.CommandParser commandParser = new Talretec.Static.CommandParser();
            commandParser.ExecuteParsing(args);
            // Decides whether Run should hand off to an existing instance instead of starting a
            // new one.
            bool isSingleProcess = commandParser.IsSingleProcessType();

            // 중복 실행 확인
            // 2차 실행시 argument를 Shared memory를 Open 하여 공유.
            if (!IsInitApp && commandParser.ShowLogo)
            {
                Process currentProcess = Process.GetCurrentProcess();
                string currentMainModuleFilePath = currentProcess.MainModule.FileName.Replace("\\", string.Empty).ToLower();
                
                // When the mutex check reports no earlier instance and single-process mode is on,
                // this process takes FrameMutex owned, so a later copy waits on it in Run.
                if (OSUtil.OpenMutex(AppMutexName + currentMainModuleFilePath, ref appMutex) != true)
                {
                    if(isSingleProcess)
                    { 
                        FrameMutex = new Mutex(true, AppFrameMutexName + currentMainModuleFilePath);
                    }
                }
            }
         
            // Enables multi-core JIT profiling before the heavy startup work so that later runs
            // can start faster.
            Talretec.Static.StartupOptimization.ActivateMultiCoreJit(HwordAppDefine.AppName);
            // The module is loaded before any WPF Application exists, and the result is stored in
            // the static field.
            isLoadedBlackFort = LoadBlackFort();
            bool isChangedSingleProcess = AppStart(args, isSingleProcess);
            UnLoadBlackFort();
        }

        /// <summary>
        /// Refuses to start when a reboot is pending or the reduced color mode check is on. Every
        /// path through it, including Run, returns false.
        /// </summary>
        public static bool AppStart(string[] args, bool isSingleProcess)
        {
            // 재부팅 필요한 문서는 실행하지 않는다.
            if (Talretec.Static.CommonUtil.IsRequiredReboot() == true)
            {
                return false;
            }

            // 색각 이상 환경은 실행하지 않는다.
            if (Talretec.Static.CommonUtil.IsReducedColorMode() == true)
            {
                return false;
            }
            
            // Each call creates a fresh HwordAppMain; Run stores the Application in this instance.
            HwordAppMain appMain = new HwordAppMain();
            return appMain.Run(isSingleProcess, args);
        }

        /// <summary>
        /// In single-instance mode it forwards the command line to the first running copy and
        /// exits. Otherwise it runs the WPF message loop until Shutdown is called.
        /// </summary>
        private bool Run(bool isSingleInstance, string[] commandline)
        {
            // 인수로 다중 process (0)에 맞는 실행인지 판단
            if (isSingleInstance)
            {
                // 이미 샐행 중인 프로그램 지정된 프로그램 (지정할 수 있음)의 인스턴스를 찾는다.
                Process currentProcess = Process.GetCurrentProcess();
                string currentMainModuleFilePath = currentProcess.MainModule.FileName.Replace("\\", string.Empty).ToLower();

                // True is treated as "another copy of this executable is already running".
                if (OSUtil.OpenMutex(AppMutexName + currentMainModuleFilePath, ref appMutex))
                {
                    // 실행프로그램이 기존에 실행되고 있는 경우
                    try
                    {
                        // Blocks until the first instance releases FrameMutex.
                        // AbandonedMutexException means that holder ended without releasing it.
                        FrameMutex = new Mutex(true, AppFrameMutexName + currentMainModuleFilePath);
                        FrameMutex.WaitOne();
                        FrameMutex.ReleaseMutex();
                        FrameMutex.Dispose();
                        FrameMutex = null;
                    }
                    catch (AbandonedMutexException)
                    {
                    }

                    // Stays 0 when there are no arguments, which tells the receiver to activate
                    // its window without opening anything.
                    long currentThreadId = 0;

                    if (commandline.Length > 0)
                    {
                        currentThreadId = currentProcess.Id;

                        // The arguments are stored under a key built from the app name, the
                        // version and this process Id, which is passed to the receiver as lParam.
                        OSUtil.CreateOpenMemoryMappedFile(HwordAppDefine.AppName, HwordAppDefine.VersionName, commandline, ref currentThreadId);
                    }

                    // 먼저 실행된 프로세스의 최상위 프레임을 찾는다.
                    Process[] processArray = Process.GetProcessesByName(currentProcess.ProcessName);

                    foreach (Process process in processArray)
                    {
                        try
                        {
                            // Only other processes started from the same executable file (compared
                            // without regard to case) are candidates.
                            if (process.Id == currentProcess.Id || string.Compare(process.MainModule.FileName, currentProcess.MainModule.FileName, true) != 0)
                            {
                                continue;
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // process has exited, so it does not have an MainModule.
                            continue;
                        }
                        catch (System.ComponentModel.Win32Exception)
                        {
                            // Access denied to another process's modules is treated like an exited
                            // process.
                            continue;
                        }

                        // Finds that process's first frame window, which receives the message.
                        IntPtr handle = Talretec.Frame.FrameManager.FindFirstFrameWindowImplHandle(process, HwordAppDefine.AppName, true);

                        if (handle != IntPtr.Zero)
                        {
                            if (commandline.Length == 0)
                            {
                                // 기존 프레임 윈도우를 활성화 한다.
                                Talretec.Controls.Native.NativeMethods.PostMessage(handle, UM_FILE_OPEN, IntPtr.Zero, IntPtr.Zero);
                            }
                            else
                            {
                                // 두번째로 호출되는 보기에 명령 인수가 있을 경우 처리
                                Talretec.Controls.Native.NativeMethods.PostMessage(handle, UM_FILE_OPEN, IntPtr.Zero, new IntPtr(currentThreadId));
                            }

                            // The message is posted, not sent, so this process can exit without
                            // waiting for the receiver to read the shared arguments.
                            return false;
                        }
                    }

                    // No window could be found, yet this process still exits without starting its
                    // own UI.
                    return false;
                }
            }

            // Only one Application may exist per AppDomain, and it is created after all
            // single-instance checks.
            application = new Application();
            application.Startup += OnApplicationStartup;
            application.Exit += OnApplicationExit;
            application.DispatcherUnhandledException += OnApplicationDispatcherUnhandledException;
            // Closing windows does not end the process; FrameManager_AllFrameClosed or a failed
            // startup must call Shutdown.
            application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            // Blocks until Shutdown; OnApplicationStartup runs inside this call.
            application.Run();

            // 메모리에 남아 있을 경우 OnApplicationExit 이벤트를 연결하고 있으므로 해제한다.
            application.Startup -= OnApplicationStartup;
            // The handlers are removed so that the Application object no longer references this
            // instance.
            application.Exit -= OnApplicationExit;
            application.DispatcherUnhandledException -= OnApplicationDispatcherUnhandledException;

            return false;
        }

        /// <summary>
        /// Runs in the first instance when a second copy posts UM_FILE_OPEN. A threadId of 0, or
        /// shared data that cannot be read, leads to StartApp with an empty parser.
        /// </summary>
        public void OpenFromOtherInstance(long threadId)
        {
            Talretec.Static.CommandParser parser = new Talretec.Static.CommandParser();

            if (threadId != 0)
            {
                string[] commandLine = OSUtil.ReadOpenMemoryMappedFile(HwordAppDefine.AppName, HwordAppDefine.VersionName, threadId);

                if (commandLine != null)
                {
                    parser.ExecuteParsing(commandLine);
                }
            }

            // isForce is false here, unlike the first startup.
            StartApp(parser, false);
        }

        /// <summary>
        /// Parses the arguments WPF received and starts the app with isForce set to true; a false
        /// result shuts the Application down.
        /// </summary>
        private void OnApplicationStartup(object sender, StartupEventArgs e)
        {
            Talretec.Static.CommandParser commandParser = new Talretec.Static.CommandParser();

            if (commandParser != null)
            {
                commandParser.ExecuteParsing(e.Args);

                if (!StartApp(commandParser, true))
                {
                    application.Shutdown();
                }
            }
        }
        
        /// <summary>
        /// AddSecurityLevel runs first. The finally block makes sure that the app engine and then
        /// the framework exit even if it throws.
        /// </summary>
        private void OnApplicationExit(object sender, ExitEventArgs e)
        {
            try
            {
                HwordApp.Instance.AddSecurityLevel();
            }
            finally
            {
                // app
                HwordApp.Instance.ExitAppEngine();

                // framework
                HwordApp.Instance.FrameEngine.Exit();
            }
        }

        /// <summary>
        /// Shown as the question in the Yes/No box; answering Yes leaves the exception unhandled.
        /// </summary>
        private string unhandledExceptionMessage = "An error occured while running the program.\nDo you want to exit?";
        private void OnApplicationDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // 알림창에 예외처리 팝업이 여러개가 뜨는 현상 처리
            if(HwordApp.ControlEngine is null || HwordApp.Framework is null)
            {
                // Before the engines exist the exception is left unhandled, and WPF's default
                // behavior applies.
                return;
            }
            // Logging happens before any filtering, so swallowed exceptions are logged too.
            if (HwordApp.Framework.IsOption("EnableExceptionLog") == true)
            {
                HwordApp.ControlEngine.LogManager.SaveExceptionLog(e);
            }


            // 프린트 드라이버 충돌 문서를 열 때 창이 뜨는 현상 처리
            if (e.Exception is System.InsufficientMemoryException)
            {
                // InsufficientMemoryException derives from OutOfMemoryException, so it is matched
                // here first and swallowed without a GC.
                e.Handled = true;
                return;
            }

            // 악성코드 처리 동영상을 보여주지 않고 처리
            if (e.Exception is System.Runtime.InteropServices.COMException)
            {
                e.Handled = true;
                return;
            }

            // Swallowed after forcing a collection, so the app tries to keep running.
            if(e.Exception is OutOfMemoryException)
            {
                GC.Collect();
                e.Handled = true;
                return;
            }

            // The stack trace is cut after the first ')' so that only the top frame is shown.
            string contunue = ")";
            string messageBoxText = unhandledExceptionMessage + "\n\n" + e.Exception.ToString();

            if (!string.IsNullOrEmpty(e.Exception.Message) && !string.IsNullOrEmpty(e.Exception.StackTrace))
            {
                int index = e.Exception.StackTrace.IndexOf(contunue);
                if(0 < index)
                {
                    var type = e.Exception.GetType();
                    var typeName = type != null ? type.Name : "Unknown";
                    // Example: for "   at A.B(Int32 x)\n   at C.D()", index points at the first
                    // ')' and the box shows "   at A.B(Int32 x)".
                    messageBoxText = string.Format("{0}\n\n{1} : {2}\n\n{3}", unhandledExceptionMessage, typeName, e.Exception.Message, e.Exception.StackTrace.Substring(0, index + 1));
                }
            }

            MessageBoxResult result = System.Windows.MessageBox.Show(messageBoxText, HwordApp.PathManager.AppName, MessageBoxButton.YesNo, MessageBoxImage.Hand);
            // Any answer other than Yes marks the exception handled, and the dispatcher continues.
            if (result != MessageBoxResult.Yes)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The engine must be able to reach this object before Init, and the handler is attached
        /// only after a successful Init, so the app can shut down when its frames close.
        /// </summary>
        private bool InitFrameEngine()
        {
            HwordApp.Instance.AppMain = this;

            // 솔루션 프레임 엔진 초기화
            if (HwordApp.Instance.FrameEngine.Init(HwordAppDefine.ProductName, HwordAppDefine.VersionName, HwordAppDefine.AppName) == false)
            {
                return false;
            }

            // 각 메뉴 화면에서 사용되는 아이콘 리소스를 Win32와 연결한다.
            HwordApp.Framework.InitImageMap();

            // 프레임 매니저에서 제공하는 모든 프레임이 닫혔을 때,
            HwordApp.Instance.FrameEngine.FrameManager.AllFrameClosed += new EventHandler(FrameManager_AllFrameClosed);

            return true;
        }

        /// <summary>
        /// Returns true when a request is deferred or an existing sub-modal frame is activated;
        /// otherwise it returns the result of InitApp or ProcessShellCommand.
        /// </summary>
        private bool StartApp(Talretec.Static.CommandParser commandParser, bool isForce = false)
        {
            // 이미 프로그램이 실행된 상태
            if (IsInitApp && HwordApp.FrameManager.ActivateSubModalFrame())
            {
                return true;
            }

            // 최초 기동 이후, 아직 초기화가 완료되지 않은 상태
            if (StartUpAppLocking)
            {
                // Requeues the same request at idle priority until the current initialization
                // finishes.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                    new Action(() => this.StartApp(commandParser, false)));
                return true;
            }

            // While a modal loop runs, an open system dialog defers the request; other modal state
            // is cleared before continuing.
            if (ComponentDispatcher.IsThreadModal)
            {
                var systemHandle = HwordApp.ControlEngine.FrameSite.GetSystemDialogHandle(HwordApp.ControlEngine.FrameSite.CurrentFrame);
                if (systemHandle != IntPtr.Zero)
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                        new Action(() => this.StartApp(commandParser, false)));
                    return true;
                }

                HwordApp.ControlEngine.DlgManager.ClearModal();
            }

            // Everything from here up to ProcessShellCommand is guarded against re-entry by
            // StartUpAppLocking.
            StartUpAppLocking = true;

            // 통계 시간 대화 상자가 표시될 수 있으므로 제거한다.
            if (IsInitApp && HwordApp.ControlEngine != null && HwordApp.ControlEngine.DlgManager != null)
            {
                HwordApp.ControlEngine.DlgManager.ClearModal();
            }
                
            if (!InitApp(commandParser))
            {
                return false;
            }

            // The ad view setting is read on every start request, so a later request can change
            // it.
            bool isAdView = Talretec.Util.ViewerUtil.IsViewerAdActive();
            HwordApp.Instance.FrameEngine.ControlEngine.SetShowAdView(isAdView);

            // HwordApp에서 처리해야 하는 명령을 받아서 처리한다. (반드시 ActiveFrame이 실행된 다음에 호출해야 한다.)
            bool isResult = HwordApp.Instance.ProcessShellCommand(commandParser, isForce);

            // Cleared only after ProcessShellCommand, so requests queued meanwhile run afterwards.
            StartUpAppLocking = false;

            return isResult;
        }
        /// <summary>
        /// Runs when the last frame closes. It releases the single-instance mutex so a new copy can
        /// take over, then ends the message loop in Run.
        /// </summary>
        private void FrameManager_AllFrameClosed(object sender, EventArgs e)
        {
            // 실행 프로그램 최초 기동 시 기존에 실행 중인 프로그램이 없다면 실행 중이지 않음을 표시한다.
            if (appMutex != null)
            {
                try
                {
                    // ReleaseMutex throws ApplicationException when this thread does not own the
                    // mutex; that case is ignored and the mutex is still disposed.
                    appMutex.ReleaseMutex();
                }
                catch (ApplicationException)
                {
                }

                appMutex.Dispose();
                appMutex = null;
            }

            // Needed because ShutdownMode is OnExplicitShutdown; this returns control to the code
            // after application.Run.
            application.Shutdown();
        }
    }
}

/*
 * Starts the viewer process: Main parses the command line, sets up multicore JIT, and verifies and
 * loads a native DLL that sits next to the executable before handing off to AppStart and Run. When
 * single-instance mode is requested, Run passes its command line to an already running copy of the
 * same executable, using a memory-mapped file and window messages, and then exits. Otherwise Run
 * creates the WPF Application with explicit shutdown. The first startup and any request forwarded
 * later both go through StartApp, which re-queues itself on the dispatcher while a modal frame, a
 * system dialog or another start is in progress. When the frame manager raises AllFrameClosed,
 * appMutex is released and the application is shut down.
 */
using System;
using System.Text;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Diagnostics;
using System.Threading;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Interop;
using Talretec.Static;
using Talretec.Util;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Frame;

namespace Hwp
{
    /// <summary>
    /// 이 클래스는 HwpViewer의 진입점이다.
    /// 1. 싱글 인스턴스 체크
    /// 2. 엔진 초기화
    /// </summary>
    internal sealed partial class HwpAppMain
    {
        #region << constant >>

        public const string ProductName = "hoffice";
        public const string VersionName = "130";
        public const string AppName = "HwpViewer";
        /// <summary>
        /// Both mutex names get the executable's full path appended, lower-cased and with
        /// backslashes removed, so copies installed in different folders use different mutexes.
        /// Windows reserves the backslash in object names for prefixes such as Global\ and Local\.
        /// </summary>
        const string AppMutexName = "HwpViewerAppMain_" + VersionName;
        const string AppFrameMutexName = "HwpViewerAppMain_" + VersionName + "_Frame";

        #endregion

        #region << field & property >>

        #region << MEMBER >>

        // 진입점은 static이기 때문에 member로 가지고 있지만 사용할 수 없다.
        static bool isInitApp = false;
        /// <summary>
        /// Created in Run only when no running instance has taken over. Its Startup, Exit and
        /// DispatcherUnhandledException handlers are detached again after Application.Run returns.
        /// </summary>
        Application application = null;
        /// <summary>
        /// Set while _StartApp is initialising or processing a command line, so a request that
        /// arrives in the meantime is re-queued instead of overlapping. It is cleared after
        /// ProcessShellCommand returns.
        /// </summary>
        bool StartUpAppLocking;
        /// <summary>
        /// Shown, followed by the exception details, in the Yes/No box of
        /// OnApplicationDispatcherUnhandledException. Answering Yes leaves the exception unhandled.
        /// </summary>
        string unhandledExceptionMessage
            = "An error occured while running the program." + "\n"
            + "Do you want to exit?";
        /// <summary>
        /// Filled by OSUtil.OpenMutex under the per-executable name. FrameManager_AllFrameClosed
        /// releases it, disposes it and sets it back to null.
        /// </summary>
        static Mutex appMutex = null;
        public static Mutex FrameMutex = null;
        /// <summary>
        /// Message ids obtained through OSUtil.AddUACWindowMessageFilter during static
        /// initialisation. A second instance posts UM_FILE_OPEN to the running frame window and
        /// then polls that window with UM_FILE_OPEN_CHECK.
        /// </summary>
        public static uint UM_FILE_OPEN = OSUtil.AddUACWindowMessageFilter(1226);
        public static uint UM_FILE_OPEN_CHECK = OSUtil.AddUACWindowMessageFilter(1230);

        #endregion

        #endregion

        #region << method >>

        #region << static >>

        /// <summary>
        /// update splash progress value
        /// </summary>
        public static void UpdateSplashProgress(double value)
        {
        }

        #region << blackfort load & unload >>
        /// <summary>
        /// Holds the LoadBlackFort result assigned in Main: NO_USE_LOAD (0), SUCCESS_LOAD (1) or
        /// -1, which equals FAIL_LOAD. The initial -1 reads as a failure until Main assigns a
        /// result.
        /// </summary>
        private static int isLoadedBlackFort = -1;
        const int NO_USE_LOAD = 0;
        const int SUCCESS_LOAD = 1;
        const int FAIL_LOAD = -1;
        const string _BLACKFORT_HASH_VALUE = "034BD5006089C71669B3033322BFC4DEF8FE2639223DB4896C2AAE2242C62337";
        const string _BFAMD_HASH_VALUE = "cf1e6ed6e6df8b9f058f792c5b1b82a4c0895f3373799ffce7d378e2c55da5ef";

        /// <summary>
        /// Returns 0 when the option file disables loading. Returns 1 when the DLL is already
        /// mapped into the process or has just been loaded. Returns -1 for an empty path, a missing
        /// file, an exception while reading or hashing, a SHA-256 mismatch or a failed
        /// LoadLibraryW. The file is hashed and closed before LoadLibraryW loads the same path.
        /// </summary>
        private static int LoadBlackFort()
        {
            if (!PreCheckBlackFort())
            {
                System.Diagnostics.Trace.WriteLine("LoadBlackFort() : NO_USE_LOAD");
        return NO_USE_LOAD;
            }

            // GetModuleHandleW with the full path finds a copy already loaded in this process, so
            // the hash check and a second LoadLibraryW are skipped.
            if (GetModuleBlackFort() != IntPtr.Zero)
            {
                System.Diagnostics.Trace.WriteLine("LoadBlackFort() : GetModuleBlackFort_SUCCESS_LOAD");
                return SUCCESS_LOAD;
            }

            // path check
            string blackFortPath = string.Empty;
            GetPathBlackFort(ref blackFortPath);

            if (string.IsNullOrEmpty(blackFortPath))
            {
                System.Diagnostics.Trace.WriteLine("LoadBlackFort() : Path is NullOrEmpty");
                return -1;
            }

            // file check
            if (!System.IO.File.Exists(blackFortPath))
            {
                System.Diagnostics.Trace.WriteLine("LoadBlackFort() : File Not Found");
                return -1;
            }

            FileStream fs = null;
            System.Security.Cryptography.SHA256Managed sha = null;
            try
            {
                // create file stream
                fs = new FileStream(blackFortPath, FileMode.Open, FileAccess.Read);
                if (fs == null)
                {
                    System.Diagnostics.Trace.WriteLine("LoadBlackFort() : FileStream is Null");
        return -1;
                }

                // get hash value
                sha = new System.Security.Cryptography.SHA256Managed();
                // ComputeHash reads the whole stream. Each byte then becomes two upper-case hex
                // digits, so the bytes 0x0A and 0x1F give "0A1F", and a 32-byte digest gives 64
                // characters. The comparison below is case-sensitive, so the constant must use
                // this same upper-case form.
                byte[] hash = sha.ComputeHash(fs);
                string hashValue = string.Empty;
                for (int i = 0; i < hash.Length; ++i)
                    hashValue += string.Format("{0:X2}", hash[i]);

                if (string.IsNullOrEmpty(hashValue))
                {
                    System.Diagnostics.Trace.WriteLine("LoadBlackFort() : Hash is NullOrEmpty");
                    return -1;
                }

                if (hashValue.CompareTo(_BLACKFORT_HASH_VALUE) != 0)
                {
                    System.Diagnostics.Trace.WriteLine("LoadBlackFort() : Hash Doesn't Match");
                    return -1;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("LoadBlackFort() : " + ex.ToString());
                return -1;
            }
            finally
            {
                // This cleanup runs on every exit from the try, including the early returns, so
                // the file stream is closed before LoadLibraryW opens the file itself.
                if (sha != null)
                {
                    sha.Clear();
                    sha.Dispose();
                    sha = null;
                }
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }

            // load donggle module
            IntPtr hModule = NativeMethods.LoadLibraryW(blackFortPath);
            // The module handle is not stored, and only the success code is returned.
            // GetModuleBlackFort can find the module again by its path.
            if (hModule == IntPtr.Zero)
            {
                System.Diagnostics.Trace.WriteLine("LoadBlackFort() : Failed To Load");
                return -1;
            }
            
            System.Diagnostics.Trace.WriteLine("LoadBlackFort() : SUCCESS_LOAD");
            return 1;
        }

        private static void UnLoadBlackFort()
        {
        }

        /// <summary>
        /// Returns the handle of the module at the path from GetPathBlackFort if that module is
        /// already loaded in this process, and IntPtr.Zero otherwise.
        /// </summary>
        private static IntPtr GetModuleBlackFort()
        {
            string blackFortPath = string.Empty;
            GetPathBlackFort(ref blackFortPath);

            if (string.IsNullOrEmpty(blackFortPath))
                return IntPtr.Zero;

            return NativeMethods.GetModuleHandleW(blackFortPath);
        }

        /// <summary>
        /// Returns false only when the per-user option file has a
        /// Common/OptionInfo/DisableBlackFort chain under any root element and that node carries
        /// value="1", as in &lt;Root&gt;&lt;Common&gt;&lt;OptionInfo&gt;&lt;DisableBlackFort
        /// value="1"/&gt;. A missing file, node or attribute, any other number, or an exception
        /// (such as int.Parse on "yes") returns true, and loading goes ahead.
        /// </summary>
        private static bool PreCheckBlackFort()
        {
            string appdata_Folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify);
            string talretecFolderPath = string.Format(@"{0}\" + @"Talretec\", appdata_Folder);
            string talretecUserFolderPath = string.Format(@"{0}User\", talretecFolderPath);
            // An example of the resulting path is %APPDATA%\Talretec\User\Common\130\optionInfo.xml.
            string optionFilePath = string.Format(@"{0}Common\{1}\optionInfo.xml", talretecUserFolderPath, VersionName);

            if (string.IsNullOrEmpty(optionFilePath))
                return true;

            try
            {
                if (!System.IO.File.Exists(optionFilePath))
                    return true;

                System.Xml.XmlDocument optionDocument = new System.Xml.XmlDocument();
                optionDocument.Load(optionFilePath);

                string XML_DOCUMENT_COMMON = "Common";
                string XML_DOCUMENT_OPTIONINFO = "OptionInfo";
                string XML_DOCUMENT_DISABLEBLACKFORT = "DisableBlackFort";
                string XML_DOCUMENT_VALUE = "value";

                System.Xml.XmlNode root = optionDocument.DocumentElement;
                if (root == null) return true;

                System.Xml.XmlNode common = root.SelectSingleNode(XML_DOCUMENT_COMMON);
                if (common == null) return true;

                System.Xml.XmlNode optionInfo = common.SelectSingleNode(XML_DOCUMENT_OPTIONINFO);
                if (optionInfo == null) return true;

                System.Xml.XmlNode DisableBlackFort = optionInfo.SelectSingleNode(XML_DOCUMENT_DISABLEBLACKFORT);
                if (DisableBlackFort == null) return true;

                if (DisableBlackFort.Attributes[XML_DOCUMENT_VALUE] == null) return true;

                if (int.Parse(DisableBlackFort.Attributes[XML_DOCUMENT_VALUE].Value) == 1)
                    return false;
            }
            catch (Exception)
            {
                
            }
            return true;
        }

        private static void GetPathBlackFort(ref string blackFortPath)
        {
            // The DLL is looked for next to the executing assembly. When that location yields no
            // directory, the AppDomain base directory is used instead. The 64-bit or 32-bit file
            // name is chosen from the process bitness, so the file matches what LoadLibraryW can
            // load into this process.
            string tempPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrEmpty(tempPath))
            {
                tempPath = AppDomain.CurrentDomain.BaseDirectory;
            }
            if (tempPath[tempPath.Length - 1] != '\\')
            {
                tempPath = tempPath + '\\';
            }
            string fileName = Environment.Is64BitProcess ? "\\A3Dll64.dll" : "\\A3Dll32.dll";
            tempPath += fileName;
            blackFortPath = tempPath;
        }
        #endregion

        #region << entry point >>
        /// <summary>
        /// 진입점이다.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Parsing happens before any other startup step. The parser is not kept here;
            // OnApplicationStartup parses the WPF startup arguments again.
            CommandParser commandParser = new CommandParser();
            commandParser.ExecuteParsing(args);

            // isSingleProcess is false here and is passed through AppStart to Run as
            // isSingleInstance, where it decides whether Run looks for an existing instance.
            bool isSingleProcess = false;
            if (isInitApp == false && StartupOptimization.NoLogo == false)
            {
                string exeName = Process.GetCurrentProcess().MainModule.FileName.Replace("\\", string.Empty).ToLower();
                if (OSUtil.OpenMutex(AppMutexName + exeName, ref appMutex))
                {
                    if (isSingleProcess)
                    {
                        FrameMutex = new Mutex(true, AppFrameMutexName + exeName);
                    }
                }
            }

            // 실행 속도 향상 코드
            ProfileUtil.Begin("Main - ActivateMultiCoreJit");
            StartupOptimization.ActivateMultiCoreJit(AppName);
            ProfileUtil.End("Main - ActivateMultiCoreJit");

            TimeStamp.Start();
            TimeStamp.BeginBlock();
            {
                ProfileUtil.Begin("Main - LoadBlackFort");
                // The native DLL is verified and loaded before any WPF object exists. The result
                // only goes into isLoadedBlackFort, and startup continues even when loading fails.
                isLoadedBlackFort = LoadBlackFort();
                ProfileUtil.End("Main - LoadBlackFort");
            }
            TimeStamp.EndBlock("LoadBlackFort");
            UpdateSplashProgress(5.0);

            // Returns once the WPF application has shut down, once the command line has been
            // handed to another instance, or once AppStart has stopped early. UnLoadBlackFort and
            // ProfileUtil.Exit then run.
            AppStart(args, isSingleProcess);

            UnLoadBlackFort();
            ProfileUtil.Exit();
        }

        /// <summary>
        /// 내부에서 try {} catch {}를 수행하지 않는다. 오류 발생시 core dump가 생성된다.
        /// Main.cs에서는 non safe 함수를 호출만 가능하고 나머지는 try {} catch {}가 수행된다.
        /// 여기에서는 치명적인 오류가 전혀 발생하지 않는다고 보장하기 있는 코드만 호출한다.
        /// </summary>
        public static bool AppStart(string[] args, bool isSingleProcess)
        {
            ProfileUtil.Current("HwpAppMain::AppStart 진입");

            // 재부팅 확인, 저색상 모드 확인
            if (CommonUtil.IsRequiredReboot() || CommonUtil.IsReducedColorMode())
            {
                // Returning here skips creating HwpAppMain and the WPF Application entirely. Main
                // goes straight on to its cleanup and the process ends.
                return false;
            }

            TimeStamp.BeginBlock();
            // An instance is needed because Run and the event handlers use instance state such as
            // application and StartUpAppLocking.
            HwpAppMain appMain = new HwpAppMain();
            TimeStamp.EndBlock("new HwpAppMain", 0);
            return appMain.Run(isSingleProcess, args);
        }
        #endregion

        #region << UAC in Vista >>

        /// <summary>
        /// kernel32 imports. LoadLibraryW and GetModuleHandleW take wide-character paths, which
        /// matches CharSet.Unicode.
        /// </summary>
        public static class NativeMethods
        {
            [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
            internal static extern IntPtr LoadLibraryW([MarshalAs(UnmanagedType.LPWStr)] string fileName);

            [DllImport("Kernel32.dll")]
            internal static extern void FreeLibrary(IntPtr hModule);

            [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
            internal static extern IntPtr GetModuleHandleW([MarshalAs(UnmanagedType.LPWStr)] string moduleName);

            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            internal static extern bool QueryFullProcessImageName
               ([In] IntPtr hprocess,
               [In] int dwFlags,
               [Out] StringBuilder lpExeName,
               out int size);

            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            internal static extern IntPtr OpenProcess(
                Int32 dwDesiredAccess,
                bool bInheritHandle,
                Int32 dwProcessId);

            [DllImport("kernel32.dll", SetLastError = true)]
            internal static extern bool CloseHandle(
                IntPtr hHandle);
        }

        // QueryFullProcessImageName no longer needs Elevation on Firsta OSs!
        private static string GetExecutablePathAboveVista(int ProcessId)
        {
            // The buffer holds 1024 characters. size goes in as the buffer's capacity and comes
            // back as the written length. The call returns false if the path does not fit.
            StringBuilder buffer = new StringBuilder(1024);
            IntPtr hprocess = NativeMethods.OpenProcess(0x1000,//QUERY_LIMITED_INFORMATION

                false, ProcessId);
            if (hprocess != IntPtr.Zero)
            {
                try
                {
                    int size = buffer.Capacity;
                    if (NativeMethods.QueryFullProcessImageName(hprocess,

                        0, buffer, out size))
                    {
                        return buffer.ToString();
                    }
                }
                finally
                {
                    NativeMethods.CloseHandle(hprocess);
                }
            }
            // Reached when OpenProcess returns no handle or QueryFullProcessImageName returns
            // false. When a handle was opened, finally closes it before this throw.
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        private static bool IsEqualProcessPath(int ProcessId, string targetProcessPath)
        {
            bool isEqual = false;
            try
            {
                // Paths are compared case-insensitively, so C:\App\x.exe and c:\app\X.EXE count as
                // equal. A Win32Exception from the lookup makes the result false.
                isEqual = string.Compare(GetExecutablePathAboveVista(ProcessId), targetProcessPath, true) == 0;
            }
            catch (Win32Exception)
            {
            }

            return isEqual;
        }
        #endregion

        #endregion

        #region << start application >>
        /// <summary>
        /// commandline은 사용자가 입력한 파일 또는 기타 문자열이다.
        /// </summary>
        bool Run(bool isSingleInstance, string[] commandline)
        {
            // 이미 생성된 Process가 있으면 FrameWindow를 Active 시키고
            // 현재의 Process를 종료한다.
            if (isSingleInstance)
            {
                // exeName and the mutex name are built the same way as in Main, so both checks use
                // one mutex per executable path.
                Process currentProcess = Process.GetCurrentProcess();
                string exeName = currentProcess.MainModule.FileName.Replace("\\", string.Empty).ToLower();
                if (OSUtil.OpenMutex(AppMutexName + exeName, ref appMutex))
                {
                    // 먼저 떠 있는 프로그램이 알러트 창이나 오픈 에러를 내서 retry mode에 빠진 경우
                    // 이 FrameMutex를 기다리다가 혼동이 발생할 수 있다.
                    // 일단 생성과 동시에 waiting하는데 곧바로 release한다.
                    // 이 경우는 crash상황이기 때문에 비정상 종료된 상황이다.
                    // 그래서 AbandonedMutexException이 발생한다.
                    try
                    {
                        FrameMutex = new Mutex(false, AppFrameMutexName + exeName);
                        FrameMutex.WaitOne();
                        // abandoned mutex일 수 있기 때문에 release해주고 dispose 해준다.
                        FrameMutex.ReleaseMutex();
                        FrameMutex.Dispose();
                        FrameMutex = null;
                    }
                    catch (AbandonedMutexException)
                    {
                    }

                    // The current process id is used as a key. The command line is stored in a
                    // memory-mapped file under AppName, VersionName and this id, and the id is
                    // sent to the running instance as the message's lParam, which
                    // OpenFromOtherInstance uses to read the data back. With no arguments the key
                    // stays 0 and nothing is written.
                    long threadId = 0;
                    if (commandline.Length > 0)
                    {
                        threadId = currentProcess.Id;
                        OSUtil.CreateOpenMemoryMappedFile(AppName, VersionName, commandline, ref threadId);
                    }

                    // Candidates are processes with the same name. The loop skips this process
                    // itself, processes whose executable path differs or cannot be read, and
                    // processes that exit while they are being inspected.
                    Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
                    foreach (Process process in processes)
                    {
                        //- ActiveProcessLimit 현상으로 currentProcess 이름과 동일 다른 application이 안 떠서
                        //- Active 되는 경우 수정.
                        //- currentProcess의 실제 Path (exe) 정보로 Active 가능한 프로세스 이름과 존재하는지 체크
                        try
                        {
                            if (process.Id == currentProcess.Id)
                                continue;

                            if (IsEqualProcessPath(process.Id, currentProcess.MainModule.FileName) == false)
                                continue;
                        }
                        catch (InvalidOperationException)
                        {
                            continue;
                        }
                        catch (Win32Exception)
                        {
                            continue;
                        }

                        // Only the first matching process that has a frame window receives the
                        // request. Processes without a frame window are passed over.
                        IntPtr handle = FrameManager.FindFirstFrameWindowImplHandle(process, AppName, true);
                        if (handle != IntPtr.Zero)
                        {
                            if (commandline.Length == 0)
                            {
                                // With no arguments, only UM_FILE_OPEN is posted, with a zero id,
                                // and this process exits without waiting for an answer.
                                Talretec.Controls.Native.NativeMethods.PostMessage(handle, UM_FILE_OPEN, IntPtr.Zero, IntPtr.Zero);
                            }
                            else
                            {
                                // PostMessage returns immediately, so the loop waits for the
                                // running instance to acknowledge the id. It makes (60*5)*2 = 600
                                // tries 500 ms apart, which is 300 seconds. It stops early once
                                // SendMessage with UM_FILE_OPEN_CHECK returns a non-zero value.
                                Talretec.Controls.Native.NativeMethods.PostMessage(handle, UM_FILE_OPEN, IntPtr.Zero, new IntPtr(threadId));
                                //- 5분 타임아웃
                                for (int count = 0; count < (60 * 5) * 2; ++count)
                                {
                                    if (Talretec.Controls.Native.NativeMethods.SendMessage(handle, (int)(UM_FILE_OPEN_CHECK), IntPtr.Zero, new IntPtr(threadId)) != IntPtr.Zero)
                                        break;
                                    Thread.Sleep(500);
                                }
                            }
                            // Returning false ends this process once a running window has been
                            // told. Main ignores the value and only cleans up.
                            return false; // Found, so exit
                        }
                    }
                    // Reached when no matching process has a frame window. This process still
                    // exits without opening anything.
                    return false; // no more processes/windows, so exit
                }
            }

            // new application is created, so WPF is initialized.
            ProfileUtil.Begin("HwpAppMain::Run - new Application");
            application = new Application();
            application.Startup += new StartupEventHandler(OnApplicationStartup);
            application.Exit += new ExitEventHandler(OnApplicationExit);
            application.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(OnApplicationDispatcherUnhandledException);
            // With OnExplicitShutdown, closing windows does not end the application. It ends only
            // when Shutdown is called, as in OnApplicationStartup after a failed start and in
            // FrameManager_AllFrameClosed.
            application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            ProfileUtil.End("HwpAppMain::Run - new Application");

            {
                TimeStamp.BeginBlock();
                TimeStamp.EndBlock("InitDependencyLoader");
            }

            // Runs the dispatcher loop until Shutdown is called. Startup fires inside this call,
            // and that is where StartApp runs for the first time.
            application.Run();

            application.Startup -= new StartupEventHandler(OnApplicationStartup);
            application.Exit -= new ExitEventHandler(OnApplicationExit);
            application.DispatcherUnhandledException -= new DispatcherUnhandledExceptionEventHandler(OnApplicationDispatcherUnhandledException);
            return false;
        }

        /// <summary>
        /// Receiving side of the hand-off in Run. A non-zero threadId is the sender's process id
        /// and is used to read the stored command line back from the memory-mapped file. With zero,
        /// or when nothing is read, StartApp gets a parser that has parsed nothing.
        /// </summary>
        public void OpenFromOtherInstance(long threadId)
        {
            CommandParser commandParser = new CommandParser();
            if (threadId != 0)
            {
                string[] commandlineArray = OSUtil.ReadOpenMemoryMappedFile(AppName, VersionName, threadId);
                if (commandlineArray != null)
                    commandParser.ExecuteParsing(commandlineArray);
            }
            StartApp(commandParser);
        }
        #endregion

        #region << event >>
        void OnApplicationStartup(object sender, StartupEventArgs e)
        {
            // Resets the counter that StartApp raises and lowers around each attempt, so the first
            // attempt starts from zero.
            HwpApp.APP_STARTUP_LOCK_COUNT = 0;
            CommandParser commandParser = new CommandParser();
            commandParser.ExecuteParsing(e.Args);

            // StartApp also returns true when it has only queued a retry, so the initial-dialog
            // check below can run before the deferred start does.
            if (StartApp(commandParser))
            {
                if (string.IsNullOrEmpty(commandParser.SourcePath))
                {
                    // 특별히 PopupInitialDialog에서 OOM 경우를 위에서 처리해 주지는 않음.
                    TimeStamp.BeginBlock();
                    // 창이 있으면 파일 정보가 없는 경우에만 PopupInitialDialog 출력.
                    if (HwpFrameManager.Instance.Current != null
                        && string.IsNullOrEmpty(HwpFrameManager.Instance.Current.GetActiveDocument().GetPathName()))
                    {
                        //- 문서 열기 복사본 만들기 창
                        // - 거의 무조건 팝업이 뜸. 문서 편집상태를 구분해 팝업이 뜨도록 수정.
                        HwpFrameManager.Instance.Current.PopupInitialDialog();
                    }
                    TimeStamp.EndBlock("LoadAutoSaveFiles + PopupInitialDialog");
                }
            }
            else
            {
                // Under OnExplicitShutdown nothing else would end the process after a failed
                // start, so shutdown is requested here.
                application.Shutdown();
            }
            // Closes the timing started in Main, whether startup succeeded, failed or was
            // deferred.
            TimeStamp.Stop();
        }

        void OnApplicationExit(object sender, ExitEventArgs e)
        {
            HwpApp.Instance.ExitAppEngine();
            HwpApp.Instance.FrameEngine.Exit();
        }

        void OnApplicationDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Without the control engine or the framework, nothing is logged and no dialog is
            // shown. e.Handled stays false, so WPF treats the exception as unhandled.
            if (HwpApp.ControlEngine == null || HwpApp.Framework == null)
                return;
            if (HwpApp.Framework.IsOption("EnableExceptionLog"))
                HwpApp.ControlEngine.LogManager.SaveExceptionLog(e);

            // Insufficient-memory, COM and SEH exceptions are marked handled without a dialog, and
            // the dispatcher carries on. OutOfMemoryException is also marked handled, after a
            // forced garbage collection.
            if (e.Exception is System.InsufficientMemoryException)
            {
                e.Handled = true;
                return;
            }

            if (e.Exception is System.Runtime.InteropServices.COMException || e.Exception is System.Runtime.InteropServices.SEHException)
            {
                e.Handled = true;
                return;
            }

            if (e.Exception is System.Runtime.InteropServices.SEHException)
            {
                e.Handled = true;
                HwpApp.Instance.OnIdle((int)ExceptionFlag.INTERNAL_OPERATION);
                return;
            }

            if (e.Exception is System.OutOfMemoryException)
            {
                // 강제 GC를 호출한다.
                GC.Collect();
                e.Handled = true;
                return;
            }

            // openParenthesis holds ")". Cutting the stack trace after its first occurrence keeps
            // only the top frame. For a trace beginning "   at A.B(Int32 x)\r\n   at C.D()", index
            // points at the first ")" and the message shows "   at A.B(Int32 x)".
            const string openParenthesis = @")";
            string mainMessage = unhandledExceptionMessage + "\n\n" + e.Exception.ToString();

            if (false == string.IsNullOrEmpty(e.Exception.Message)
                && false == string.IsNullOrEmpty(e.Exception.StackTrace))
            {
                int index = e.Exception.StackTrace.IndexOf(openParenthesis);
                // If no ")" is found, or it sits at position 0, the full e.Exception.ToString()
                // text prepared above is shown instead.
                if (0 < index)
                {
                    string messageType = string.Empty;
                    Type type = e.Exception.GetType();
                    if (type != null)
                        messageType = type.Name;
                    else
                        messageType = "Unknown";
                    mainMessage = "" + unhandledExceptionMessage + "\n\n" + messageType + " : " +
                        e.Exception.Message + "\n\n" + e.Exception.StackTrace.Substring(0, index + 1);
                }
            }

            // Any answer other than Yes marks the exception handled, and the application
            // continues. Yes leaves it unhandled, so the dispatcher's default handling ends the
            // process.
            if (System.Windows.MessageBox.Show(mainMessage, HwpApp.PathManager.AppName,
                MessageBoxButton.YesNo, MessageBoxImage.Error) != MessageBoxResult.Yes)
                e.Handled = true;
        }
        #endregion

        #region << internal method >>
        /// <summary>
        /// Assigns this instance to HwpApp.Instance.AppMain before initialising the frame engine,
        /// then subscribes to the frame manager's events. If FrameEngine.Init fails, it returns
        /// false before the handlers are attached.
        /// </summary>
        bool InitFrameEngine(CommandParser commandParser)
        {
            HwpApp.Instance.AppMain = this;

            ProfileUtil.Begin("HwpAppMain::InitFrameEngine - FrameEngine.Init");
            if (HwpApp.Instance.FrameEngine.Init(ProductName, VersionName, AppName) == false)
                return false;
            ProfileUtil.End("HwpAppMain::InitFrameEngine - FrameEngine.Init");

            HwpApp.Instance.FrameEngine.FrameManager.FirstFrameLoaded += new EventHandler(FrameManager_FirstFrameLoaded);
            HwpApp.Instance.FrameEngine.FrameManager.AllFrameClosed += new EventHandler(FrameManager_AllFrameClosed);

            return true;
        }

        bool StartApp(CommandParser commandParser)
        {
            // The counter on HwpApp stays raised for the whole attempt, including one that only
            // queues a retry, and is lowered once _StartApp returns.
            HwpApp.APP_STARTUP_LOCK_COUNT++;
            bool result = _StartApp(commandParser);
            HwpApp.APP_STARTUP_LOCK_COUNT--;
            return result;
        }

        /// <summary>
        /// Defers the request in three cases. The first is when isInitApp is set and a sub-modal
        /// frame could be activated. The second is when another start is in progress. The third is
        /// when the thread is modal and a system dialog is still open on the current frame. A
        /// deferred request is re-posted at ApplicationIdle priority and returns true, so it is
        /// retried whenever the dispatcher goes idle until none of these holds.
        /// </summary>
        bool _StartApp(CommandParser commandParser)
        {
            bool bRetry = false;
            if (isInitApp && HwpApp.FrameManager.ActivateSubModalFrame())
            {
                bRetry = true; // retry
            }
            else if (StartUpAppLocking)
            {
                bRetry = true; // retry
            }
            else if (ComponentDispatcher.IsThreadModal == true)
            {
                // A modal state with no system dialog left is treated as stale: ClearModal is
                // called and startup continues.
                if (HwpApp.ControlEngine.FrameSite.GetSystemDialogHandle(HwpApp.ControlEngine.FrameSite.CurrentFrame) != IntPtr.Zero)
                    bRetry = true;  // retry
                else
                    HwpApp.ControlEngine.DlgManager.ClearModal(); // OS모달 창이 안 닫혀 있을 수 있음.
            }

            if (bRetry == true)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(
                    delegate
                    {
                        StartApp(commandParser);
                    }));
                return true;
            }

            // Marks a start as in progress, so a forwarded request that arrives during InitApp or
            // ProcessShellCommand is deferred by the check above.
            StartUpAppLocking = true;

            // NOTE S65964_넥스트뷰어에서_오피스내부엔진을_파일_생성에_hwp만_사용한다 (BEGIN)
            // - AppEngine 생성을 할 시점 및 방법을 우선 변경

            // 항상 InitApp()을 호출한다.
            {
                if (!InitApp(commandParser))
                    return false;
            }

            // NOTE S65964_넥스트뷰어에서_오피스내부엔진을_파일_생성에_hwp만_사용한다 (END)

            HwpApp.Instance.FrameEngine.ControlEngine.SetShowAdView(ViewerUtil.IsViewerAdActive());

            TimeStamp.BeginBlock();
            {
                // ProcessShellCommand acts on the parsed command line. The TimeStamp block records
                // this step under the label CreateFrame.
                HwpApp.Instance.ProcessShellCommand(commandParser);
            }
            TimeStamp.EndBlock("CreateFrame");

            StartUpAppLocking = false;

            return true;
        }

        void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
        {
            ProfileUtil.Current("프레임 출력");
        }

        void FrameManager_AllFrameClosed(object sender, EventArgs e)
        {
            // ReleaseMutex throws ApplicationException when the calling thread does not own the
            // mutex. That case is ignored, and the handle is still disposed.
            if (appMutex != null)
            {
                try
                {
                    appMutex.ReleaseMutex();
                }
                catch (ApplicationException)
                {
                }
                appMutex.Dispose();
                appMutex = null;
            }
            // An explicit call is needed because ShutdownMode is OnExplicitShutdown. Shutdown
            // raises OnApplicationExit, and Application.Run in Run then returns.
            application.Shutdown();
        }
        #endregion

        #endregion
    }
}

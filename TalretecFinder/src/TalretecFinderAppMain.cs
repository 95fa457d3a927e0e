/*
 * Starts the finder as a single running copy per executable. Run first tries the named mutex this
 * class creates owned. If another copy already holds it, this launch waits on a second named mutex
 * until the running copy's frame has loaded, then passes any arguments through OSUtil, raises the
 * running copy's main window, posts UM_FILE_OPEN to it and exits. Otherwise it keeps the second
 * mutex and runs a WPF Application whose Startup handler initialises the frame engine, creates the
 * frame and starts the native engine, in that order. The single-instance mutex is released when
 * all frames close, and the Exit handler shuts both engines down.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using Talretec.Frame;
using Talretec;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Util;

namespace TalretecFinder
{
    sealed class TalretecFinderAppMain
    {
        /// <summary>
        /// Created owned when the type initialises. Only the process that first creates this name
        /// owns it, so later launches fail the zero-timeout wait in Run.
        /// </summary>
        static Mutex mutex = new System.Threading.Mutex(true, "TalretecFinderAppMain_130");
        /// <summary>
        /// Held by the primary instance from start-up until its frame window loads, where
        /// FrameWindow_Loaded releases it and sets this back to null.
        /// </summary>
        public static Mutex FrameMutex = null;
        const string productName = "hoffice";
        public const string VersionName = "130";
        public const string AppName = "TalretecFinder";
        /// <summary>
        /// Message id posted to a running copy to hand over an open request. It is computed once,
        /// from the OSUtil call, when the type initialises.
        /// </summary>
        public static uint UM_FILE_OPEN = OSUtil.AddUACWindowMessageFilter(1226);

        Application application;
        public TalretecFinderAppMain()
        {
        }

        [STAThread]
        public static void Main(string[] args)
        {
            // When the frame engine reports a pending reboot, no window or engine is created.
            if (FrameEngine.IsRequiredReboot())
                return;

            TalretecFinderAppMain appMain = new TalretecFinderAppMain();
            appMain.Run(true, args);
        }

        /// <summary>
        /// Collects other processes that have the same process name and the same executable path,
        /// compared case-insensitively. The current process is excluded by its id.
        /// </summary>
        private List<Process> FindOtherProcess(Process current)
        {
            List<Process> process = new List<Process>();
            Process[] p = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process1 in p)
            {
                try
                {
                    // Reading MainModule can throw Win32Exception for a process this one cannot
                    // inspect. Such processes are caught below and skipped.
                    if (process1.Id != current.Id &&
                        process1.MainModule.FileName.ToLower() == current.MainModule.FileName.ToLower())
                        process.Add(process1);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // A process whose module cannot be read is not counted.
                }
            }
            return process;
        }

        /// <summary>
        /// Always returns false. A second launch returns early after handing off to the running
        /// copy; otherwise Run returns only after Application.Run ends.
        /// </summary>
        bool Run(bool isSingleInstance, string[] commandline)
        {
            if (isSingleInstance)
            {
                // 다중실행 방지 - 처리 전에 Mutex 체크해서 원격실행.
                bool checkRunning = false;
                // In the process that created the mutex owned, the wait succeeds again on the same
                // thread, so checkRunning is false there and true in every later launch.
                try
                {
                    // note: Mutex.WaitOne(0, true) 와 Mutex.WaitOne(TimeSpan.Zero, true) 는 동일하게 처리
                    checkRunning = !mutex.WaitOne(TimeSpan.Zero, true);
                }
                catch (AbandonedMutexException)
                {
                    // An abandoned mutex is still acquired by this thread, so this launch becomes
                    // the primary instance.
                    checkRunning = false;
                }

                // check이미 실행되고 있을 때 
                if (checkRunning)
                {
                    try
                    {
                        // 파일을 닫고 있는 거을 기다림
                        FrameMutex = new Mutex(true, "TalretecFinderAppMain_130_Frame");
                        // Blocks until the running instance releases its frame mutex in
                        // FrameWindow_Loaded. The mutex is then released and disposed at once,
                        // because this process only needed to wait.
                        FrameMutex.WaitOne();
                        FrameMutex.ReleaseMutex();
                        FrameMutex.Dispose();
                        FrameMutex = null;
                    }
                    catch (AbandonedMutexException)
                    {
                    }

                    Process process = Process.GetCurrentProcess();
                    List<Process> otherProcess = FindOtherProcess(process);

                    // threadId stays 0 when there are no arguments. Otherwise it carries this
                    // thread's id into CreateOpenMemoryMappedFile, which takes it by reference,
                    // and is later posted as the message's lParam.
                    long threadId = 0;
                    if (commandline.Length > 0)
                    {
                        threadId = NativeMethods.GetCurrentThreadId();
                        OSUtil.CreateOpenMemoryMappedFile(AppName, VersionName, commandline, ref threadId);
                    }

                    // Only the first other process that has a main window is signalled. If none
                    // has one, the loop ends and this launch starts its own Application without
                    // taking the frame mutex.
                    foreach (Process p in otherProcess)
                    {
                        // others process
                        if (p.MainWindowHandle != IntPtr.Zero)
                        {
                            WINDOWPLACEMENT lpwndpl = WINDOWPLACEMENT.Default;
                            NativeMethods.GetWindowPlacement(p.MainWindowHandle, ref lpwndpl);
                            // A minimised window is restored before it is raised, so the
                            // foreground call brings a visible window forward.
                            if (lpwndpl.ShowCmd == ShowCommands.SW_MINIMIZE)
                                NativeMethods.ShowWindow(p.MainWindowHandle, (int)ShowCommands.SW_RESTORE);

                            NativeMethods.BringWindowToTop(p.MainWindowHandle);
                            NativeMethods.SetForegroundWindow(p.MainWindowHandle);

                            if (commandline.Length == 0)
                            {
                                // AppMain.cs ->application-> application_Startup()->application.Shutdown()||object=FrameWindow
                                NativeMethods.PostMessage(p.MainWindowHandle, UM_FILE_OPEN, IntPtr.Zero, IntPtr.Zero);
                            }
                            else
                            {
                                // WindowProc()
                                // AppMain()의 스레드와 구분하기 위해 고유ID 전달.
                                NativeMethods.PostMessage(p.MainWindowHandle, UM_FILE_OPEN, IntPtr.Zero, new IntPtr(threadId));
                            }

                            // Returning here skips creating the Application, so this process ends
                            // once the message is posted.
                            return false;
                        }
                    }
                }
                else
                {
                    // The primary instance takes the frame mutex owned, so a later launch blocks
                    // on it until this frame has loaded.
                    FrameMutex = new Mutex(true, "TalretecFinderAppMain_130_Frame");
                }
            }

            // object=TalretecFinderAppMain() -> new Application()
            application = new Application();
            // object=TalretecFinderAppMain() -> Start App ~ Run ~ Close App
            application.Startup += new StartupEventHandler(application_Startup);
            // -> new Application() 
            // -> Startup Frame() -> CreateFrame() -> Contructor TalretecFinderView() -> SetHeaderVisibility() -> _BuildVisualControl() -> Mode == full mode
            application.Exit += new ExitEventHandler(application_Exit);
            // Blocks until the application shuts down; the two handlers are detached only after
            // that.
            application.Run();
            application.Startup -= application_Startup;
            application.Exit -= application_Exit;

            return false;
        }

        /// <summary>
        /// Order matters: the frame needs an initialised frame engine, and the native engine uses
        /// the proxy made in InitFrameEngine. When InitFrameEngine fails it has already called
        /// Shutdown, so this handler only returns.
        /// </summary>
        void application_Startup(object sender, StartupEventArgs e)
        {
            // FrameEngine
            if (InitFrameEngine() == false)
                return;

            // Create Frame
            TalretecFinderApp.Instance.CreateFrame();

            // Native engine
            if (InitAppEngine() == false)
            {
                application.Shutdown();
                return;
            }
        }

        /// <summary>
        /// 모든 Frame이 닫히면 호출.
        /// CloseCommand.CommandCallback -> FrameManager.Close()
        /// AppUtil.Quit -> FrameEngine.Exit() -> _FrameManager.DestroyAllFrame() -> DestroyFrame() -> emitAllFrameClosed
        /// </summary>
        void FrameManager_AllFrameClosed(object sender, EventArgs e)
        {
            // 다중실행 방지 처리 제거
            if (mutex != null)
            {
                try
                {
                    // ReleaseMutex throws ApplicationException when this thread does not own the
                    // mutex. The field is nulled afterwards, so a later AllFrameClosed skips this
                    // block.
                    mutex.ReleaseMutex();
                }
                catch (ApplicationException)
                {
                    // 예외처리를 안하면 MessageBox가 뜨는 경우가 있음
                }
                mutex.Dispose();
                mutex = null;
            }
        }

        void application_Exit(object sender, ExitEventArgs e)
        {
            // The handler is detached before Exit, so an AllFrameClosed raised while the frame
            // engine exits no longer reaches FrameManager_AllFrameClosed. The native engine is
            // stopped after the frame engine.
            TalretecFinderApp.Instance.FrameEngine.FrameManager.AllFrameClosed -= FrameManager_AllFrameClosed;
            TalretecFinderApp.Instance.FrameEngine.Exit();
            ExitAppEngine();
        }

        /// <summary>
        /// FrameEngine .
        /// </summary>
        bool InitFrameEngine()
        {
            try
            {
                // A missing assembly surfaces here as FileNotFoundException. The user sees a
                // message, the application is shut down, and false tells Startup to stop.
                TalretecFinderApp.Instance.FrameEngine.Init(productName, VersionName, AppName, null, null, TalretecFinderApp.Instance.ParentAppCultureName);
                TalretecFinderApp.Instance.InitTalretecFinderManagerProxy();
            }
            catch (System.IO.FileNotFoundException)
            {
                string fileRemoteExecuteUnknownApp = TalretecFinderApp.StringManager.GetString("IDS_HYPERLINK_ERR_DLL_NOT_FOUND");
                Talretec.Controls.MessageBox.Show(TalretecFinderApp.ControlEngine, fileRemoteExecuteUnknownApp, "");
                application.Shutdown();
                return false;
            }

            // 모든 창이 닫히면 Native 종료처리 해줌
            TalretecFinderApp.Instance.FrameEngine.FrameManager.AllFrameClosed += new EventHandler(this.FrameManager_AllFrameClosed);
            // The all-frames-closed handler is attached only after a successful init.
            return true;
        }

        /// <summary>
        /// Native App .
        /// </summary>
        bool InitAppEngine()
        {
            return TalretecFinderApp.Instance.InitNativeInstance();
        }

        /// <summary>
        /// Native App .
        /// </summary>
        void ExitAppEngine()
        {
            // 헬프(*.chm)창을 띄운 상태에서 메인창이 닫히면 이쪽에서 이조건문에 걸림.
            try
            {
                // A FileNotFoundException from the native exit is swallowed so application exit
                // can finish.
                TalretecFinderApp.Instance.ExitNativeInstance();
            }
            catch (System.IO.FileNotFoundException)
            { }
        }
    }
}

/*
 * Starts the application and keeps it to one running instance per version through a named mutex. A
 * later launch first waits on the frame mutex, which the first instance's Loaded handler releases.
 * It then finds the running process with the same executable, stores its own arguments in shared
 * memory keyed by its thread ID, brings that window forward and posts UM_FILE_OPEN to it before
 * exiting. The first launch runs a WPF Application whose Startup builds the frame engine, the
 * frame and the OCR engine and opens any images given on the command line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Windows;

using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Util;

namespace Hocr
{
    sealed class HocrAppMain
    {
        /// <summary>
        /// Requested as owned at creation; if another instance already created it, ownership is not
        /// granted, and the WaitOne check in Run detects that.
        /// </summary>
        static Mutex mutex = new Mutex(true, "HocrAppMain_" + HocrAppMain.VersionName);
        public static Mutex FrameMutex = null;
        /// <summary>
        /// Message ID shared by both launches: the sender posts it and HocrApp's window handler
        /// compares against it.
        /// </summary>
        public static uint UM_FILE_OPEN = OSUtil.AddUACWindowMessageFilter(1226u);

        public const string ProductName = "hoffice";
        public const string VersionName = "130";
        public const string AppName = "Hocr";

        Application application;

        /// <summary>
        /// Exits at once when the frame engine reports that a reboot is required; Run's return
        /// value is not used.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (Talretec.Frame.FrameEngine.IsRequiredReboot())
            {
                return;
            }

            HocrAppMain app = new HocrAppMain();
            app.Run((true), args);
        }

        public HocrAppMain()
        {
        }

        /// <summary>
        /// Lists other processes with the same name whose executable path matches, compared
        /// case-insensitively, so a copy installed elsewhere is ignored. Any exception, such as one
        /// from reading another process's MainModule, returns null instead of a partial list.
        /// </summary>
        List<Process> FindOtherProcess(Process current)
        {
            List<Process> processList = new List<Process>();

            try
            {
                foreach (Process process in Process.GetProcessesByName(current.ProcessName))
                {
                    if (process.Id != current.Id && process.MainModule.FileName.ToLower() == current.MainModule.FileName.ToLower())
                    {
                        processList.Add(process);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return processList;
        }

        bool Run(bool isSingleInstance, string[] commandline)
        {
            if (isSingleInstance)
            {
                bool waitMutex = false;
                try
                {
                    // A zero timeout tests without blocking; success means this launch owns the
                    // mutex and is the first instance.
                    waitMutex = !mutex.WaitOne(TimeSpan.Zero, true);
                }
                catch (AbandonedMutexException)
                {
                    return false;
                }

                if (waitMutex == true)
                {
                    try
                    {
                        // The first instance holds this mutex until its frame has loaded, so
                        // WaitOne blocks until that window can take the request; the mutex is
                        // released at once because it only serves as a gate.
                        FrameMutex = new Mutex(true, "HocrAppMain_" + HocrAppMain.VersionName + "_Frame");

                        FrameMutex.WaitOne();
                        FrameMutex.ReleaseMutex();
                        FrameMutex.Dispose();
                        FrameMutex = null;
                    }
                    catch (AbandonedMutexException)
                    {
                        return false;
                    }

                    Process currentProcess = Process.GetCurrentProcess();
                    List<Process> findprocessList = FindOtherProcess(currentProcess);

                    if (findprocessList == null)
                    {
                        return false;
                    }

                    long threadId = 0;
                    // Arguments go to shared memory only when there are any; otherwise threadId
                    // stays 0, which the receiver treats as nothing to open.
                    if (0 != commandline.Length)
                    {
                        threadId = NativeMethods.GetCurrentThreadId();
                        OSUtil.CreateOpenMemoryMappedFile(HocrAppMain.AppName, HocrAppMain.VersionName, commandline, ref threadId);
                    }

                    // Only the first process that has a main window is signalled; if none has one,
                    // the loop ends and this launch starts its own application.
                    foreach (Process process in findprocessList)
                    {
                        if (IntPtr.Zero != process.MainWindowHandle)
                        {
                            WINDOWPLACEMENT winPlacement = WINDOWPLACEMENT.Default;
                            NativeMethods.GetWindowPlacement(process.MainWindowHandle, ref winPlacement);

                            if (ShowCommands.SW_MINIMIZE == winPlacement.ShowCmd)
                            {
                                NativeMethods.ShowWindow(process.MainWindowHandle, (int)ShowCommands.SW_RESTORE);
                            }

                            NativeMethods.BringWindowToTop(process.MainWindowHandle);
                            NativeMethods.SetForegroundWindow(process.MainWindowHandle);

                            if (0 == commandline.Length)
                            {
                                NativeMethods.PostMessage(process.MainWindowHandle, UM_FILE_OPEN, IntPtr.Zero, IntPtr.Zero);
                            }
                            else
                            {
                                NativeMethods.PostMessage(process.MainWindowHandle, UM_FILE_OPEN, IntPtr.Zero, new System.IntPtr(threadId));
                            }

                            return false;
                        }
                    }
                }
                else
                {
                    // First instance: owns the frame mutex until HocrApp's Loaded handler releases
                    // it.
                    FrameMutex = new Mutex(true, "HocrAppMain_" + HocrAppMain.VersionName + "_Frame");
                }
            }

            application = new Application();
            application.Startup += new StartupEventHandler(application_Startup);
            application.Exit += new ExitEventHandler(application_Exit);
            // Blocks until the application shuts down.
            application.Run();

            application.Startup -= new StartupEventHandler(application_Startup);
            application.Exit -= new ExitEventHandler(application_Exit);

            return true;
        }

        void application_Startup(object sender, StartupEventArgs e)
        {
            HocrApp.Instance.FrameEngine.Init(ProductName, VersionName, AppName);
            HocrApp.Instance.FrameEngine.FrameManager.AllFrameClosed += new EventHandler(FrameManager_AllFrameClosed);

            // If init fails, the application shuts down without creating a frame.
            if (true != HocrManager.Instance.Init())
            {
                application.Shutdown();
                return;
            }

            HocrApp.Instance.CreateFrame();

            if (true == OcrManager.Instance.CreateHocrEngine())
            {
                // Index 0 of GetCommandLineArgs is the program itself, so the images start at
                // index 1: for "Hocr.exe a.png b.png", size is 2 and both relative paths are
                // resolved against the current directory.
                string[] commandline = Environment.GetCommandLineArgs();
                if (null != commandline && 2 <= commandline.Length)
                {
                    int size = commandline.Length - 1;

                    string[] imagePath = new string[size];

                    for (int i = 0; i < size; ++i)
                    {
                        imagePath[i] = Path.GetFullPath(commandline[i + 1]);
                    }

                    HocrManager.Instance.OpenImage(imagePath);
                }
            }
            else
            {
                HocrApp.Framework.WarningMessage(HocrApp.StringManager.GetString("IDS_RunErrorMessage", false), "", 0);
                application.Shutdown();
            }
        }

        /// <summary>
        /// Releases the single-instance mutex once all frames are closed, so a new launch can
        /// become the first instance. An ApplicationException, which is raised when this thread
        /// doesn't own the mutex, is ignored, and the field is cleared so this runs only once.
        /// </summary>
        void FrameManager_AllFrameClosed(object sender, EventArgs e)
        {
            if (mutex != null)
            {
                try
                {
                    mutex.ReleaseMutex();
                }
                catch (ApplicationException)
                { }
                mutex.Dispose();
                mutex = null;
            }
        }

        void application_Exit(object sender, ExitEventArgs e)
        {
            HocrApp.Instance.FrameEngine.Exit();
        }
    }
}

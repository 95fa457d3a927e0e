/*
 * Runs the updater's main window. The constructor shuts the application down when a second process
 * with the watched name is running, switches to right-to-left layout for ar-SA, hooks three
 * unhandled-exception logs and reads the Protocol registry value. After the first render,
 * ShowAdsEULA may show the modal terms dialog; the update page is then loaded into the frame, and
 * the /update switch is handed to UpdatePage through a static flag. Closing is refused while
 * UpdatePage reports a running step; otherwise the helper update process is killed and the update
 * service is started with sc.exe.
 */
using EvriLor.Update;
using EvriLor.Update.UpdateControl;
using EvriLor.Update.UpdateControl.Util;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Windows.Threading;

namespace EvriLor
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Relative URI of UpdatePage.xaml, created once the window has rendered and assigned to
        /// the frame's Source.
        /// </summary>
        private Uri UpdatePageUri;
        /// <summary>
        /// Set in the constructor to this window so that other windows, such as the terms dialog,
        /// can read its position and size; it stays null until a MainWindow has been constructed.
        /// </summary>
        public static Window TempWindow;
        /// <summary>
        /// Static reference to the close button, set in the constructor, so it can be reached
        /// without a window instance.
        /// </summary>
        public static Button MainCloseButton;
        /// <summary>
        /// Tracks whether the Activated handler has already enabled the title buttons, so the
        /// Activated and Deactivated handlers act only when the state really changes.
        /// </summary>
        private bool IsActivated;

        /// <summary>
        /// Native call that takes a pointer to a UTF-16 SID string and a builder sized by the
        /// caller (1000 characters in GetAccountType); GetAccountType treats a return value of 1 as
        /// true.
        /// </summary>
        [DllImport("TalretecTrialUtil.dll", EntryPoint = "TalretecGetAccountType", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TalretecGetAccountType(IntPtr sidPtr, StringBuilder json);

        /// <summary>
        /// Native call that takes a pointer to a UTF-16 product ID string; GetViewerType treats any
        /// non-negative result as true, so 0 counts as a match.
        /// </summary>
        [DllImport("TalretecTrialUtil.dll", EntryPoint = "TalretecIsViewerAds", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TalretecIsViewerAds(IntPtr pidPtr);

        /// <summary>
        /// Currently selected menu; UpdateMenu_Button_MouseLeftButtonDown compares it so that the
        /// frame is not shown again when it is already selected.
        /// </summary>
        private string MenuState = "Update";
        /// <summary>
        /// Holds "None" until the constructor passes it by ref to RegGetString for the Protocol
        /// value under the update key.
        /// </summary>
        public string ProtocolType = "None";

        /// <summary>
        /// Service name passed to "sc.exe start" by UpdateServiceRun.
        /// </summary>
        public static string UpdateServiceName = "TalretecUpdateService_2024_Viewer";

        public MainWindow()
        {
            InitializeComponent();

            // 중복 실행 방지
            Process[] processList = Process.GetProcesses();
            // The first matching process is taken to be this instance, and any further match calls
            // Shutdown. For example, with two matches the first clears isFirst and the second
            // shuts the application down.
            bool isFirst = true;
            foreach (Process process in processList)
            {
                if (process.ProcessName == "LantaRex")
                {
                    if (isFirst)
                    {
                        isFirst = false;
                    }
                    else
                    {
                        Application.Current.Shutdown();
                    }
                }
            }

            // Arabic resources get right-to-left layout; NoticeEULABox applies the same culture
            // test.
            if (Properties.Resources.Culture.IetfLanguageTag == "ar-SA")
            {
                FlowDirection = FlowDirection.RightToLeft;
            }

            // Each handler appends to its own text file in the application folder, so these logs
            // do not go through UpdateLog.
            this.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            this.Dispatcher.UnhandledExceptionFilter += Dispatcher_UnhandledExceptionFilter;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Title.Text = Properties.Resources.UpdatePage_AppTitle;
            // The static copies are published after InitializeComponent, when the named elements
            // exist.
            MainCloseButton = Close_Button;
            TempWindow = StudioWindow;

            Constants.RegGetString(Registry.LocalMachine, Constants.HKLM_UPDATE, "Protocol", ref ProtocolType);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 창이 화면에 랜더링 된 후 업데이트 페이지를 표시한다.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Runs before the update page is loaded. Because ShowDialog is modal, this call blocks
            // until the terms dialog closes, so the page appears only after the user has dealt
            // with it.
            ShowAdsEULA();

            UpdatePageUri = new Uri("UpdatePage.xaml", UriKind.Relative);
            Update_Frame.Source = UpdatePageUri;
            // MenuState is set to "Update" again so that it matches the frame now shown.
            SetUpdateMenu(true);
            MenuState = "Update";

            // With /update on the command line the static flag is set to true; otherwise it is
            // reset to false, so the flag always reflects this launch.
            if (Environment.GetCommandLineArgs().Contains("/update"))
            {
                UpdatePage.IsUpdateCalled = true;
                return;
            }
            UpdatePage.IsUpdateCalled = false;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, which this handler guarantees; marking
            // the event handled stops it from bubbling further.
            DragMove();
            e.Handled = true;
        }

        private void Close_Button_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Same cleanup order as StudioWindow_Closing, but this path does not check
            // IsUpdateRunning; it relies on StudioWindow_Activated having disabled the button
            // during an update, and it ends the process with Environment.Exit.
            UpdateProcessClose();
            UpdateServiceRun();
            Environment.Exit(0);
        }

        private void Minimized_Button_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void UpdateMenu_Button_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            if (MenuState != "Update")
            {
                MenuState = "Update";
                SetUpdateMenu(true);
            }
        }

        /// <summary>
        /// true shows the update frame; false hides it but keeps its layout space, because it uses
        /// Hidden rather than Collapsed.
        /// </summary>
        private void SetUpdateMenu(bool State)
        {
            if (State)
            {
                Update_Frame.Visibility = Visibility.Visible;
                return;
            }
            Update_Frame.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The DoUpdate, Finalize, Rollback and Abort steps count as running; any other step lets
        /// the window close.
        /// </summary>
        private static bool IsUpdateRunning()
        {
            return UpdatePage.CurrentUpdateStep == UpdatePage.UpdateStepEnum.DoUpdate
                || UpdatePage.CurrentUpdateStep == UpdatePage.UpdateStepEnum.Finalize
                || UpdatePage.CurrentUpdateStep == UpdatePage.UpdateStepEnum.Rollback
                || UpdatePage.CurrentUpdateStep == UpdatePage.UpdateStepEnum.Abort;
        }

        private void StudioWindow_Activated(object sender, EventArgs e)
        {
            // Acts only on the first Activated after a deactivation. The close button's state is
            // decided from the update step at that moment and is not refreshed while the window
            // stays active.
            if (!IsActivated)
            {
                Minimized_Button.IsEnabled = true;
                if (IsUpdateRunning())
                {
                    Close_Button.IsEnabled = false;
                }
                else
                {
                    Close_Button.IsEnabled = true;
                }
                IsActivated = true;
            }
        }

        private void StudioWindow_Deactivated(object sender, EventArgs e)
        {
            // Both title buttons are disabled whenever the window loses focus.
            if (IsActivated)
            {
                Minimized_Button.IsEnabled = false;
                Close_Button.IsEnabled = false;
                IsActivated = false;
            }
        }

        /// <summary>
        /// 업데이트 진행 중에는 창을 닫지 않는다.
        /// </summary>
        private void StudioWindow_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the window open during an update step; the helper process is left
            // running and the service is not started.
            if (IsUpdateRunning())
            {
                e.Cancel = true;
                return;
            }
            UpdateProcessClose();
            UpdateServiceRun();
        }

        public static void UpdateProcessClose()
        {
            // The process list is taken once, and the loop kills those same Process objects in ten
            // passes. An exception, such as Kill on a process that has already exited, ends only
            // the current pass, so later entries in the array wait for the next pass.
            Process[] processes = Process.GetProcessesByName("TalretecUpdateProcess2024");
            if (processes.Length < 1)
            {
                return;
            }

            for (int retry = 0; retry < 10; retry++)
            {
                try
                {
                    foreach (Process process in processes)
                    {
                        process.Kill();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Starts the service through sc.exe with a hidden window. WaitForExit(100) waits at most
        /// 100 ms, the exit code is not read, and any exception is swallowed.
        /// </summary>
        public static void UpdateServiceRun()
        {
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            try
            {
                startInfo.FileName = Environment.SystemDirectory + "\\sc.exe";
                startInfo.Arguments = "start " + UpdateServiceName;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = true;
                process.StartInfo = startInfo;
                process.Start();
                process.WaitForExit(100);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Launches the tray executable from the application folder through
        /// UnelevatedRunnerWithToken, but only if the file exists; exceptions are logged instead of
        /// thrown.
        /// </summary>
        public static void UpdateTrayRun()
        {
            try
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                if (File.Exists(baseDirectory + "TalretecUpdateTray.exe"))
                {
                    UnelevatedRunnerWithToken.UnelevatedRunner(baseDirectory + "TalretecUpdateTray.exe", "", baseDirectory);
                }
            }
            catch (Exception ex)
            {
                UpdateLog.WriteLog(true, "UpdateTrayRun Exception : " + ex.ToString(), UpdateServerResult.OK);
            }
        }

        /// <summary>
        /// Appends the sender type and the exception object to a UTF-8 file in the application
        /// folder, opening and closing the file on each event.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            StreamWriter writer = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "CurrentDomain_UnhandledException.txt", true, Encoding.UTF8);
            writer.WriteLine("[Sender]");
            writer.WriteLine(sender.GetType().ToString());
            writer.WriteLine("");
            writer.WriteLine("[UnhandledExceptionEventArgs.ExceptionObject]");
            writer.WriteLine(e.ExceptionObject.ToString());
            writer.Close();
        }

        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            StreamWriter writer = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "Dispatcher_UnhandledException.txt", true, Encoding.UTF8);
            ExceptionWrite(ref writer, e.Exception);
            writer.Close();
        }

        /// <summary>
        /// WPF raises the filter before Dispatcher_UnhandledException for the same exception, so
        /// one failure can appear in both files. Neither handler sets Handled, so the default crash
        /// behaviour remains.
        /// </summary>
        private void Dispatcher_UnhandledExceptionFilter(object sender, DispatcherUnhandledExceptionFilterEventArgs e)
        {
            StreamWriter writer = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "Dispatcher_UnhandledExceptionFilter.txt", true, Encoding.UTF8);
            ExceptionWrite(ref writer, e.Exception);
            writer.Close();
        }

        /// <summary>
        /// Recurses through InnerException, writing each level after an "&lt;&lt; Inner exception
        /// &gt;&gt;" marker. e.Data is written with ToString, which yields the dictionary's type
        /// name, not its entries.
        /// </summary>
        private void ExceptionWrite(ref StreamWriter writer, Exception e)
        {
            writer.WriteLine("[e.Message]");
            writer.WriteLine(e.Message);
            writer.WriteLine("");
            writer.WriteLine("[e.Source]");
            writer.WriteLine(e.Source);
            writer.WriteLine("");
            writer.WriteLine("[e.StackTrace]");
            writer.WriteLine(e.StackTrace);
            writer.WriteLine("");
            writer.WriteLine("[e.HelpLink]");
            writer.WriteLine(e.HelpLink);
            writer.WriteLine("");
            writer.WriteLine("[e.Data]");
            writer.WriteLine(e.Data.ToString());
            writer.WriteLine("");
            writer.WriteLine("");

            if (e.InnerException != null)
            {
                writer.WriteLine("<< Inner exception >>");
                ExceptionWrite(ref writer, e.InnerException);
            }
        }

        /// <summary>
        /// Finds the first HKEY_USERS hive whose name contains S-1-5-21-, is not a _Classes hive,
        /// and has a Sid value under its Accounts key. It passes that hive name to the native
        /// account check and returns true only when the check returns 1; any exception yields
        /// false.
        /// </summary>
        public bool GetAccountType()
        {
            try
            {
                string userSid = string.Empty;

                using (RegistryKey usersKey = Registry.Users.OpenSubKey("", RegistryKeyPermissionCheck.ReadSubTree))
                {
                    try
                    {
                        foreach (string subKeyName in usersKey.GetSubKeyNames())
                        {
                            // S-1-5-21- prefixes machine and domain account SIDs; the matching
                            // _Classes hives share the prefix, so they are excluded.
                            if (subKeyName.Contains("S-1-5-21-") && !subKeyName.Contains("_Classes"))
                            {
                                string accountsPath = subKeyName + "\\SOFTWARE\\TALRETEC\\Shared\\DramezaDocs\\Accounts";
                                using (RegistryKey accountsKey = Registry.Users.OpenSubKey(accountsPath, RegistryKeyPermissionCheck.ReadSubTree))
                                {
                                    try
                                    {
                                        // If the Accounts key is missing, accountsKey is null and
                                        // GetValue throws; the inner catch logs this and the
                                        // search moves on to the next hive.
                                        object sidValue = accountsKey.GetValue("Sid", null);
                                        if (sidValue != null)
                                        {
                                            BitConverter.ToString((byte[])sidValue);
                                            userSid = subKeyName;
                                            // break leaves the foreach, so the first hive that has
                                            // a Sid value wins.
                                            break;
                                        }
                                        UpdateLog.WriteLog(true, "GetAccountType DramezaDocs Sid null", UpdateServerResult.OK);
                                    }
                                    catch (Exception ex)
                                    {
                                        UpdateLog.WriteLog(true, "GetAccountType DramezaDocs Sid error : " + ex.ToString(), UpdateServerResult.OK);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        UpdateLog.WriteLog(true, "GetAccountType Get HKU Subkey error : " + ex.ToString(), UpdateServerResult.OK);
                    }
                }

                // Copies the SID string into unmanaged UTF-16 memory for the native call.
                IntPtr sidPtr = Marshal.StringToHGlobalUni(userSid);
                StringBuilder json = new StringBuilder(1000);
                int ret = TalretecGetAccountType(sidPtr, json);
                if (ret == 1)
                {
                    UpdateLog.WriteLog(true, "GetAccountType true ret : " + ret.ToString(), UpdateServerResult.OK);
                    return true;
                }
                UpdateLog.WriteLog(true, "GetAccountType false ret : " + ret.ToString(), UpdateServerResult.OK);
                return false;
            }
            catch (Exception ex)
            {
                UpdateLog.WriteLog(true, "GetAccountType exception e : " + ex.ToString(), UpdateServerResult.OK);
                return false;
            }
        }

        /// <summary>
        /// Reads ProductID under the install key and returns true when the native check returns
        /// zero or more. If the key is missing, installKey is null, GetValue throws, and the catch
        /// returns false.
        /// </summary>
        public bool GetViewerType()
        {
            using (RegistryKey installKey = Registry.LocalMachine.OpenSubKey(Constants.regInstallPath_2024, RegistryKeyPermissionCheck.ReadSubTree))
            {
                try
                {
                    object productId = installKey.GetValue("ProductID", null);
                    if (productId != null)
                    {
                        if (TalretecIsViewerAds(Marshal.StringToHGlobalUni(productId.ToString())) >= 0)
                        {
                            UpdateLog.WriteLog(true, "GetViewerType ret : true", UpdateServerResult.OK);
                            return true;
                        }
                        UpdateLog.WriteLog(true, "GetViewerType ret : false", UpdateServerResult.OK);
                        return false;
                    }
                    UpdateLog.WriteLog(true, "GetViewerType ProductID is null", UpdateServerResult.OK);
                    return false;
                }
                catch (Exception ex)
                {
                    UpdateLog.WriteLog(true, "GetViewerType Exception error : " + ex.ToString(), UpdateServerResult.OK);
                    return false;
                }
            }
        }

        /// <summary>
        /// 약관 동의 이력이 없으면 약관 창을 표시한다.
        /// </summary>
        public void ShowAdsEULA()
        {
            // Tries the HKLM_UPDATE path first and falls back to the 6432Node path; both are
            // opened for read-write access under HKLM.
            RegistryKey updateKey = Registry.LocalMachine.OpenSubKey(Constants.HKLM_UPDATE, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (updateKey == null)
            {
                updateKey = Registry.LocalMachine.OpenSubKey(Constants.HKLM_UPDATE_6432NODE, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            if (updateKey != null)
            {
                // A missing value defaults to "False". Any text other than exactly "True" counts
                // as not agreed; for example, lower-case "true" still shows the dialog.
                if (updateKey.GetValue("Update_EULA_Check", "False").ToString() != "True")
                {
                    try
                    {
                        // The dialog appears only for the viewer type. When it is not shown,
                        // nothing is written, so the check runs again at the next start.
                        if (GetViewerType())
                        {
                            NoticeEULABox eulaBox = new NoticeEULABox();
                            eulaBox.ShowDialog();
                        }
                        else
                        {
                            UpdateLog.WriteLog(true, "GetViewerType return false", UpdateServerResult.OK);
                        }
                    }
                    catch (Exception ex)
                    {
                        UpdateLog.WriteLog(true, "Update_EULA_Check : Exception : " + ex.ToString(), UpdateServerResult.OK);
                    }
                }
                else
                {
                    UpdateLog.WriteLog(true, "Update_EULA_Check Not False", UpdateServerResult.OK);
                }
            }
            else
            {
                UpdateLog.WriteLog(true, "Update_EULA_Check : HKLM_key is null", UpdateServerResult.OK);
            }
        }
    }
}

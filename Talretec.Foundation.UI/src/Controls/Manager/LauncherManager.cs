/*
 * Holds the launcher's two app lists and the run, download and install actions behind each entry.
 * Each list is built once, on first request, from parallel tables in AppInfoConstants.
 * AppServiceStart then sets visibility and installation state once per instance. Downloads go
 * through a static queue shared by all instances: QueueDownload adds entries under DownloadLock,
 * and only the caller that switches IsDowning on starts ProcessDownloadThread on the thread pool.
 * That thread works through the queue head first, updates entries on the UI dispatcher and starts
 * each downloaded setup. Started processes are kept in the 20-slot ProcessList, and setup
 * processes raise Exited, which refreshes both lists.
 */
using Talretec.Controls.Native;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using Talretec.Controls.AppDownload;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using CheckBox = System.Windows.Controls.CheckBox;
using Image = System.Windows.Controls.Image;
using Microsoft.Win32;
using System.Threading;
using Application = System.Windows.Application;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// 시작하기 HomePage 관련 기능 모음
    /// </summary>
    public partial class LauncherManager : IDisposable
    {
        /// <summary>
        /// 공공기관에서 제공하는 다운로드 리스트
        /// </summary>
        private DataSource _OfficeApps;
        /// <summary>
        /// 유틸리티에서 제공하는 다운로드 리스트
        /// </summary>
        private DataSource _UtilityApps;

        /// <summary>
        /// True while a worker thread is draining DownloadWaiting. QueueDownload sets it, and the
        /// worker clears it under DownloadLock once the queue is empty.
        /// </summary>
        public static bool IsDowning = false;
        /// <summary>
        /// Queue of AppInfo entries. The entry being downloaded stays at index 0 until it is
        /// finished, so QueueDownload also treats a URL that is downloading right now as a
        /// duplicate.
        /// </summary>
        public static ArrayList DownloadWaiting = new ArrayList();
        private static readonly object DownloadLock = new object();
        private Engine Engine
        {
            get;
            set;
        }

        public AppTag CurrentAppTag
        {
            get;
            set;
        }

        /// <summary>
        /// 시작하기 내 다운로드 및 설치 상태가 체크되는 App 리스트
        /// </summary>
        private Process[] ProcessList = new Process[20];

        public LauncherManager(Engine engine)
        {
            this.Engine = engine;
        }

        /// <summary>
        /// 런처 내부 검색에서 app 활성화 여부 확인하기 위해 현재 app 태그 정보 담기
        /// </summary>
        public void Init()
        {
            CurrentAppTag = GetAppTag(Engine.PathManager.AppName);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;

        private bool IsTFOffice = false;
        private bool IsOnlineServiceDisable = false;
        private bool IsLightSize = false;
        private bool IsIntAddinActive = false;
        private bool IsNetffice = false;
        private bool isInit = false;

        /// <summary>
        /// Cleans up only once, because the disposed flag turns repeat calls into no-ops. The lists
        /// are set to null after disposal so neither is disposed twice.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // 외부 자원 정리
                    UnregisterEvent();

                    this.Engine = null;

                    if (_OfficeApps != null)
                    {
                        _OfficeApps.Dispose();
                        _OfficeApps = null;
                    }

                    if (_UtilityApps != null)
                    {
                        _UtilityApps.Dispose();
                        _UtilityApps = null;
                    }
                }
                this.disposed = true;
            }
        }

        private void UnregisterEvent()
        {
        }

        /// <summary>
        /// Builds the office list only on first use. EssentialAppsArray, EssentialAppsTag,
        /// EssentialAppsPath and EssentialAppsDownloadURL are read at the same index, so the last
        /// three need at least as many items as the first.
        /// </summary>
        private void CreateOfficeDataSource()
        {
            if (_OfficeApps == null)
            {
                _OfficeApps = new DataSource(this.Engine);
                _OfficeApps.RefCount++;

                for (int i = 0; i < AppInfoConstants.EssentialAppsArray.Count(); i++)
                {
                    var data = new AppData(this.Engine, AppInfoConstants.EssentialAppsArray[i], (AppTag)AppInfoConstants.EssentialAppsTag[i], null, null, null, null);
                    // GetExecutePath runs once per entry here, so its registry and browser lookups
                    // reflect the moment the list is built.
                    data.ExecutePath = GetExecutePath(AppInfoConstants.EssentialAppsPath[i]);
                    data.DownloadPath = AppInfoConstants.EssentialAppsDownloadURL[i];
                    _OfficeApps.Add(data);
                }
            }
        }

        private void CreateUtilityDataSource()
        {
            if (_UtilityApps == null)
            {
                _UtilityApps = new DataSource(this.Engine);
                _UtilityApps.RefCount++;

                for (int i = 0; i < AppInfoConstants.ToolsAppsArray.Count(); i++)
                {
                    // Excluded names are skipped but the loop index keeps counting, so the tag,
                    // path and URL tables stay aligned with the name table.
                    if (AppInfoConstants.ExcludeApps != null)
                    {
                        if (AppInfoConstants.ExcludeApps.Contains(AppInfoConstants.ToolsAppsArray[i]))
                            continue;
                    }

                    var data = new AppData(this.Engine, AppInfoConstants.ToolsAppsArray[i], (AppTag)AppInfoConstants.ToolsAppsTag[i], null, null, null, null);
                    data.ExecutePath = GetExecutePath(AppInfoConstants.ToolsAppsPath[i]);
                    data.DownloadPath = AppInfoConstants.ToolsAppsDownloadURL[i];
                    _UtilityApps.Add(data);
                }
            }
        }

        public DataSource GetOfficeDataSource()
        {
            CreateOfficeDataSource();

            return _OfficeApps;
        }

        public DataSource GetUtilityDataSource()
        {
            CreateUtilityDataSource();

            return _UtilityApps;
        }

        /// <summary>
        /// Searches the office list before the utility list, so a tag present in both yields the
        /// office entry. The lookup creates both lists if they do not exist yet. Returns null when
        /// neither list has the tag.
        /// </summary>
        public AppData GetAppData(AppTag type)
        {
            AppData result = null;

            result = GetOfficeDataSource().GetData(type) as AppData;

            if (result == null)
            {
                result = GetUtilityDataSource().GetData(type) as AppData;
            }

            return result;
        }

        /// <summary>
        /// 런처 내부 검색시 사용하기 위해, appName으로 app Tag 가져오기
        /// </summary>
        /// <param name="appName"></param>
        /// <returns></returns>
        public AppTag GetAppTag(string appName)
        {
            // Only the five names listed map to a tag; any other name, null included, gives
            // AppTag.None.
            switch (appName)
            {
                case "Hwp":
                    return AppTag.Hwp;
                case "Hword":
                    return AppTag.Hword;
                case "MelvaNor":
                    return AppTag.MelvaNor;
                case "HCell":
                    return AppTag.HCell;
                case "Hpdf":
                    return AppTag.Hpdf;
                default:
                    return AppTag.None; // 기존 "" -> AppTag.None 으로 변경
            }
        }

        /// <summary>
        /// 시작하기창내 원하는 항목 실행            
        /// </summary>        
        public void RunBodyPanel(LauncherBodyType type, FrameWindow sender = null)
        {
            // Marks the launcher as the running source before each Run call; other body types do
            // nothing.
            switch (type)
            {
                case LauncherBodyType.NewDocument:
                    Engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Launcher);
                    Engine.ActorManager.Run("LauncherNewDocument", sender, null);
                    break;
                case LauncherBodyType.ViewAllApps:
                    Engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Launcher);
                    Engine.ActorManager.Run("LauncherViewAllApps", sender, null);
                    break;
            }
        }

        #region AppService
        /// <summary>
        /// Runs once per instance, and the order matters: install paths first, then the option
        /// flags that AppsInit reads. isInit is set only after every step returns, so a thrown
        /// exception lets a later call retry.
        /// </summary>
        public void AppServiceStart()
        {
            if (isInit == true)
            {
                return;
            }
            AppInfoConstants.SetInstallPath();
            SetInstallPath();
            GetDataFromOptionInfo();
            AppsInit(GetOfficeDataSource(), AppType.Essential);
            AppsInit(GetUtilityDataSource(), AppType.Utility);
            isInit = true;
        }

        /// <summary>
        /// Dispatches on the entry's InstallationType. Because appData is typed AppData, the
        /// AppData overload of DownloadApp is chosen, and that overload does not refresh the
        /// installation type the way the object overload does.
        /// </summary>
        public void ExecuteAppWithType(object data)
        {
            AppData appData = data as AppData;
            if (appData == null)
                return;

            if (appData.InstallationType == InstallationType.Execute)
            {
                ExecuteApp(appData);

                return;
            }
            else if (appData.InstallationType == InstallationType.Download)
            {
                DownloadApp(appData);

                return;
            }
            else if (appData.InstallationType == InstallationType.Install)
            {
                InstallApp(appData);

                return;
            }
        }

        public void DownloadApp(AppData data)
        {
            AppInfo TargetInfo = new AppInfo();

            if (data.DownloadName == AppInfoConstants.IntAddinSetup)
            {
                // The add-in setup gets its URL from PrepareIntAddinSetup; every other entry uses
                // its own DownloadPath.
                TargetInfo.UpdateURL = AppInfoConstants.PrepareIntAddinSetup();
            }
            else
            {
                TargetInfo.UpdateURL = data.DownloadPath;
            }
            TargetInfo.Product = data.DownloadName;
            TargetInfo.DownloadIndex = data.Tag.ToString();
            TargetInfo.Data = data;

            bool isDuplicate;
            bool isStart = QueueDownload(TargetInfo, data, out isDuplicate);

            if (isStart)
            {
                // Only the call that switched IsDowning on starts a worker. An entry queued while
                // a worker runs is picked up by that worker.
                ThreadPool.QueueUserWorkItem(ProcessDownloadThread, data);
            }
        }

        /// <summary>
        /// Adds the download to the waiting list unless one for the same URL is there already;
        /// answers whether this call has to start the download thread.
        /// </summary>
        private static bool QueueDownload(AppInfo TargetInfo, AppData data, out bool isDuplicate)
        {
            isDuplicate = false;

            lock (DownloadLock)
            {
                // Duplicates are matched on URL only, so two entries that share a URL are
                // downloaded once.
                foreach (AppInfo info in DownloadWaiting)
                {

                    if (info.UpdateURL == TargetInfo.UpdateURL)
                    {
                        isDuplicate = true;
                    }
                }

                if (isDuplicate)
                {
                    return false;
                }

                // IntAddinIndex is recorded only for entries that actually join the queue.
                if (data.DownloadName == AppInfoConstants.IntAddinSetup)
                {
                    AppInfoConstants.IntAddinIndex = data.Tag.ToString();
                }
                DownloadWaiting.Add(TargetInfo);

                // Example: with an empty queue and no worker, the first call adds its entry, sets
                // IsDowning and returns true. A second call for another URL while that worker runs
                // adds its entry and returns false.
                if (IsDowning)
                {
                    return false;
                }
                IsDowning = true;
                return true;
            }
        }

        public void InstallApp(AppData data)
        {
            // HKLM에서 실행
            string ProcessString = AppInfoConstants.AppDownloadDir + data.DownloadName + "_Setup.exe";
            // No working directory is passed, so RunProcess attaches the Exited handler and both
            // lists are refreshed when the setup ends.
            RunProcess(ProcessString, null, null, false);
        }
        public void ExecuteApp(AppTag appTag)
        {
            AppData data = GetAppData(appTag);
            ExecuteApp(data);
        }

        public void ExecuteApp(object data)
        {
            AppData appData = data as AppData;

            if (appData == null || appData.ExecutePath == null)
            {
                return;
            }
            string workingPath = null;

            // Kills running update processes before the executable is started with its own folder
            // as working directory.
            UpdateProcessClose();

            int index = appData.ExecutePath.LastIndexOf('\\');
            // Keeps everything up to and including the last backslash: C:\Apps\Tool.exe gives
            // C:\Apps\. With no backslash the index is -1 and the result is empty, which
            // RunProcess treats as no working directory.
            workingPath = appData.ExecutePath.Substring(0, index + 1);

            string url = "";

            // Some tags start with a URL argument. For DramezaDocs it is added only when the
            // install check in GetExecutePath failed and ExecutePath therefore points to a
            // browser.
            AppTag type = (AppTag)appData.Tag;
            if (type == AppTag.DramezaDocs && !AppInfoConstants.IsNetfficeInstalled) //무설치 문서
            {
                url = AppInfoConstants.MalangMalangDramezaSpaceUrl;
            }
            if (type == AppTag.TalretecTT)
            {
                url = AppInfoConstants.MalangMalngTalretecTTUrl;
            }

            if (type == AppTag.MalangMalangPlatfom)
            {
                url = AppInfoConstants.MalangMalngPlatfomUrl;
            }



            RunProcess(appData.ExecutePath, workingPath, url, true);

            string execName = Path.GetFileName(appData.ExecutePath);

            // The usage log records the file name, plus the URL when one was passed.
            if (!string.IsNullOrEmpty(execName))
            {
                if (string.IsNullOrEmpty(url))
                {
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.Launcher_AppExecuted, execName);
                }
                else
                {
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.Launcher_AppExecuted, execName, url);
                }
            }
        }

        /// <summary>
        /// Same queueing as the AppData overload. The difference is that a non-duplicate request
        /// also refreshes the entry's installation type before any worker starts.
        /// </summary>
        public void DownloadApp(object data)
        {
            AppData appData = data as AppData;

            if (appData == null)
            {
                return;
            }

            AppInfo TargetInfo = new AppInfo();

            if (appData.DownloadName == AppInfoConstants.IntAddinSetup)
            {
                TargetInfo.UpdateURL = AppInfoConstants.PrepareIntAddinSetup();
            }
            else
            {
                TargetInfo.UpdateURL = appData.DownloadPath;
            }
            TargetInfo.Product = appData.DownloadName;
            TargetInfo.DownloadIndex = appData.Tag.ToString();
            TargetInfo.Data = appData;

            bool isDuplicate;
            bool isStart = QueueDownload(TargetInfo, appData, out isDuplicate);

            if (!isDuplicate)
            {
                SetInstallationType(appData);

                if (isStart)
                {
                    ThreadPool.QueueUserWorkItem(ProcessDownloadThread, data);
                }
            }
        }

        /// <summary>
        /// Builds the setup path from AppName, whereas InstallApp uses DownloadName, and starts it
        /// only if that file exists.
        /// </summary>
        public void IntallApp(object data)
        {
            AppData appData = data as AppData;
            if (appData == null)
            {
                return;
            }

            // HKLM에서 실행
            string ProcessString = AppInfoConstants.AppDownloadDir + appData.AppName + "_Setup.exe";
            if (File.Exists(ProcessString))
            {
                RunProcess(ProcessString, null, null, false);
            }
        }

        public void SetInstallationType(object data)
        {
            AppData appData = data as AppData;
            if (appData == null)
                return;

            // Runs synchronously on the UI thread through the dispatcher, so worker threads can
            // call it; the caller blocks until it finishes.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // 무설치 문서
                if (appData.ExecutePath == null)
                {
                    // With no executable path the entry is disabled and its installation type is
                    // left unchanged.
                    appData.IsEnabled = false;
                    return;
                }
                
                // A missing executable with no download URL stays Execute but is disabled. With a
                // URL, an already downloaded setup file makes the entry Install, otherwise it
                // becomes Download.
                if (File.Exists(appData.ExecutePath) == false)
                {
                    if (appData.DownloadPath == null)
                    {
                        appData.InstallationType = InstallationType.Execute;
                        appData.IsEnabled = false;
                        return;
                    }

                    if (File.Exists(AppInfoConstants.AppDownloadDir + appData.DownloadName + "_Setup.exe"))
                    {
                        appData.InstallationType = InstallationType.Install;
                        appData.IsEnabled = true;
                    }
                    else
                    {
                        appData.InstallationType = InstallationType.Download;
                        appData.IsEnabled = true;
                    }

                    return;
                }
                // The executable exists, so the entry runs directly.
                appData.InstallationType = InstallationType.Execute;
                appData.IsEnabled = true;

            });
        }

        /// <summary>
        /// 시작하기 내 App 프로세스 실행
        /// </summary>  
        /// <param name="FileName">実行ファイルのパス</param>      
        private void RunProcess(string FileName, string WorkingDirectory, string Argument, bool UseShellExecute)
        {
            // Finds a slot by walking ProcessList from the start and skipping live processes. It
            // stops at the first empty slot, or at the first process that has exited or whose
            // state can't be read, and closes that one for reuse. Example: slots [running, exited,
            // null] give i = 1.
            int i = 0;
            foreach (Process p in ProcessList)
            {
                if (p == null)
                    break;
                try
                {
                    if (p.HasExited)
                    {
                        ProcessList[i].Close();
                        break;
                    }
                    else
                    {
                        i++;
                        continue;
                    }
                }
                catch (Exception)
                {
                    // HasExited throws on a Process that DownloadedProcess_Exited has already
                    // closed, so such slots land here, are closed again and are reused.
                    ProcessList[i].Close();
                    break;
                }
            }

            ProcessList[i] = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            if (FileName != null && FileName != "")
            {
                startInfo.FileName = FileName;

                // The add-in setup always gets fixed arguments, replacing any argument passed in.
                if (FileName.Contains(AppInfoConstants.IntAddinSetup))
                {
                    Argument = @"/OneClick /NoCancel";
                }
            }
            else
            {
                return;
            }
            if (WorkingDirectory != null && WorkingDirectory != "")
            {
                startInfo.WorkingDirectory = WorkingDirectory;
            }
            else
            {
                // Only processes started without a working directory get the Exited handler.
                // Installers are started that way, while ExecuteApp normally supplies a folder.
                ProcessList[i].EnableRaisingEvents = true;
                ProcessList[i].Exited += new EventHandler(DownloadedProcess_Exited);
            }
            if (Argument != null && Argument != "")
            {
                startInfo.Arguments = Argument;
            }
            // When false, UseShellExecute keeps the ProcessStartInfo default.
            if (UseShellExecute)
            {
                startInfo.UseShellExecute = true;
            }
            ProcessList[i].StartInfo = startInfo;
            try
            {
                ProcessList[i].Start();
            }
            catch (System.ComponentModel.Win32Exception E)
            {
                // A Win32Exception from Start is caught and the method returns without rethrowing.
                if (E.NativeErrorCode == 1223)
                {
                    E.ToString();
                }
            }
        }

        /// <summary>
        /// 다운로드 완료 후, 설치 상태 확인
        /// </summary>

        private void DownloadedProcess_Exited(object sender, EventArgs e)
        {
            // Raised when a setup process ends. Recomputes visibility and installation state for
            // both lists, then closes the handles of all exited processes, leaving their slots for
            // RunProcess to reuse.
            AppsInit(GetOfficeDataSource(), AppType.Essential);
            AppsInit(GetUtilityDataSource(), AppType.Utility);

            for (int i = 0; i < ProcessList.Length; i++)
            {
                if (ProcessList[i] != null)
                {
                    try
                    {
                        if (ProcessList[i].HasExited)
                        {
                            ProcessList[i].Close();
                        }
                    }
                    catch (Exception)
                    {
                        ProcessList[i].Close();
                    }
                }
            }
        }

        private void UpdateProcessClose()
        {
            // Tries to kill every process with this name. An exception ends the current pass over
            // the array and the next pass tries again, for at most 10 passes.
            Process[] updateProcessList = Process.GetProcessesByName("TalretecUpdateProcess2024");
            if (updateProcessList.Length < 1)
                return;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    foreach (Process process in updateProcessList)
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
        /// Tag text of the queue entry being processed, or null between entries;
        /// ProcessDownloadEach compares it with the entry's tag.
        /// </summary>
        public static string DownloadIndex = null;

        private void ProcessDownloadThread(object data)
        {
            AppData appData = data as AppData;

            if (appData == null)
            {
                return;
            }

            IsDowning = true;
            while (true)
            {
                AppInfo TargetInfo;
                // The head entry is only read here, not removed. The download runs outside the
                // lock, and the entry is removed under the lock at the end. Emptiness is checked
                // and IsDowning cleared under the same lock QueueDownload uses, so a concurrently
                // added entry is either seen here or starts a new worker.
                lock (DownloadLock)
                {
                    if (DownloadWaiting.Count == 0)
                    {
                        IsDowning = false;
                        break;
                    }
                    TargetInfo = (AppInfo)DownloadWaiting[0];
                }
                bool isResult = false;

                DownloadIndex = TargetInfo.DownloadIndex;
                // Each queued entry carries its own AppData; the thread argument is used only when
                // Data is null.
                appData = TargetInfo.Data ?? appData;

                isResult = ProcessDownloadEach(appData, TargetInfo);

                // Resets the progress display to 0 percent (0 * 100 / 100).
                ProgressValue(appData, 0, 100, 2);

                // The entry's tag normally equals DownloadIndex, since both come from the same
                // Tag. The second clause also covers an add-in entry whose DownloadIndex is
                // another add-in tag. Success switches the entry to Install; failure sets it back
                // to Download.
                if ((DownloadIndex == appData.Tag.ToString() && isResult != false) || (isResult && AppInfoConstants.IntAddinAppsIndex.Contains((int)appData.Tag) && AppInfoConstants.IntAddinAppsIndex.Contains(Convert.ToInt32(DownloadIndex))))
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        appData.InstallationType = InstallationType.Install;
                        appData.IsEnabled = true;
                        appData.IsDownloading = false;

                    });

                }
                else if ((DownloadIndex == appData.Tag.ToString() && isResult == false) || (isResult == false && AppInfoConstants.IntAddinAppsIndex.Contains((int)appData.Tag) && AppInfoConstants.IntAddinAppsIndex.Contains(Convert.ToInt32(DownloadIndex))))
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        appData.InstallationType = InstallationType.Download;
                        appData.IsEnabled = true;
                        appData.IsDownloading = false;
                    });
                }

                // A successful download starts the setup at once, and because no working directory
                // is given, its exit refreshes both lists.
                if (isResult && File.Exists(AppInfoConstants.AppDownloadDir + TargetInfo.Product + "_Setup.exe"))
                {
                    // HKLM에서 실행
                    string ProcessString = AppInfoConstants.AppDownloadDir + TargetInfo.Product + "_Setup.exe";
                    RunProcess(ProcessString, null, null, false);
                }

                DownloadIndex = null;
                // The abort flag is cleared so the entry can be downloaded again later.
                appData.IsDownloadAbort = false;
                lock (DownloadLock)
                {
                    DownloadWaiting.RemoveAt(0);
                }
            }
        }
        /// <summary>
        /// 시작하기 다운로드시 프로그스 바에 보여질 퍼센트 수치
        /// </summary>
        /// <param name="value">다운로드 된 값</param>
        /// <param name="total">전체 사이즈</param>
        /// <param name="decimalplaces">소숫점 자리 수</param>
        public static void ProgressValue(object data, double value, double total, int decimalplaces)
        {
            AppData appData = data as AppData;

            if (appData == null)
                return;

            Application.Current.Dispatcher.Invoke(() =>
            {
                // Percentage rounded to decimalplaces: value 512 of total 2048 with 2 places gives
                // 25. A zero total yields Infinity, or NaN when value is also zero.
                appData.ProgressValue = Math.Round((value * 100) / total, decimalplaces);
            });
        }

        public static bool ProcessDownloadEach(AppData data, AppInfo TargetInfo)
        {
            bool isResult = false;
            // A setup file already in the download folder counts as success without downloading.
            if (File.Exists(AppInfoConstants.AppDownloadDir + TargetInfo.Product + "_Setup.exe"))
            {
                isResult = true;
            }
            else
            {
                // An abort before the download starts returns false without showing the failure
                // message.
                if (data.IsDownloadAbort)
                {
                    return false;
                }

                // The downloading state is shown only when this entry is the one the worker is
                // currently processing.
                if (DownloadIndex == data.Tag.ToString())
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        data.IsDownloading = true;
                    });
                }
                isResult = Download(data, TargetInfo);
                if (isResult)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        data.ProgressValue = 100;
                    });
                }
                else
                {
                    // Aborted downloads fail quietly; other failures show a message box on the UI
                    // thread.
                    if (data.IsDownloadAbort)
                    {
                        return false;
                    }
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        System.Windows.MessageBox.Show("HomepageAppDownloadFailed");
                    });
                }
            }
            return isResult;
        }

        public static bool Download(AppData data, AppInfo TargetInfo)
        {
            // A missing target, a null URL or a pending abort fails before any client is created.
            if (TargetInfo == null)
            {
                return false;
            }
            if (TargetInfo.UpdateURL == null)
            {
                return false;
            }

            if (data.IsDownloadAbort)
                return false;

            AppsDownloadClient Client = new AppsDownloadClient(TargetInfo);
            HttpStatusCode? StatusCode = Client.DownloadApps(data);
            if (StatusCode == null) return false;
            // Success needs a 2xx status and a completed client: 200 or 206 divided by 100 gives
            // 2, while 404 gives 4. A null status also counts as failure.
            if ((int)StatusCode / 100 == 2 && Client.Complete) return true;
            return false;
        }

        #endregion
    }
}

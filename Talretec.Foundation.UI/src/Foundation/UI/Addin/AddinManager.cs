/*
 * Loads, installs and wires up add-in packs for the host frames. Pending installs, updates and
 * removals are applied from marker and zip files in the add-in root before a frame loads its
 * overrides. Init then builds one adapter per enabled manifest, keeps the highest version per id,
 * and hooks assembly resolution to the packs' folders. LoadOverridesAsync runs Init once on a
 * background worker and posts each pack's ToolBoxes and ToolBars nodes to the frame's dispatcher,
 * where they merge into existing containers or create new ones. Browser pages reach the same state
 * through AddinMessageProc and ExecuteFrame, which read JSON from a native string pointer and
 * answer through named callbacks.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using Talretec.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// 확장기능에 대한 초기화 작업 수행
    /// </summary>
    public sealed class AddinManager : IDisposable
    {
        /// <summary>
        /// Shared id for a toolbox declared without an id. LoadToolBoxes looks this id up before it
        /// creates a toolbox, so unnamed toolboxes from several packs merge into one container.
        /// </summary>
        private const string AddinToolBoxId = "IDC_AddinToolBox";
        /// <summary>
        /// Shared id for a toolbar declared without an id. LoadToolBars looks it up first, so
        /// unnamed toolbars from several packs merge into one container.
        /// </summary>
        private const string AddinToolBarId = "IDC_AddinToolBar";

        /// <summary>
        /// Function names a browser page may send. They come either under the "fName" key or, when
        /// that key is missing, as any value of the JSON object (see AddinMessageProc).
        /// </summary>
        private const string WebAPI_getAddinInfo = "getAddinInfo";
        private const string WebAPI_getAppInfo = "getAppInfo";
        private const string WebAPI_uninstallAddin = "uninstallAddin";

        #region 멤버 필드

        /// <summary>
        /// Held as an int so that Interlocked can read and set it across the background workers
        /// started by LoadOverridesAsync; 1 means Init has finished.
        /// </summary>
        private int isInitialized;
        /// <summary>
        /// Created by Init and signalled when Init completes. A worker that finds it present while
        /// the flag is still clear waits on it instead of running Init again.
        /// </summary>
        private AutoResetEvent initiatingEvent;
        /// <summary>
        /// Lock that lets only one worker at a time decide whether to run Init.
        /// </summary>
        private readonly object initSync = new object();

        /// <summary>
        /// Keyed by manifest id. AddinAdapters creates it lazily and Dispose resets it to null,
        /// after which the property hands out a new empty dictionary.
        /// </summary>
        private Dictionary<string, AddinAdapter> addinAdapters;
        private AddinManifestManager addinManifestMananger;

        #endregion

        #region 속성

        /// <summary>
        /// 초기화여부
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                // A compare-and-exchange of 1 with 1 never changes the value, so this is an atomic
                // read of the current flag.
                return (Interlocked.CompareExchange(ref this.isInitialized, 1, 1) == 1);
            }

            set
            {
                if (value)
                {
                    // Sets the flag only when it is still 0.
                    Interlocked.CompareExchange(ref this.isInitialized, 1, 0);
                }
                else
                {
                    Interlocked.CompareExchange(ref this.isInitialized, 0, 0);
                }
            }
        }

        /// <summary>
        /// 프레임웍
        /// </summary>
        private FrameEngine FrameEngine { get; set; }

        /// <summary>
        /// 매니페스트별 확장기능 관련 데이터를 갖는 어댑터
        /// Key: 확장기능 아이디
        /// </summary>
        public Dictionary<string, AddinAdapter> AddinAdapters
        {
            get
            {
                // Every lookup method goes through this property, so before Init or after Dispose
                // they see an empty map rather than null.
                if (null == this.addinAdapters)
                {
                    this.addinAdapters = new Dictionary<string, AddinAdapter>();
                }

                return this.addinAdapters;
            }
        }

        /// <summary>
        /// 확장기능 하나의 매니페스트 정보
        /// </summary>
        private AddinManifestManager AddinManifestMananger
        {
            get
            {
                // Built on first use from the engine passed to the constructor. Init, menu
                // building, manifest lookup and assembly resolution all share this one instance.
                if (addinManifestMananger == null)
                {
                    addinManifestMananger = new AddinManifestManager(this.FrameEngine);
                }

                return this.addinManifestMananger;
            }
        }

        /// <summary>
        /// 변경된 windows index 정보
        /// 0 : 리본메뉴, 1 이상 : 웹뷰어 탭 컨트롤
        /// </summary>
        public List<int> MoveIndexList { get; set; }

        #endregion

        #region 정리 작업 관련

        /// <summary>
        /// 객체 정리 작업
        /// </summary>
        public void Dispose()
        {
            // The resolve hook is removed first, so assembly lookups stop reaching the manifest
            // manager that is disposed at the end of this method. Removing a handler that was
            // never added does nothing.
            AppDomain.CurrentDomain.AssemblyResolve -= this.CurrentDomain_AssemblyResolve;

            if (this.addinAdapters != null)
            {
                foreach (var addinAdapter in this.addinAdapters.Values)
                {
                    addinAdapter.Dispose();
                }

                this.addinAdapters = null;
            }

            if (this.initiatingEvent != null)
            {
                this.initiatingEvent.Dispose();
            }

            if (this.addinManifestMananger != null)
            {
                this.addinManifestMananger.Dispose();
                this.addinManifestMananger = null;
            }
        }

        #endregion

        #region 초기화

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="frameEngine">FrameEngine 객체</param>
        public AddinManager(FrameEngine frameEngine)
        {
            // Only stores the engine; manifests and adapters are not read until Init runs or a
            // lazy property is first accessed.
            FrameEngine = frameEngine;
            MoveIndexList = new List<int>();
        }

        /// <summary>
        /// 초기화 함수
        /// </summary>
        private void Init()
        {
            // With no manifests, Init returns before it creates the event, registers the resolve
            // hook or sets the flag. Each later worker that reaches the lock therefore calls Init
            // again.
            if (this.AddinManifestMananger.Manifests.Count == 0)
            {
                return;
            }

            this.IsInitialized = false;

            // Created before the loop; workers run Init one at a time under a lock, so a second
            // worker finds IsInitialized set and does not run Init again.
            this.initiatingEvent = new AutoResetEvent(false);

            foreach (var manifest in this.AddinManifestMananger.Manifests)
            {
                AddinAdapter addinAdapter = null;

                // Dll manifests get a DllAddinAdapter, and Js or Node manifests get a
                // WebAddinAdapter. Any other type leaves the adapter null, and that manifest is
                // skipped.
                switch (manifest.Type)
                {
                    case AddinType.Dll:
                        addinAdapter = new DllAddinAdapter(this.FrameEngine, manifest);
                        break;

                    case AddinType.Js:
                    case AddinType.Node:
                        addinAdapter = new WebAddinAdapter(this.FrameEngine, manifest);
                        break;
                }

                if (null != addinAdapter)
                {
                    // 확장기능 설정에 의해 비활성화된 확장기능 제외
                    if (false == FrameEngine.IsEnabledAddon(addinAdapter.Manifest))
                    {
                        // A disabled pack is dropped before the duplicate check, so it can never
                        // displace an enabled pack with the same id.
                        addinAdapter.Dispose();
                        continue;
                    }

                    // Duplicate ids are settled by version. The first adapter for an id is stored,
                    // and a later one replaces it only when both versions are non-empty and the
                    // later one compares greater.
                    if (false == this.AddinAdapters.ContainsKey(addinAdapter.Manifest.Id))
                    {
                        this.AddinAdapters.Add(addinAdapter.Manifest.Id, addinAdapter);
                    }
                    else
                    {
                        var oldManifest = this.AddinAdapters[addinAdapter.Manifest.Id].Manifest;
                        // If either version is empty, the newcomer is dropped and the stored
                        // adapter is kept, whichever is actually newer.
                        if (string.IsNullOrEmpty(oldManifest.Version) || string.IsNullOrEmpty(addinAdapter.Manifest.Version))
                        {
                            addinAdapter.Dispose();
                        }
                        else if (0 < CompareManifestVersion(addinAdapter.Manifest.Version, oldManifest.Version))
                        {
                            this.AddinAdapters.Remove(oldManifest.Id);
                            oldManifest.Dispose();
                            oldManifest = null;

                            this.AddinAdapters.Add(addinAdapter.Manifest.Id, addinAdapter);
                        }
                        else
                        {
                            addinAdapter.Dispose();
                        }
                    }
                }
            }

            // Registered after the adapters exist. From then on, assemblies the runtime cannot
            // find are looked up through the manifest manager's pack folders.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            this.IsInitialized = true;

            // Releases a worker waiting in LoadOverridesAsync. As an AutoResetEvent, it lets only
            // one waiter through per Set.
            this.initiatingEvent.Set();
        }

        /// <summary>
        /// Compares two version strings numerically when both parse, otherwise as strings.
        /// </summary>
        internal static int CompareManifestVersion(string left, string right)
        {
            System.Version leftVersion;
            System.Version rightVersion;
            // Both sides must parse as System.Version, which needs at least major.minor. Then
            // "1.2.10" against "1.2.9" gives a positive result, whereas the string fallback would
            // rank "1.2.10" lower because '1' sorts before '9'.
            if (System.Version.TryParse(left, out leftVersion) && System.Version.TryParse(right, out rightVersion))
            {
                return leftVersion.CompareTo(rightVersion);
            }

            // Reached when either side is not a version, e.g. "2" or "1.0-beta". This is a
            // culture-sensitive string comparison, and it throws if left is null.
            return left.CompareTo(right);
        }

        /// <summary>
        /// 예약된 확장팩 설치 또는 삭제 작업 일괄 수행 함수
        /// </summary>
        private void BatchAddinSetupProc()
        {
            // Marker files are named "<id>_<dirName>.d" (see GetTempFilePath); each one names the
            // installed folder to delete and the zip to extract in its place. Only the top level
            // of the add-in root is searched.
            string[] tempFilePaths = Directory.GetFiles(FrameEngine.ControlEngine.PathManager.AddinRootDir, "*.d");
            // Ids whose old folder stayed in place; the second pass must not extract their zips.
            HashSet<string> skippedAddinIds = new HashSet<string>();
            if (null != tempFilePaths)
            {
                foreach (var tempFilePath in tempFilePaths)
                {
                    string name = Path.GetFileNameWithoutExtension(tempFilePath);
                    // Example: "pack1_PackDir.d" splits into "pack1" and "PackDir". A name with
                    // any extra underscore yields more than two parts, and that marker is ignored
                    // and left on disk.
                    string[] names = name.Split('_');
                    if (null != names && 2 == names.Length)
                    {
                        string addinDirPath = string.Format("{0}\\{1}", FrameEngine.ControlEngine.PathManager.AddinRootDir, names[1]);
                        string addinZipFilePath = string.Format("{0}\\{1}.zip", FrameEngine.ControlEngine.PathManager.AddinRootDir, names[0]);
                        // If the folder named by the marker is already gone, the marker stays and
                        // nothing is recorded, so the second pass below extracts any zip for that
                        // id.
                        if (Directory.Exists(addinDirPath))
                        {
                            bool deleted = false;

                            // A folder whose files are open cannot be deleted. The user is asked
                            // to retry, and each Retry checks the lock again until it clears or
                            // Cancel is chosen.
                            if (IsExistLockedFile(addinDirPath))
                            {
                                while (MessageBox.Show(FrameEngine.ControlEngine, "", "",
                                    MessageBox.ButtonStyle.RetryCancel, MessageBox.IconStyle.Information) == MessageBox.Result.Retry)
                                {
                                    if (false == IsExistLockedFile(addinDirPath))
                                    {
                                        // 설치 또는 업그레이드의 경우 폴더 삭제해야 새로 설치 가능
                                        Directory.Delete(addinDirPath, true);

                                        // 삭제할 확장팩의 temp 파일 삭제
                                        File.Delete(tempFilePath);

                                        deleted = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // 설치 또는 업그레이드의 경우 폴더 삭제해야 새로 설치 가능
                                Directory.Delete(addinDirPath, true);

                                // 삭제할 확장팩의 temp 파일 삭제
                                File.Delete(tempFilePath);

                                deleted = true;
                            }

                            // 기존 확장팩을 삭제했을 때만 설치할 확장팩의 압축을 해제해야 함
                            if (File.Exists(addinZipFilePath) && deleted)
                            {
                                ExtractAddinZip(names[0]);
                            }
                            else if (false == deleted)
                            {
                                // Cancel leaves both the folder and the marker in place. Recording
                                // the id keeps the second pass from extracting the new zip over
                                // the old files, and the marker is processed again on the next
                                // call.
                                skippedAddinIds.Add(names[0]);
                            }
                        }
                    }
                }
            }

            // Every archive still present is extracted here: new installs that have no marker,
            // plus any archive the marker pass above did not consume, except one whose old folder
            // could not be deleted. The file name without ".zip" is taken as the pack id.
            string[] addinZipFilePaths = Directory.GetFiles(FrameEngine.ControlEngine.PathManager.AddinRootDir, "*.zip");
            if (null != addinZipFilePaths)
            {
                foreach (var addinZipFilePath in addinZipFilePaths)
                {
                    string addinId = Path.GetFileNameWithoutExtension(addinZipFilePath);

                    if (skippedAddinIds.Contains(addinId))
                    {
                        continue;
                    }

                    ExtractAddinZip(addinId);
                }
            }
        }

        /// <summary>
        /// 폴더의 파일이 사용되고 있는지 여부 파악 함수
        /// </summary>
        /// <param name="dirPath">폴더 경로</param>
        /// <returns></returns>
        private bool IsExistLockedFile(string dirPath)
        {
            // A missing folder counts as unlocked.
            if (false == Directory.Exists(dirPath))
            {
                return false;
            }

            // Only files directly in the folder are probed; subfolders are not.
            string[] filePaths = Directory.GetFiles(dirPath);
            if (null != filePaths)
            {
                foreach (var filePath in filePaths)
                {
                    try
                    {
                        // FileMode.Open with no access argument asks for read-write access with no
                        // sharing, so the open fails while another handle holds the file.
                        using (File.Open(filePath, FileMode.Open)) { }
                    }
                    catch (IOException e)
                    {
                        // The lowest 16 bits are the Win32 error code! 
                        var errorCode = Marshal.GetHRForException(e) & 0xFFFF;

                        // The scan stops at the first IOException and reports locked only for
                        // error codes 32 or 33. Any other IO error returns false without checking
                        // the remaining files, and exceptions other than IOException propagate.
                        return (32 == errorCode || 33 == errorCode);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 확장팩의 압축파일의 절대 경로 반환 함수
        /// </summary>
        /// <param name="addinId">확장팩 아이디</param>
        /// <returns></returns>
        private string GetAddinZipFilePath(string addinId)
        {
            // Example: id "pack1" gives "<AddinRootDir>\pack1.zip"; BatchAddinSetupProc builds the
            // same pattern inline.
            return string.Format("{0}\\{1}.zip", FrameEngine.ControlEngine.PathManager.AddinRootDir, addinId);
        }

        /// <summary>
        /// 확장팩의 삭제할 임시 파일의 절대 경로 반환 함수
        /// </summary>
        /// <param name="addinId">확장팩 아이디</param>
        /// <param name="dirName">폴더명</param>
        /// <returns></returns>
        private string GetTempFilePath(string addinId, string dirName)
        {
            // Example: id "pack1" with folder "PackDir" gives "<AddinRootDir>\pack1_PackDir.d",
            // the name that BatchAddinSetupProc splits on '_'.
            return string.Format("{0}\\{1}_{2}.d", FrameEngine.ControlEngine.PathManager.AddinRootDir, addinId, dirName);
        }

        /// <summary>
        /// (설치 또는 삭제) 예약 처리 함수
        /// </summary>
        /// <param name="addinId">확장팩 아이디</param>
        public void ReserveAddinSetup(string addinId)
        {
            // Posted to the application dispatcher at Background priority. The lookup and any
            // message box run later on the UI thread, and the caller returns at once.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                AddinManifest addinManifest = GetAddinManifest(addinId);
                // An installed pack gets a marker. The next BatchAddinSetupProc turns it into an
                // uninstall or, if a zip with the pack's id is present, an update. An id with no
                // manifest only gets the notice.
                if (null != addinManifest)
                {
                    ReserveUninstall(addinManifest.Id, addinManifest.DirName);
                }
                else
                {
                    MessageBox.Show(FrameEngine.ControlEngine,
                        FrameEngine.ControlEngine.StringManager.GetString("IDS_AddinSetupNotification"), "",
                        MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
                }
            }));
        }

        /// <summary>
        /// 삭제 예약 처리 함수
        /// </summary>
        /// <param name="addinId">확장팩 아이디</param>
        /// <param name="dirName">확장팩이 설치된 폴더</param>
        /// <returns></returns>
        private bool ReserveUninstall(string addinId, string dirName)
        {
            string tempFilePath = GetTempFilePath(addinId, dirName);

            try
            {
                // An existing marker means the request is already pending, so the method returns
                // true without writing or notifying again.
                if (false == File.Exists(tempFilePath))
                {
                    // The marker is an empty file; only its name carries meaning.
                    File.Create(tempFilePath);

                    MessageBox.Show(FrameEngine.ControlEngine,
                        FrameEngine.ControlEngine.StringManager.GetString("IDS_AddinSetupNotification"), "",
                        MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
                }

                return true;
            }
            catch (Exception)
            {
                // ignored
            }

            // Any failure while creating the marker or showing the message box is swallowed and
            // reported as false.
            return false;
        }

        /// <summary>
        /// 확장팩 압축파일 해제 함수
        /// </summary>
        /// <param name="addinId">확장팩 아이디</param>
        private bool ExtractAddinZip(string addinId)
        {
            bool success = false;

            string addinZipFilePath = GetAddinZipFilePath(addinId);
            // A missing zip returns false without touching anything.
            if (File.Exists(addinZipFilePath))
            {
                ZipFile zipFile = null;

                try
                {
                    zipFile = new ZipFile(addinZipFilePath);

                    string extractDir = FrameEngine.ControlEngine.PathManager.AddinRootDir;
                    // Every entry is checked before anything is written. One entry that resolves
                    // outside the add-in root aborts the whole archive and leaves it on disk.
                    foreach (ZipEntry entry in zipFile)
                    {
                        if (false == IsInsideDirectory(extractDir, entry.FileName))
                        {
                            throw new IOException(entry.FileName);
                        }
                    }

                    // Entries go straight into the add-in root, so the archive's own top-level
                    // folder becomes the pack's install folder. Existing files are overwritten.
                    zipFile.ExtractAll(extractDir,
                        ExtractExistingFileAction.OverwriteSilently);

                    success = true;
                }
                catch (Exception)
                {
                    // ignored
                }
                finally
                {
                    if (null != zipFile)
                    {
                        zipFile.Dispose();
                        zipFile = null;
                    }
                }
            }

            // The zip is deleted only after a full extraction, and that is what lets
            // BatchAddinSetupProc and AddInstallState treat the pack as no longer pending. A
            // failed archive stays and is tried again on the next batch.
            if (success)
            {
                File.Delete(addinZipFilePath);
            }

            return success;
        }

        /// <summary>
        /// 압축 항목의 경로가 대상 폴더 안에 있는지 여부 파악 함수
        /// </summary>
        /// <param name="baseDir">대상 폴더</param>
        /// <param name="entryName">압축 항목 이름</param>
        /// <returns></returns>
        private static bool IsInsideDirectory(string baseDir, string entryName)
        {
            // An empty base means the current directory. The trailing separator makes the prefix
            // test match whole folder names, so "C:\Addins" does not accept "C:\AddinsOld\x".
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (false == basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            // Example with base "C:\Addins\": "pack1/a.dll" resolves to "C:\Addins\pack1\a.dll"
            // and passes, while "../a.dll" resolves to "C:\a.dll" and fails. A rooted entry name
            // replaces the base in Path.Combine and passes only if it already lies inside.
            string targetPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Adds an "InstallState" property that mirrors what the next BatchAddinSetupProc will do.
        /// A marker plus a zip is "Update", a marker alone is "Uninstall" and a zip alone is
        /// "Install"; with neither, nothing is added.
        /// </summary>
        private void AddInstallState(AddinManifest manifest, JObject obj)
        {
            string tempFilePath = GetTempFilePath(manifest.Id, manifest.DirName);
            if (File.Exists(tempFilePath))
            {
                string addinZipFilePath = GetAddinZipFilePath(manifest.Id);
                if (File.Exists(addinZipFilePath))
                {
                    obj.Add(new JProperty("InstallState", "Update"));
                }
                else
                {
                    obj.Add(new JProperty("InstallState", "Uninstall"));
                }
            }
            else
            {
                string addinZipFilePath = GetAddinZipFilePath(manifest.Id);
                if (File.Exists(addinZipFilePath))
                {
                    obj.Add(new JProperty("InstallState", "Install"));
                }
            }
        }

        #endregion

        #region 메시지 처리

        /// <summary>
        /// 확장기능 메시지 처리 함수
        /// </summary>
        /// <param name="browserProxy">TalretecWebBrowserProxy 객체</param>
        /// <param name="hwnd">Window 핸들</param>
        /// <param name="msg">메시지 타입</param>
        /// <param name="wParam">명령어 구분 값이 들어있는 포인터</param>
        /// <param name="lParam">상세 내용이 들어있는 포인터</param>
        /// <param name="handled">Whether Message is handled</param>
        /// <returns></returns>
        public IntPtr AddinMessageProc(TalretecWebBrowserProxy browserProxy, IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // lParam points to a UTF-16 JSON object. Its values are read as objects and turned
            // into text with ToString.
            var paramDic = JsonConvert.DeserializeObject<Dictionary<string, object>>(Marshal.PtrToStringUni(lParam));
            string fName = paramDic.ContainsKey("fName") ? paramDic["fName"].ToString() : null;
            // When "fName" is absent, the function is found by searching all values for one of the
            // three names, checked in the order getAppInfo, getAddinInfo, uninstallAddin.
            if (string.IsNullOrEmpty(fName))
            {
                if(paramDic.ContainsValue(WebAPI_getAppInfo))
                {
                    fName = WebAPI_getAppInfo;
                }
                else if (paramDic.ContainsValue(WebAPI_getAddinInfo))
                {
                    fName = WebAPI_getAddinInfo;
                }
                else if (paramDic.ContainsValue(WebAPI_uninstallAddin))
                {
                    fName = WebAPI_uninstallAddin;
                }
            }
            // Every branch below needs "CallBackName", so a request without it gets no reply.
            string id = paramDic.ContainsKey("id") ? paramDic["id"].ToString() : null;
            string callBackName = paramDic.ContainsKey("CallBackName") ? paramDic["CallBackName"].ToString() : null;
            if (false == string.IsNullOrEmpty(fName))
            {
                if (WebAPI_getAppInfo == fName)
                {
                    if (false == string.IsNullOrEmpty(callBackName))
                    {
                        JObject obj = new JObject();
                        obj.Add(new JProperty(ElementName.Name, FrameEngine.ControlEngine.PathManager.AppName));

                        // Version fields are added only when non-empty, so the reply may hold just
                        // the app name.
                        string appVersion = AddinManifestLoader.GetAppVersion();
                        if (false == string.IsNullOrEmpty(appVersion))
                        {
                            obj.Add(new JProperty(ElementName.Version, appVersion));
                        }

                        string interfaceVersion = AddinManifestLoader.GetInterfaceVersion();
                        if (false == string.IsNullOrEmpty(interfaceVersion))
                        {
                            obj.Add(new JProperty(ElementName.InterfaceVersion, interfaceVersion));
                        }

                        browserProxy.sendBrowserMessage(browserProxy.browserObj, callBackName, obj.ToString());
                    }
                }
                else if (WebAPI_getAddinInfo == fName)
                {
                    if (false == string.IsNullOrEmpty(id)
                        && false == string.IsNullOrEmpty(callBackName))
                    {
                        AddinManifest manifest = GetAddinManifest(id);
                        // A pack that is not installed but has a zip waiting is described by a
                        // bare manifest carrying only its id, so that AddInstallState can report
                        // "Install" for it.
                        if (null == manifest
                            && true == File.Exists(GetAddinZipFilePath(id)))
                        {
                            manifest = new AddinManifest(FrameEngine);
                            manifest.Id = id;
                        }

                        if (null != manifest)
                        {
                            JObject obj = manifest.ToJson();
                            // 작업표시줄에서 확장팩 설치 및 삭제 작업상태를 표시하기 위함
                            AddInstallState(manifest, obj);

                            browserProxy.sendBrowserMessage(browserProxy.browserObj, callBackName, obj.ToString());
                        }
                        else
                        {
                            // An unknown id with no zip still gets a callback, with null as its
                            // data.
                            browserProxy.sendBrowserMessage(browserProxy.browserObj, callBackName, null);
                        }
                    }
                }
                else if (WebAPI_uninstallAddin == fName)
                {
                    if (false == string.IsNullOrEmpty(id)
                        && false == string.IsNullOrEmpty(callBackName))
                    {
                        // An id with no installed manifest gets no callback at all. Otherwise the
                        // callback receives "true" or "false" from ReserveUninstall.
                        AddinManifest manifest = GetAddinManifest(id);
                        if (null != manifest)
                        {
                            bool result = ReserveUninstall(manifest.Id, manifest.DirName);

                            browserProxy.sendBrowserMessage(browserProxy.browserObj, callBackName, (result) ? "true" : "false");
                        }
                    }
                }                    
            }
           
            // The handled flag is never changed, and the result is always zero.
            return IntPtr.Zero;
        }

        /// <summary>
        /// 확장기능 메뉴를 추가하는 함수
        /// </summary>
        /// <param name="menuItem">확장기능 메뉴 Button</param>
        public void AddAddinMenus(Button menuItem)
        {
            if (null != menuItem)
            {
                // A menu that already has a submenu is left alone, so repeated calls do not add
                // the pack menus twice.
                if (false == menuItem.HasSubmenu)
                {
                    menuItem.Clear();

                    foreach (var menu in this.AddinManifestMananger.GetAddinMenus())
                    {
                        menuItem.Add(menu as Widget);
                    }

                    menuItem.ButtonStyle = ButtonStyle.Combo;
                }
            }
        }

        /// <summary>
        /// 확장기능 청사진 정보를 얻어 각 Frame의 UI에 적용하는 함수
        /// </summary>
        /// <param name="frame">FrameWindow 객체</param>
        public void LoadOverridesAsync(FrameWindow frame)
        {
            // A frame that is already disposed skips both the pending setup work and the override
            // load.
            if (frame.disposed)
            {
                return;
            }

            // 예약된 확장팩 설치 또는 삭제 작업 일괄 수행
            BatchAddinSetupProc();

            // Pending installs run synchronously on the caller's thread first, so the manifests
            // Init reads already reflect them. Only Init and the override walk run on the worker.
            using (var bw = new BackgroundWorker())
            {
                bw.DoWork += (sender, e) =>
                {
                    // The first worker runs Init on its own thread; later ones block at the lock
                    // until it finishes.
                    if (false == this.IsInitialized)
                    {
                        // Double-checked locking. The unlocked test lets callers skip the lock
                        // once Init is done, and the test inside it stops a worker that waited on
                        // the lock from running Init after another worker finished.
                        lock (this.initSync)
                        {
                            if (false == this.IsInitialized)
                            {
                                if (null == this.initiatingEvent)
                                {
                                    this.Init();
                                }
                                else
                                {
                                    // Reached only when the event exists but the flag is clear;
                                    // the worker blocks until Init signals.
                                    this.initiatingEvent.WaitOne();
                                }
                            }
                        }
                    }

                    int addinCount = 0;

                    // Only packs whose FrameOverrides node has children are walked, and the
                    // adapter map is read on the worker thread.
                    foreach (var adapter in AddinAdapters.Values)
                    {
                        if (null != adapter.Manifest.FrameOverrides
                            && null != adapter.Manifest.FrameOverrides.ChildNodes
                            && 0 != adapter.Manifest.FrameOverrides.ChildNodes.Count)
                        {
                            // Checked again for each pack, so a frame closed mid-walk stops
                            // further posting; the loaders also check before each node.
                            if (frame.disposed)
                            {
                                return;
                            }

                            int frameOverridesChildCount = 0;

                            foreach (XmlNode node in adapter.Manifest.FrameOverrides)
                            {
                                // Each child of FrameOverrides is posted on its own to the frame's
                                // dispatcher at Background priority, so the loaders create and add
                                // controls on the frame's UI thread. Nodes other than ToolBoxes
                                // and ToolBars, such as ServiceToolBoxes, are ignored here.
                                frame.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                                {
                                    switch (node.Name)
                                    {
                                        case ElementName.ToolBoxes:
                                            LoadToolBoxes(adapter, node, frame);
                                            break;
                                        case ElementName.ToolBars:
                                            LoadToolBars(adapter, node, frame);
                                            break;
                                    }

                                    ++frameOverridesChildCount;
                                    if (frameOverridesChildCount == adapter.Manifest.FrameOverrides.ChildNodes.Count)
                                    {
                                        ++addinCount;
                                    }
                                }));
                            }
                        }
                    }
                };
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 확장팩에서 추가한 UI의 보이기 설정 속성값을 수정하는 함수
        /// </summary>
        /// <param name="addinId">확장팩 아이디</param>
        /// <param name="ownerFrame">소속 FrameWindow 객체</param>
        /// <param name="workspaceItemId">추가한 WorkspaceItem 객체의 아이디</param>
        public Visibility GetWorkspaceItemVisibility(string addinId, FrameWindow ownerFrame, string workspaceItemId)
        {
            AddinAdapter addinAdapter = null;
            if (false == this.AddinAdapters.TryGetValue(addinId, out addinAdapter))
            {
                // An unknown pack id reads as Collapse.
                return Visibility.Collapse;
            }

            // The adapter supplies the item for this frame and id; when it has none, the default
            // item below is used.
            WorkspaceItem workspaceItem = addinAdapter.GetWorkspaceItem(ownerFrame, workspaceItemId);
            if (null == workspaceItem)
            {
                // 초기값(리본은 Visible, WorkspaceItem은 Collapsed)을 반환하기 위해 생성
                workspaceItem = new WorkspaceItem(this.FrameEngine.ControlEngine);
            }

            return workspaceItem.VisibilityStatus;
        }

        /// <summary>
        /// 확장팩에서 추가한 UI의 보이기 설정 속성값을 수정하는 함수
        /// </summary>
        /// <param name="addinId">확장팩 아이디</param>
        /// <param name="ownerFrame">소속 FrameWindow 객체</param>
        /// <param name="workspaceItemId">추가한 WorkspaceItem 객체의 아이디</param>
        /// <param name="visibility">보이기 설정</param>
        public void SetWorkspaceItemVisibility(string addinId, FrameWindow ownerFrame, string workspaceItemId, Visibility visibility)
        {
            AddinAdapter addinAdapter = null;
            // Unknown packs, and items the adapter cannot supply, are ignored without notice.
            if (false == this.AddinAdapters.TryGetValue(addinId, out addinAdapter))
            {
                return;
            }

            WorkspaceItem workspaceItem = addinAdapter.GetWorkspaceItem(ownerFrame, workspaceItemId);
            if (null == workspaceItem)
            {
                return;
            }

            // 설정된 아이디로 초기화
            workspaceItem.Id = workspaceItemId;

            // WorkspaceItem Image(16)
            if (null == workspaceItem.Image)
            {
                // Only missing images are filled from the manifest icons: the 16 icon for Image,
                // and the 24 icon for both SelectedImage and LargeImage. Images that are already
                // set are kept.
                workspaceItem.Image = addinAdapter.Manifest.GetIcon("16");
            }

            // WorkspaceItem SelectedImage(24)
            if (null == workspaceItem.SelectedImage)
            {
                workspaceItem.SelectedImage = addinAdapter.Manifest.GetIcon("24");
            }

            // WorkspaceItem LargeImage(24)
            if (null == workspaceItem.LargeImage)
            {
                workspaceItem.LargeImage = addinAdapter.Manifest.GetIcon("24");
            }

            // WorkspaceItem 추가
            if (false == ownerFrame.WorkspaceManager.IsExistWorkspaceItem(workspaceItem))
            {
                // The item is added to the frame's workspace only once; later calls just update
                // it.
                ownerFrame.WorkspaceManager.AddWorkspaceItem(workspaceItem);
            }

            // 설정한 보이기 속성값 저장
            if (null != workspaceItem)
            {
                workspaceItem.VisibilityStatus = visibility;
            }
        }

        /// <summary>
        /// 확장팩에서 추가한 Dialog 객체를 반환
        /// </summary>
        /// <param name="addinId">확장팩 아이디</param>
        /// <param name="id">Dialog 객체의 아이디</param>
        /// <returns>해당 Dialog</returns>
        public Dialog GetDialog(string addinId, string id)
        {
            AddinAdapter addinAdapter = null;
            if (false == this.AddinAdapters.TryGetValue(addinId, out addinAdapter))
            {
                return null;
            }

            // Returns null for an unknown pack; otherwise it returns whatever the adapter gives
            // for the id.
            return addinAdapter.GetDialog(id);
        }

        /// <summary>
        /// 문맥메뉴를 생성하기 위한 XmlNodes를 반환
        /// </summary>
        /// <param name="id">매니페스트(확장팩) 아이디</param>
        public List<XmlNode> GetContextMenuNodes(string id)
        {
            // Goes straight to the manifest manager, so the result does not depend on Init having
            // built adapters.
            return AddinManifestMananger.GetContextMenuNodes(id);
        }

        /// <summary>
        /// 확장팩 ContextMenu를 Click후  Actors에 명시된 정보에 대해 동작함
        /// </summary>
        public bool RunAddinActor(string addinId, string actorName, ITalretecWidget sender)
        {
            // Returns false when the pack, the named actor, or the adapter's engine or main object
            // is missing; otherwise it returns the actor's own result.
            AddinAdapter addinAdapter = null;
            if (false == this.AddinAdapters.TryGetValue(addinId, out addinAdapter))
            {
                return false;
            }

            ITalretecAddonActor actor = addinAdapter.GetAddinActor(actorName);
            if (null == actor)
                return false;

            if (null == addinAdapter.TalretecFrameEngine || null == addinAdapter.AddonMain)
                return false;

            return actor.Run(sender, addinAdapter.TalretecFrameEngine, addinAdapter.AddonMain);
        }

        #endregion

        #region 속성 반환

        /// <summary>
        /// AddinManifest 객체를 반환하는 함수
        /// </summary>
        /// <param name="addinId">확장팩 아이디</param>
        /// <returns>Manifest 객체</returns>
        public AddinManifest GetAddinManifest(string addinId)
        {
            // Null or empty ids return null without asking the manager. Lookups use the manager
            // rather than AddinAdapters, so they work before Init has run.
            if (null != AddinManifestMananger && false == string.IsNullOrEmpty(addinId))
            {
                return AddinManifestMananger.GetManifest(addinId);
            }

            return null;
        }

        /// <summary>
        /// 확장팩을 대체할 ToolBox 객체 생성을 요청하는 함수
        /// </summary>
        /// <param name="manifestId">확장팩 manifest의 아이디</param>
        /// <param name="serviceToolBoxId">대체 ToolBox의 아이디</param>
        /// <param name="url">uiManager에 반환할 파라미터</param>
        public ToolBox CreateToolBox(string manifestId, string serviceToolBoxId, ref string url)
        {
            // Only adapters built by Init are searched, so this returns null before Init. The
            // first ServiceToolBox whose Id matches is loaded.
            if (false == string.IsNullOrEmpty(manifestId) && false == string.IsNullOrEmpty(serviceToolBoxId))
            {
                foreach (var adapter in AddinAdapters.Values)
                {
                    if (null != adapter.Manifest
                        && false == string.IsNullOrEmpty(adapter.Manifest.Id)
                        && adapter.Manifest.Id == manifestId
                        && null != adapter.Manifest.FrameOverrides
                        && null != adapter.Manifest.FrameOverrides.ChildNodes
                        && 0 != adapter.Manifest.FrameOverrides.ChildNodes.Count)
                    {
                        foreach (XmlNode node in adapter.Manifest.FrameOverrides)
                        {
                            if (false == string.IsNullOrEmpty(node.Name)
                                && node.Name == ElementName.ServiceToolBoxes)
                            {
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    if (childNode.Name == ElementName.ServiceToolBox
                                        && null != childNode.Attributes[AttributeName.Id]
                                        && null != childNode.Attributes[AttributeName.Id].Value
                                        && childNode.Attributes[AttributeName.Id].Value == serviceToolBoxId)
                                    {
                                        // url is set only when the matched node has a Url
                                        // attribute. Otherwise, and when nothing matches, the
                                        // caller's value is left as it was.
                                        if (null != childNode.Attributes[AttributeName.Url])
                                            url = childNode.Attributes[AttributeName.Url].Value;

                                        // Loaded as a ToolBox container; a loader result of any
                                        // other type becomes null through the as cast.
                                        return FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.ToolBox) as ToolBox;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        #endregion

        #region 청사진 UI 설정 관련

        /// <summary>
        /// ToolBox 노드를 로드하는 함수
        /// </summary>
        /// <param name="adapter">AddinAdapter 객체</param>
        /// <param name="toolBoxesNode">ToolBoxes 노드</param>
        /// <param name="frame">FrameWindow 객체</param>
        private void LoadToolBoxes(AddinAdapter adapter, XmlNode toolBoxesNode, FrameWindow frame)
        {
            foreach (XmlNode childNode in toolBoxesNode.ChildNodes)
            {
                // 프레임이 종료된 경우
                if (frame.disposed)
                {
                    return;
                }

                if (Loader.IsIgnoringNode(childNode))
                {
                    continue;
                }

                if (childNode.Name != ElementName.ToolBox)
                {
                    continue;
                }

                string id = null;
                // A ToolBox node with no Id attribute targets the shared AddinToolBoxId container.
                if (null != childNode.Attributes[AttributeName.Id])
                {
                    id = childNode.Attributes[AttributeName.Id].Value;
                }
                else
                {
                    id = AddinToolBoxId;
                }

                if (null == frame || null == frame.ToolBoxPanel)
                {
                    return;
                }

                // An existing toolbox with this id receives only the node's children, whether the
                // frame built it in or a pack created it earlier.
                ToolBox toolBox = frame.ToolBoxPanel.Find(id) as ToolBox;
                if (null != toolBox && null != childNode.ChildNodes)
                {
                    // 자식 노드만 추가
                    foreach (XmlNode grandChildNode in childNode.ChildNodes)
                    {
                        var control = FrameEngine.UxXmlLoader.LoadView(grandChildNode, ContainerType.ToolBox) as Widget;
                        if (null != control)
                        {
                            // Child ids get the manifest id appended, e.g. "btnRun" from pack
                            // "pack1" becomes "btnRunpack1", so identical ids from different packs
                            // stay distinct.
                            control.Id += adapter.Manifest.Id;
                            toolBox.Add(control);
                        }
                    }
                }
                else
                {
                    // 자신 노드 로드
                    ToolBox view = FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.None) as ToolBox;
                    // A node that fails to load as a ToolBox is skipped without a menu item.
                    if (null != view)
                    {
                        MainMenuItem control = MainMenuItem.Create(FrameEngine.ControlEngine);

                        // Without an id, the new toolbox becomes the shared add-in toolbox with
                        // the "IDS_Addins" caption. With an id, the manifest id is appended and
                        // the caption falls back to the pack name. The lookup above used the
                        // unsuffixed id, so a second pack declaring the same id creates its own
                        // toolbox rather than merging.
                        if (string.IsNullOrEmpty(view.Id))
                        {
                            view.Id = AddinToolBoxId;
                            control.Caption = FrameEngine.ControlEngine.StringManager.GetString("IDS_Addins");
                        }
                        else
                        {
                            view.Id = view.Id + adapter.Manifest.Id;
                            control.Caption = (null == view.Caption) ? adapter.Manifest.Name : view.Caption;
                        }

                        // The menu item carries the same id as the toolbox it opens, and links to
                        // it through ToolBoxId.
                        control.Id = view.Id;
                        control.ToolBoxId = view.Id;
                        control.ItemStyle = MainMenuItemStyle.User;

                        // 메인 메뉴에 버튼 추가
                        frame.MenuBar.Add(control);

                        // 툴박스 컨테이너에 툴박스 추가
                        frame.ToolBoxPanel.Add(view);
                    }
                }
            }
        }

        /// <summary>
        /// ToolBar 노드를 로드하는 함수
        /// </summary>
        /// <param name="adapter">AddinAdapter 객체</param>
        /// <param name="toolBarsNode">ToolBars 노드</param>
        /// <param name="frame">FrameWindow 객체</param>
        private void LoadToolBars(AddinAdapter adapter, XmlNode toolBarsNode, FrameWindow frame)
        {
            foreach (XmlNode childNode in toolBarsNode.ChildNodes)
            {
                // 프레임이 종료된 경우
                if (frame.disposed)
                {
                    return;
                }

                if (Loader.IsIgnoringNode(childNode))
                {
                    continue;
                }

                if (childNode.Name != ElementName.ToolBar)
                {
                    continue;
                }

                string id = null;
                // Follows the same rules as LoadToolBoxes, except that no menu item is created and
                // the caption is set on the toolbar itself.
                if (null != childNode.Attributes[AttributeName.Id])
                {
                    id = childNode.Attributes[AttributeName.Id].Value;
                }
                else
                {
                    id = AddinToolBarId;
                }

                ToolBar toolBar = frame.ToolBarPanel.Find(id) as ToolBar;
                if (null != toolBar && null != childNode.ChildNodes)
                {
                    // 자식 노드만 추가
                    foreach (XmlNode grandChildChildNode in childNode.ChildNodes)
                    {
                        var control = FrameEngine.UxXmlLoader.LoadView(grandChildChildNode, ContainerType.ToolBar) as Widget;
                        if (null != control)
                        {
                            // The manifest id is appended to each child id, as in LoadToolBoxes.
                            control.Id += adapter.Manifest.Id;
                            toolBar.Add(control);
                        }
                    }
                }
                else
                {
                    // 자신 노드 로드
                    ToolBar view = FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.None) as ToolBar;
                    if (null != view)
                    {
                        if (string.IsNullOrEmpty(view.Id))
                        {
                            view.Id = AddinToolBarId;
                            view.Caption = FrameEngine.ControlEngine.StringManager.GetString("IDS_Addins");
                        }
                        else
                        {
                            // A named toolbar gets the manifest id appended, so the same id from
                            // another pack creates a separate toolbar.
                            view.Id = view.Id + adapter.Manifest.Id;
                            view.Caption = (null == view.Caption) ? adapter.Manifest.Name : view.Caption;
                        }

                        // 툴바 컨테이너에 툴바 추가
                        frame.ToolBarPanel.Add(view);
                    }
                }
            }
        }

        /// <summary>
        /// 확장팩 설치 Button 객체 생성 함수
        /// </summary>
        /// <param name="containerType">생성할 Button의 소속 컨테이너 형식</param>
        /// <returns>Button 객체</returns>
        private Button CreateAddinSetupButton(ContainerType containerType)
        {
            Button control = Button.Create(FrameEngine.ControlEngine);
            control.ContainerType = containerType;
            control.Caption = FrameEngine.ControlEngine.StringManager.GetString("IDS_SetupAddins");
            // A toolbox gets the large image and a toolbar the small one; any other container type
            // gets no image.
            if (ContainerType.ToolBox == containerType)
            {
                control.Image = FrameEngine.ControlEngine.ImageManager.GetImage("lg_smarttools.png");
            }
            else if (ContainerType.ToolBar == containerType)
            {
                control.Image = FrameEngine.ControlEngine.ImageManager.GetImage("sm_smarttools.png");
            }
            // Clicking only shows a fixed message box.
            control.Commanding += (sender, e) =>
            {
                MessageBox.Show(FrameEngine.ControlEngine, "확장 기능 관리자 실행", "", MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
            };

            return control;
        }
        #endregion

        #region 공유 어셈블리 로딩

        /// <summary>
        /// AssemblyResolve 이벤트 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string[] names = args.Name.Split(',');
            // Satellite resource assemblies are not searched for in the pack folders; returning
            // null tells the runtime they were not found.
            if (names[0].EndsWith(".resources"))
            {
                return null;
            }
            return FindReferencedAssembly(names[0] + ".dll");
        }

        /// <summary>
        /// 어셈블리를 로드하는 함수
        /// </summary>
        /// <param name="assemblyName">어셈블리명</param>
        /// <returns></returns>
        private Assembly FindReferencedAssembly(string assemblyName)
        {
            if (string.IsNullOrEmpty(assemblyName))
            {
                return null;
            }

            // The path comes from the manifest manager. An unknown name or a load failure returns
            // null, which the runtime treats as a failed resolve.
            string assemblyPath = AddinManifestMananger.FindReferencedAssemblyPath(assemblyName);
            if (string.IsNullOrEmpty(assemblyPath))
            {
                return null;
            }

            try
            {
                // LoadFrom returns the already loaded assembly when the same path is requested
                // again.
                return Assembly.LoadFrom(assemblyPath);
            }
            catch (Exception)
            {
                // ignored
            }

            return null;
        }

        #endregion

        #region 확장된 명령처리 함수
        /// <summary>
        /// 확장된 명령 처리 함수
        /// </summary>
        /// <param name="lParam"></param>
        /// <param name="proxy"></param>
        public object ExecuteFrame(IntPtr lParam, TalretecWebBrowserProxy proxy)
        {
            // Returns null when there is no current frame or no data. Returns true when the JSON
            // has a command name, even one not listed below, and null on any exception.
            if (this.FrameEngine == null
                || this.FrameEngine.ControlEngine == null
                || this.FrameEngine.ControlEngine.FrameSite == null
                || this.FrameEngine.ControlEngine.FrameSite.CurrentFrame == null
                || lParam == IntPtr.Zero)
                return null;

            string strParam = Marshal.PtrToStringUni(lParam);
            try
            {
                var rootDic = JsonConvert.DeserializeObject<Dictionary<string, object>>(strParam);
                if (rootDic == null || !rootDic.ContainsKey(AddinJsonKey.CommandName))
                    return null;

                string cmdName = rootDic[AddinJsonKey.CommandName].ToString();
                switch (cmdName)
                {
                    case "LoadTalretecFrame":    // 애드인 웹뷰에서 호출하였을 때 처리하기 위함.
                        // Injects the embedded TalretecFrame.js resource into the page that sent
                        // the command.
                        ExecuteJavascript(proxy, "Talretec.Foundation.UI.Addin.js.src.TalretecFrame.js");
                        break;
                    case "ShowStatusBar":
                        bool showStatusBar;
                        // Data is trimmed and parsed as a bool, e.g. " True " shows the status
                        // bar. An unparsable value changes nothing, yet the call still returns
                        // true.
                        if (rootDic.ContainsKey(AddinJsonKey.Data) && bool.TryParse(rootDic[AddinJsonKey.Data].ToString().Trim(), out showStatusBar))
                            this.FrameEngine.ControlEngine.FrameSite.CurrentFrame.ShowStatusBar(showStatusBar);
                        break;
                    case "ShowToolBar":
                        bool showToolBar;
                        if (rootDic.ContainsKey(AddinJsonKey.Data) && bool.TryParse(rootDic[AddinJsonKey.Data].ToString().Trim(), out showToolBar))
                            this.FrameEngine.ControlEngine.FrameSite.CurrentFrame.ShowToolBar(showToolBar);
                        break;
                    case "GetAppName":
                    case "GetAppVersion":
                    case "GetCultureName":
                    case "GetWorkspaceItemVisibility":
                    case "SetWorkspaceItemVisibility":
                    case "ShowToast":
                    case "ShowMessageBox":
                        // These commands answer through callbacks and are handled by
                        // ExecuteReturnCommand.
                        ExecuteReturnCommand(rootDic, proxy);
                        break;
                }

                return true;
            }
            catch (Exception)
            {

            }

            return null;
        }

        private void ExecuteReturnCommand(Dictionary<string, object> rootDic, TalretecWebBrowserProxy proxy)
        {
            // Any exception, such as malformed Data JSON, is swallowed, so the page gets at most
            // the acknowledgement and no result.
            try
            {
                // Data is required for every command here, including the getters that never read
                // it; without it nothing is sent.
                if (this.FrameEngine == null
                    || this.FrameEngine.ControlEngine == null
                    || this.FrameEngine.ControlEngine.FrameSite == null
                    || this.FrameEngine.ControlEngine.FrameSite.CurrentFrame == null
                    || proxy == null
                    || rootDic == null
                    || rootDic.Count <= 0
                    || !rootDic.ContainsKey(AddinJsonKey.CommandName)
                    || !rootDic.ContainsKey(AddinJsonKey.Data))
                    return;

                // A missing CallBackName becomes empty. The acknowledgement is still sent, but no
                // final result.
                string callbackName = rootDic.ContainsKey("CallBackName") ? rootDic["CallBackName"].ToString() : String.Empty;
                // An immediate "ExecuteReturn" acknowledgement goes out before the command runs,
                // unless the callback name is exactly "None".
                if (callbackName.Length == 0 || !callbackName.Equals("None"))
                    proxy.sendBrowserMessage(proxy.browserObj, "ExecuteReturn", "true");

                var result = string.Empty;
                // The command value is an object from the JSON, so these string cases match only a
                // string value equal to the name.
                switch (rootDic[AddinJsonKey.CommandName])
                {
                    case "GetAppName":
                        result = this.FrameEngine.ControlEngine.PathManager.AppName;
                        break;
                    case "GetAppVersion":
                        result = this.FrameEngine.ControlEngine.PathManager.VersionName;
                        break;
                    case "GetCultureName":
                        result = this.FrameEngine.ControlEngine.PathManager.CultureName;
                        break;
                    case "GetWorkspaceItemVisibility":
                    case "SetWorkspaceItemVisibility":
                        // Data holds a JSON object naming the add-in ("AddinId") and its
                        // workspace item ("Id"); the set also gives "Visibility" (a name or number).
                        var itemDic = JsonConvert.DeserializeObject<Dictionary<string, object>>(rootDic[AddinJsonKey.Data].ToString());
                        // Both keys are required; without them the result stays empty and the
                        // reply is "Error".
                        if (itemDic != null && itemDic.ContainsKey("AddinId") && itemDic.ContainsKey("Id"))
                        {
                            FrameWindow ownerFrame = this.FrameEngine.ControlEngine.FrameSite.CurrentFrame;
                            string addinId = itemDic["AddinId"].ToString();
                            string itemId = itemDic["Id"].ToString();
                            // The get reports the Visibility name, e.g. "Collapse" for an unknown
                            // pack.
                            if (rootDic[AddinJsonKey.CommandName].Equals("GetWorkspaceItemVisibility"))
                                result = this.GetWorkspaceItemVisibility(addinId, ownerFrame, itemId).ToString();
                            else if (itemDic.ContainsKey("Visibility") && Enum.TryParse(itemDic["Visibility"].ToString(), out Visibility visibility))
                            {
                                this.SetWorkspaceItemVisibility(addinId, ownerFrame, itemId, visibility);
                                result = "true";
                            }
                        }
                        break;
                    case "ShowToast":
                        string toastMessage;
                        // Data must be a JSON string. An object or a number fails the as cast and
                        // yields "Error".
                        if (rootDic.ContainsKey(AddinJsonKey.Data) && (toastMessage = rootDic[AddinJsonKey.Data] as string) != null)
                        {
                            this.FrameEngine.ControlEngine.FrameSite.CurrentFrame.ShowToast(toastMessage);
                            result = "true";
                        }
                        break;
                    case "ShowMessageBox":
                        object boxObj;
                        if (rootDic.ContainsKey(AddinJsonKey.Data) && (boxObj = rootDic[AddinJsonKey.Data]) != null)
                        {
                            // Data is turned into text and parsed again as an object with
                            // "Message", "Title", "ButtonStyle", "IconStyle" and "ButtonCaptions";
                            // only Message is required.
                            var tempDic = JsonConvert.DeserializeObject<Dictionary<string, object>>(boxObj.ToString());
                            string message;
                            if (tempDic.ContainsKey("Message") && (message = tempDic["Message"] as string) != null)
                            {
                                var title = tempDic.ContainsKey("Title") && tempDic["Title"] is string ? tempDic["Title"].ToString() : "";
                                // Missing or unparsable styles default to Ok and Information, and
                                // a non-string title becomes empty.
                                var button = tempDic.ContainsKey("ButtonStyle") && Enum.TryParse(tempDic["ButtonStyle"].ToString(), out MessageBox.ButtonStyle buttonStyle) ? buttonStyle : MessageBox.ButtonStyle.Ok;

                                var icon = tempDic.ContainsKey("IconStyle") && Enum.TryParse(tempDic["IconStyle"].ToString(), out MessageBox.IconStyle iconStyle) ? iconStyle : MessageBox.IconStyle.Information;
                                // ButtonCaptions, when present and non-null, is parsed as a JSON
                                // array of strings.
                                string[] captions = tempDic.ContainsKey("ButtonCaptions") && tempDic["ButtonCaptions"] != null ? JsonConvert.DeserializeObject<string[]>(tempDic["ButtonCaptions"].ToString()) : null;
                                // The reply is the name of the chosen MessageBox.Result.
                                result = MessageBox.Show(this.FrameEngine.ControlEngine, message, title, button, icon, captions).ToString();
                            }
                        }
                        break;
                }

                // Example: GetAppName with callback "cb" sends cb a JSON object holding the
                // command name and, under the result key, the app name. An empty result, such as a
                // failed visibility parse, is sent as "Error".
                if (!String.IsNullOrEmpty(callbackName))
                {
                    if (!String.IsNullOrEmpty(result))
                    {
                        result = JsonConvert.SerializeObject(new Dictionary<string, object> { { AddinJsonKey.CommandName, rootDic[AddinJsonKey.CommandName].ToString() }, { AddinJsonKey.Result, result } });
                    }
                    else
                    {
                        result = JsonConvert.SerializeObject(new Dictionary<string, object> { { AddinJsonKey.CommandName, rootDic[AddinJsonKey.CommandName].ToString() }, { AddinJsonKey.Result, "Error" } });
                    }
                    proxy.sendBrowserMessage(proxy.browserObj, callbackName, result);
                }
            }
            catch (Exception)
            {

            }
        }

        private bool ExecuteJavascript(TalretecWebBrowserProxy proxy, string jsPath)
        {
            // Returns false when there is no proxy or the resource is missing or empty; otherwise
            // the script runs in the proxy's browser.
            if (proxy == null || String.IsNullOrEmpty(jsPath))
                return false;

            string strJavaScript = LoadJavaScript(jsPath);
            if (String.IsNullOrEmpty(strJavaScript))
                return false;

            proxy.executeJavascript(proxy.browserObj, strJavaScript);
            return true;
        }

        private string LoadJavaScript(string filePath)
        {
            if (String.IsNullOrEmpty(filePath))
                return null;

            string strJavaScript = null;
            // filePath is a manifest resource name of this assembly, not a disk path.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(filePath))
            {
                if (stream == null)
                    return null;

                var encoding = this.DetectEncoding(stream);
                // DetectEncoding consumed up to four bytes, so the position is reset to let the
                // reader start at the first byte.
                stream.Position = 0;
                using (var reader = new StreamReader(stream, encoding))
                {
                    strJavaScript = reader.ReadToEnd();
                }
            }

            return strJavaScript;
        }

        private Encoding DetectEncoding(Stream stream)
        {
            if (stream == null)
                return Encoding.Default;

            // Picks the encoding from a byte-order mark in the first four bytes and falls back to
            // Encoding.Default. In a stream shorter than four bytes, the bytes not read stay zero.
            var buf = new byte[4];
            stream.Read(buf, 0, 4);
            var encoding = Encoding.Default;
            if (buf[0] == 0xEF && buf[1] == 0xBB && buf[2] == 0xBF)
                encoding = Encoding.UTF8;
            else if (buf[0] == 0xFE && buf[1] == 0xFF)
                encoding = Encoding.BigEndianUnicode; // utf-16be
            else if (buf[0] == 0xFF && buf[1] == 0xFE)
                encoding = Encoding.Unicode;// utf-16
            else if (buf[0] == 0 && buf[1] == 0 && buf[2] == 0xFE && buf[3] == 0xFF)
                encoding = System.Text.Encoding.UTF32;// ucs-4
            else if (buf[0] == 0xFF && buf[1] == 0xFE && buf[2] == 0 && buf[3] == 0)
                encoding = new UTF32Encoding(false, true);// utf-32le

            return encoding;
        }

        #endregion
    }
}

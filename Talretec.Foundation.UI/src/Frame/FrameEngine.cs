/*
 * Top-level frame engine that owns the frame, command, data-source, UX XML and add-in managers,
 * plus a connection to an external host agent. The constructor creates the managers. Init resolves
 * the UX XML, skin and culture from ThemeInfo, initializes ControlEngine with a new FrameSite,
 * then the managers, applies option-driven command switches and opens the host channel. Exit stops
 * the host channel first, then disposes and nulls each manager and saves recent and option state
 * before ControlEngine.Exit. Host messages arrive through ReceiveMessageHandler and
 * ReceiveStatusHandler; add-in JSON requests resolve to commands through RunAddinCommand.
 */
namespace Talretec.Frame
{
    using Talretec.Controls;
    using Talretec.Controls.Manager;
    using Talretec.Frame.Loader;
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Diagnostics.Contracts;
    using System.Windows.Threading;
    using System.Windows.Interop;
    using System.Globalization;
    using System.Xml;
    using System.Windows.Automation.Peers;
    using System.Collections.Generic;
    using DrataBex.Host.Contract;
    using Talretec.Foundation.InternalInterface;
    using Talretec.Foundation.UI.Addin;
    using Newtonsoft.Json;
    using Microsoft.Win32;
    using System.Windows;
    using System.Drawing;

    /// <summary>
    /// 프레임엔진.
    /// </summary>
    public class FrameEngine
    {
        /// <summary>
        /// 프레임 매니저.
        /// </summary>
        public FrameManager FrameManager { get; private set; }

        /// <summary>
        /// 커멘드 매니저.
        /// </summary>
        public CommandManager CommandManager { get; private set; }

        /// <summary>
        /// 데이터소스 매니저.
        /// </summary>
        public DataSourceManager DataSourceManager { get; private set; }

        /// <summary>
        /// Ux Xml 로더.
        /// </summary>
        public UxXmlLoader UxXmlLoader { get; private set; }

        /// <summary>
        /// 컨트롤 엔진.
        /// </summary>
        public Controls.Engine ControlEngine { get; set; }

        /// <summary>
        /// 초기화 되었는지 여부.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// 프레임 사이트 (Init에서 만든다).
        /// </summary>
        public Controls.Manager.FrameSite FrameSite { get; private set; }

        /// <summary>
        /// 확장기능 매니저.
        /// </summary>
        public AddinManager AddinManager { get; private set; }

        /// <summary>
        /// 이벤트 테마 (Init에서 만든다).
        /// </summary>
        public ITalretecEasterEgg EasterEgg { get; private set; }

        /// <summary>
        /// 확장기능에 제공되는 어시스턴트. 앱이 설정한다.
        /// </summary>
        public ITalretecAssistant Assistant { get; protected set; }

        /// <summary>
        /// 서비스 모드가 닫혔을 때 발생하는 이벤트.
        /// </summary>
        public event EventHandler ServiceModeClosed;

        /// <summary>
        /// UI 갱신 이벤트.
        /// </summary>
        public event EventHandler UpdateUI;

        /// <summary>
        /// 문서 저장 후 이벤트.
        /// </summary>
        public event EventHandler DocumentAfterSave;

        /// <summary>
        /// 문서 열기 후 이벤트.
        /// </summary>
        public event EventHandler DocumentAfterOpen;

        /// <summary>
        /// Host data/event 전송시 발생하는 이벤트.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="header">header</param>
        /// <param name="data">data</param>
        /// <param name="savePath">저장할 경로</param>
        public delegate void HNetDataCommunicateHandler(object sender, string header, string data, string savePath);

        /// <summary>
        /// Host status 전송시 발생하는 이벤트.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="status">status</param>
        /// <param name="functionKey">연동서버 기능 키</param>
        public delegate void HNetStatusCommunicateHandler(object sender, int status, string functionKey);

        /// <summary>
        /// DataCommunicate 이벤트.
        /// </summary>
        public event HNetDataCommunicateHandler dataCommunicateHandler;

        /// <summary>
        /// statusCommunicat 이벤트.
        /// </summary>
        public event HNetStatusCommunicateHandler statusCommunicateHandler;

        /// <summary>
        /// Per-function enable states reported by the host. ReceiveStatusHandler fills it on status
        /// 3, GetEnableFunctions reads it, and StopHNetHostService clears it and sets it to null.
        /// </summary>
        private Dictionary<string, bool> mHNetFuctionStates = new Dictionary<string, bool>();
        /// <summary>
        /// Service host obtained from the loaded library. It is null until the first successful
        /// start and again after StopHNetHostService.
        /// </summary>
        private IHostService mIHNetServiceHost;
        /// <summary>
        /// Created lazily on the first start attempt and reused on later attempts.
        /// </summary>
        private LoadDll HNetHostLibs = null;
        /// <summary>
        /// Raised after StartService and cleared on status 4 or on stop. IsConnectedHNetAgent
        /// combines it with a live agent process check.
        /// </summary>
        private bool IsHNetServiceConnected = false;
        /// <summary>
        /// Last status value from the host; -1 until the first status arrives.
        /// </summary>
        private int connectStatus = -1;

        /// <summary>
        /// Function key of the remote command channel. ReceiveMessageHandler compares it with the
        /// third field of each message header.
        /// </summary>
        private string HFK_VC = "HFK_VC";
        /// <summary>
        /// Process name without extension, as Process.GetProcessesByName expects.
        /// </summary>
        private string AGENT_PROCESS_NAME = "DrataBex.Agent";
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="isCreateControlEngine">ControlEngine 생성 유무</param>
        public FrameEngine(bool isCreateControlEngine = true)
        {
            // When false, the caller must assign ControlEngine before Init, because Init
            // dereferences it immediately.
            if (isCreateControlEngine == true)
            {
                this.ControlEngine = new Controls.Engine(true, true, true, true, false);
            }

            // Managers only receive this engine here; their Init calls happen in Init after
            // ControlEngine is ready.
            this.FrameManager = new FrameManager(this);
            this.CommandManager = new CommandManager(this);
            this.DataSourceManager = new DataSourceManager(this);
            this.UxXmlLoader = new UxXmlLoader(this);
            this.AddinManager = new AddinManager(this);
        }

        /// <summary>
        /// 생성함수.
        /// </summary>
        /// <returns>FrameEngine</returns>
        public virtual FrameEngine Create()
        {
            // Derived engines override this to create their own type.
            return new FrameEngine();
        }

        /// <summary>
        /// 프레임엔진 초기화.
        /// </summary>
        /// <param name="productName">ProductName</param>
        /// <param name="versionName">VersionName</param>
        /// <param name="appName">AppName</param>
        /// <param name="uxXmlName">UxXml 파일명</param>
        /// <param name="skinName">스킨이름</param>
        /// <param name="cultureName">Culture 이름.</param>
        /// <param name="helpMainUrl">HelpMainUrl</param>
        /// <returns>true if succeeded</returns>
        public virtual bool Init(string productName, string versionName, string appName, string uxXmlName = null, string skinName = null, string cultureName = null, string helpMainUrl = null)
        {
            // ThemeInfo supplies the fallback UX XML and skin names used below.
            ThemeInfo themeInfo = Talretec.Controls.ThemeInfo.CreateThemeInfo(appName, versionName);

            string uiUxXmlName = uxXmlName;
            // Only null falls back. For example, passing "" keeps "", while passing null with
            // ThemeInfo.UxXmlName "a.xml" gives "a.xml". If ThemeInfo's name is also empty, the
            // value stays null.
            if (uiUxXmlName == null)
            {
                if (string.IsNullOrEmpty(themeInfo.UxXmlName) == false)
                {
                    uiUxXmlName = themeInfo.UxXmlName;
                }
            }

            string uiSkinName = skinName;
            if (uiSkinName == null)
            {
                if (string.IsNullOrEmpty(themeInfo.SkinName) == false)
                {
                    uiSkinName = themeInfo.SkinName;
                }
            }

            string uiCulutureName
                = Talretec.Controls.Manager.PathManager.GetRealCultureName(cultureName, themeInfo, appName, versionName);

            // FrameSite is built and wired before ControlEngine.Init because it is passed into
            // that call.
            this.FrameSite = new Controls.Manager.FrameSite();
            this.FrameSite.Init(this.UxXmlLoader, this.FrameManager, this.CommandManager);

            this.ControlEngine.Init(productName, versionName, appName, uiUxXmlName, uiSkinName, uiCulutureName, helpMainUrl, this.FrameSite);

            // Must follow ControlEngine.Init, since it takes the engine's PathManager,
            // ContextMenuManager and DlgManager.
            this.FrameManager.Init(themeInfo, this.UxXmlLoader, this.ControlEngine.PathManager, this.ControlEngine.ContextMenuManager, this.ControlEngine.DlgManager);
            this.CommandManager.Init();
            this.DataSourceManager.Init();
                        
            // Framework options are only readable after ControlEngine.Init.
            if (ControlEngine.Framework.IsOption("DisableCheckUpdaterProcess") == false)
            {
                Process[] existingProcessesUpdateProcess = Process.GetProcessesByName("TalretecUpdateProcess2020");
                // Exactly one running instance of that updater process triggers the warning; zero
                // or several instances pass.
                if( existingProcessesUpdateProcess.Length == 1 )
                {
                    string strClose = ControlEngine.StringManager.GetString("IDS_Close") + "(&C)";
                    Talretec.Controls.MessageBox.Show(ControlEngine, ControlEngine.StringManager.GetString("IDS_CheckUpdateProcess"), ControlEngine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning, new string[] { strClose });
                    // The current process is killed once the warning box closes, and IsInitialized
                    // stays false.
                    Process.GetCurrentProcess().Kill();
                    return false;
                }
            }

            // Each option block turns commands off with SetIsCustom(name, false). Blocks are
            // independent, so a command listed in several blocks is simply switched off again.
            if (ControlEngine.Framework.IsOption("DisableAIService") == true)
            {
                CommandManager.SetIsCustom("OfficeTalkWorkspace", false);
            }

            if (ControlEngine.Framework.IsOption("DisableOnlineService") == true)
            {
                CommandManager.SetIsCustom("SaveNetfficeDlg", false);
                CommandManager.SetIsCustom("LoadNetfficeDlg", false);
                CommandManager.SetIsCustom("LogInNetffice", false);
                CommandManager.SetIsCustom("DropboxDlg", false);
                CommandManager.SetIsCustom("GoogleDriveDlg", false);
                CommandManager.SetIsCustom("YandexDiskDlg", false);
                CommandManager.SetIsCustom("DramezaAssetDlg", false);
                CommandManager.SetIsCustom("SmartTools", false);
                CommandManager.SetIsCustom("CommunicatorWorkspace", false);
                CommandManager.SetIsCustom("SendButton", false);
                CommandManager.SetIsCustom("SendMailFileDlg", false);
                CommandManager.SetIsCustom("SendBrowserDlg", false);
                CommandManager.SetIsCustom("SendToTalkafe", false);
                CommandManager.SetIsCustom("UserFeedbackDlg", false);
                CommandManager.SetIsCustom("Online", false);
                CommandManager.SetIsCustom("WebQnADlg", false);
                CommandManager.SetIsCustom("SummaryAnything", false);
                CommandManager.SetIsCustom("OfficeHoneyPot", false);
            }
            if (ControlEngine.Framework.IsOption("TFOffice"))
            {
                CommandManager.SetIsCustom("CommunicatorWorkspace", false);
                CommandManager.SetIsCustom("ConvertPictureToOfficeDlg", false);
                CommandManager.SetIsCustom("ImportCharactersFromPictureDlg", false);
            }
            // Applies only when both options are set. Each of the three storage dialogs is
            // switched off only when its matching Enable option is on.
            if (ControlEngine.Framework.IsOption("TFOffice") && ControlEngine.Framework.IsOption("LightSize"))
            {
                if (ControlEngine.Framework.IsOption("EnableDropbox"))
                {
                    CommandManager.SetIsCustom("DropboxDlg", false);
                }
                if (ControlEngine.Framework.IsOption("EnableGoogleDrive"))
                {
                    CommandManager.SetIsCustom("GoogleDriveDlg", false);
                }
                if (ControlEngine.Framework.IsOption("EnableYandexDisk"))
                {
                    CommandManager.SetIsCustom("YandexDiskDlg", false);
                }
                CommandManager.SetIsCustom("DramezaAssetDlg", false);
                CommandManager.SetIsCustom("UserFeedbackDlg", false);
                CommandManager.SetIsCustom("Online", false);
                CommandManager.SetIsCustom("WebQnADlg", false);

                CommandManager.SetIsCustom("HIMKeyboardButton", false);
                CommandManager.SetIsCustom("ConvertHanjaDlg", false);
                CommandManager.SetIsCustom("HanjaNamesDicDlg", false);
                CommandManager.SetIsCustom("InsertHanjaButton", false);

                CommandManager.SetIsCustom("SendToTalkafe", false);
                CommandManager.SetIsCustom("SmartTools", false);
                CommandManager.SetIsCustom("ConvertBrailleButton", false);
                CommandManager.SetIsCustom("InsertKOGLDlg", false);
                CommandManager.SetIsCustom("DicDlg", false);
                CommandManager.SetIsCustom("AddonManagerDlg", false);
                CommandManager.SetIsCustom("HanjaDictionaryDlg", false);
                CommandManager.SetIsCustom("ThesaurusDlg", false);
                CommandManager.SetIsCustom("FileFinderDlg", false);
                CommandManager.SetIsCustom("SummaryAnything", false);
                CommandManager.SetIsCustom("OfficeHoneyPot", false);
            }
            if (ControlEngine.Framework.IsOption("DisableScreenshot"))
            {
                CommandManager.SetIsCustom("InsertScreenShotButton", false);
            }

            // Created after the command switches. Exit disposes it if it implements IDisposable.
            this.EasterEgg = new Drameza2020EasterEgg(this, appName, versionName);

            // 연동 에이전트가 실행 중이면 원격 명령 채널을 연다.
            StartVCServiceHost();

            // Reached only on the full path; the early return leaves IsInitialized false.
            IsInitialized = true;
            return true;
        }

        /// <summary>
        /// 프레임엔진 종료.
        /// </summary>
        public virtual void Exit()
        {
            // Runs first, so host callbacks and subscribed handlers are gone before the managers
            // they use are disposed.
            StopHNetHostService();

            if (this.EasterEgg is IDisposable easterEgg)
            {
                easterEgg.Dispose();
                this.EasterEgg = null;
            }

            // Each manager is disposed and then nulled. Later calls such as SendDataToAddin,
            // GetCurrentFileName or RunAddinCommand check for null and return their defaults.
            if (this.AddinManager != null)
            {
                this.AddinManager.Dispose();
                this.AddinManager = null;
            }

            if (this.FrameManager != null)
            {
                this.FrameManager.Dispose();
                this.FrameManager = null;
            }

            if (this.CommandManager != null)
            {
                this.CommandManager.Dispose();
                this.CommandManager = null;
            }

            if (this.DataSourceManager != null)
            {
                this.DataSourceManager.Dispose();
                this.DataSourceManager = null;
            }

            if (this.UxXmlLoader != null)
            {
                this.UxXmlLoader.Dispose();
                this.UxXmlLoader = null;
            }

            if (this.ControlEngine != null)
            {
                // Per-session dialog position and last-directory records are cleared before the
                // RecentManager save below.
                ControlEngine.RecentManager.ClearDlgPosition();
                ControlEngine.RecentManager.ClearDlgSizeAndLocationChangedInfo();
                ControlEngine.RecentManager.ClearDlgFirstMeasureInfo();
                ControlEngine.RecentManager.ClearAllTFCLastDirPath();

                // Stored dialog positions and sizes are dropped when the skin or culture changed,
                // since they were measured under the old one.
                if (ControlEngine.SkinManager.IsSkinChanged || ControlEngine.StringManager.IsCultureChanged)
                {
                    ControlEngine.RecentManager.ClearDlgPositionAndSize();
                }

                // A culture changed during the session is written to the theme info INI under the
                // app name, so the next start uses it.
                if (ControlEngine.StringManager.IsCultureChanged && string.IsNullOrEmpty(ControlEngine.StringManager.ChangedCulture) == false)
                {
                    IniManager iniManager = new IniManager(PathManager.GetThemeInfoPath(ControlEngine.PathManager.VersionName), false);
                    iniManager.SetValue(ControlEngine.PathManager.AppName, "ThemeInfo", "CultureName", "value", ControlEngine.StringManager.ChangedCulture, false);
                }

                // State is saved before ControlEngine.Exit; the engine is nulled afterwards.
                ControlEngine.RecentManager.Save();
                ControlEngine.Framework.SaveOption();
                ControlEngine.Exit();
                this.ControlEngine = null;
            }
        }

        public void StartVCServiceHost()
        {
            // The field's value equals its name, so this yields "-F HFK_VC HFK_SI".
            var args = $"-F {HFK_VC} HFK_SI";
            StartHNetHostService(args);
        }

        /// <summary>
        /// 통신 서버 실행.
        /// </summary>
        /// <param name="arguments">실행 인자 값.</param>
        public void StartHNetHostService(string arguments)
        {
            // Does nothing unless at least one agent process is running.
            if (IsRunningProcessByName(AGENT_PROCESS_NAME))
            {
                StartHNetHostServiceManual(arguments);
            }
        }
        /// <summary>
        /// 통신 서버 실행.
        /// 수동 서비스 모드 전용
        /// </summary>
        /// <param name="arguments">실행 인자 값.</param>
        public void StartHNetHostServiceManual(string arguments)
        {
            Process process = Process.GetCurrentProcess();
            // The user name and app name together form the channel URL used in every host call.
            string strUserName = process.StartInfo.EnvironmentVariables["USERNAME"];

            // Counts as not connected when the flag is false or the agent process is gone. Either
            // case restarts the service.
            if (IsConnectedHNetAgent() == false)
            {
                if (HNetHostLibs == null)
                {
                    HNetHostLibs = new LoadDll();
                }
                // initialize is called on every attempt in this branch, including when the library
                // object already exists.
                bool isLoad = HNetHostLibs.initialize(PathManager.ExeDir);
                if (isLoad)
                {
                    string channelURL = Constants.getHostURL(ControlEngine.PathManager.AppName, strUserName);
                    if (mIHNetServiceHost == null)
                    {
                        // An existing host instance is reused rather than replaced.
                        mIHNetServiceHost = HNetHostLibs.getInstance();
                    }
                    // Registers this engine's two callbacks; every later message and status
                    // reaches the engine through them.
                    mIHNetServiceHost.StartService(channelURL, arguments, new ReceiveMessageHandler(this.ReceiveMessageHandler), new ReceiveStatusHandler(this.ReceiveStatusHandler));
                    IsHNetServiceConnected = true;
                }
            }
            else
            {
                // When already connected, the arguments are ignored and only the VC function state
                // is requested again.
                if (mIHNetServiceHost != null)
                {
                    string channelURL = Constants.getHostURL(ControlEngine.PathManager.AppName, strUserName);
                    mIHNetServiceHost.RequestFunctionEnableState(channelURL, HFK_VC);
                }
            }
        }

        /// <summary>
        /// Host에게 메시지 전송.
        /// </summary>
        /// <param name="functionKey">기능 키</param>
        /// <param name="data">데이터</param>
        public void SendToHNetHostService(string functionKey, string data)
        {
            // Silently does nothing before a connection or after stop.
            if (mIHNetServiceHost != null)
            {
                mIHNetServiceHost.SendMsg(functionKey, ControlEngine.PathManager.AppName, data);
            }
        }

        /// <summary>
        /// 에이전트와 연결 가능한지 체크
        /// </summary>
        /// <returns>true if connectable</returns>
        public bool IsConnectionEnable()
        {
            return Constants.IsConnectionEnable();
        }

        /// <summary>
        /// QR Code 이미지 생성 요청
        /// </summary>
        /// <param name="type">타입</param>
        public Bitmap CreateQRCode(int type)
        {
            return Constants.CreateQRCode(type);
        }

        /// <summary>
        /// 기능별 활성화 상태 조회.
        /// </summary>
        /// <param name="functionKey">조회할 기능 키</param>
        public bool GetEnableFunctions(string functionKey)
        {
            // A cache hit returns the stored state. A miss sends a request and returns false; the
            // answer arrives later through ReceiveStatusHandler. For example, the first call for
            // "X" returns false, and after a status 3 with true for "X" it returns true.
            if (mHNetFuctionStates.ContainsKey(functionKey))
            {
                return mHNetFuctionStates[functionKey];
            }
            else
            {
                if (mIHNetServiceHost != null)
                {
                    Process process = Process.GetCurrentProcess();
                    string strUserName = process.StartInfo.EnvironmentVariables["USERNAME"];
                    string channelURL = Constants.getHostURL(ControlEngine.PathManager.AppName, strUserName);
                    mIHNetServiceHost.RequestFunctionEnableState(channelURL, functionKey);
                }
            }
            return false;
        }

        /// <summary>
        /// 에이전트와 연결 여부
        /// </summary>
        private bool IsConnectedHNetAgent()
        {
            // Both conditions must hold; a crashed agent makes this false even while the flag is
            // still raised.
            return IsHNetServiceConnected && IsRunningProcessByName(AGENT_PROCESS_NAME);
        }

        /// <summary>
        ///  연동서버의 연동이 활성화 상태인지를 체크한다. 
        /// </summary>
        public bool IsConnectedStatus()
        {
            // Only status values 1 and 5 count as active.
            return connectStatus == 1 || connectStatus == 5;
        }

        /// <summary>
        /// 기능키 기반 기능 사용 여 설정.
        /// </summary>
        /// <param name="fuctionKey">기능 키</param>
        /// <param name="enable">기능 사용 여부.</param>
        public void SetEnalbeFunctions(string fuctionKey, bool enable)
        {
            if(mIHNetServiceHost != null)
            {
                Process process = Process.GetCurrentProcess();
                string strUserName = process.StartInfo.EnvironmentVariables["USERNAME"];
                string channelURL = Constants.getHostURL(ControlEngine.PathManager.AppName, strUserName);
                // Only sends the request. The local cache changes when the host answers with
                // status 3.
                mIHNetServiceHost.SetEnableOfFuction(channelURL, fuctionKey, enable);
            }
        }

        /// <summary>
        /// process 실행중인지 체크
        /// </summary>
        /// <param name="processName">process명</param>
        public static bool IsRunningProcessByName(string processName)
        {
            Process[] existingProcesses = Process.GetProcessesByName(processName);

            bool ret = false;
            // True as soon as one process with that name exists.
            if (existingProcesses != null && existingProcesses.Length > 0)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Host 중지.
        /// </summary>
        private void StopHNetHostService()
        {
            if(mIHNetServiceHost != null)
            {
                // The host is nulled so later sends and requests become no-ops until a new start.
                mIHNetServiceHost.StopService();
                mIHNetServiceHost = null;
                IsHNetServiceConnected = false;
            }

            if (mHNetFuctionStates != null)
            {
                mHNetFuctionStates.Clear();
                mHNetFuctionStates = null;
            }

            if (statusCommunicateHandler != null)
            {
                // Removes every subscriber, so no handler runs after stop.
                foreach (var item in statusCommunicateHandler.GetInvocationList())
                {
                    statusCommunicateHandler -= item as HNetStatusCommunicateHandler;
                }
            }

            if (dataCommunicateHandler != null)
            {
                foreach (var item in dataCommunicateHandler.GetInvocationList())
                {
                    dataCommunicateHandler -= item as HNetDataCommunicateHandler;
                }
            }
        }

        /// <summary>
        /// Service에서 실행명령을 보냈을 경우 call back 되는 함수.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="commandName">commandName</param>
        /// <param name="param">param</param>
        private void Service_OnExecuteCommand(object sender, string commandName, string param)
        {
            // Unknown command names are ignored.
            Command command = this.CommandManager.GetCommand(commandName);
            if (command != null)
            {
                // Commands run only while the current frame is active; otherwise the request is
                // dropped.
                if (this.ControlEngine.FrameSite.CurrentFrame.IsActive == true)
                {
                    // A non-null param goes through Framework.ExecuteCommand with that argument; a
                    // null param runs the command through ActorManager without data.
                    if (param != null)
                    {
                        this.ControlEngine.Framework.ExecuteCommand(command.Name, param);
                    }
                    else
                    {
                        this.ControlEngine.ActorManager.Run(command, null);
                    }
                }
            }
        }
        /// <summary>
        /// Host에서 client로 Massage 받는 콜백
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="header">header</param>
        /// <param name="data">data</param>
        /// <param name="path">경로</param>
        void ReceiveMessageHandler(object sender, string header, string data, string path)
        {
            if (header != null)
            {
                string[] strArrHeader = null;
                string[] split = new string[] { "&%=Z-%&" };
                // RemoveEmptyEntries drops empty fields, so the indexes below count only non-empty
                // fields.
                strArrHeader = header.Split(split, StringSplitOptions.RemoveEmptyEntries);

                // The function key is the third field.
                string functionKey = strArrHeader[2];

                if (functionKey.Equals(HFK_VC))
                {
                    // The fifth field is parsed as the data type. Convert.ToInt32 throws on
                    // non-numeric text.
                    int dataType = Convert.ToInt32(strArrHeader[4]);

                    // Only data type 601 with non-empty data is handled; other VC messages are
                    // dropped.
                    if (dataType == 601 && data != null && data.Length > 0)
                    {
                        Process process = Process.GetCurrentProcess();
                        string strUserName = process.StartInfo.EnvironmentVariables["USERNAME"];
                        // The channel URL is passed as the second argument of AESDecrypt256. The
                        // decrypted text is the command name and path becomes its param.
                        string iv = Constants.getHostURL(ControlEngine.PathManager.AppName, strUserName);
                        string str = Constants.AESDecrypt256(data, iv);
                        Service_OnExecuteCommand(sender, str, path);
                    }
                }                    
                else
                {
                    // Messages with any other function key are forwarded unchanged to the
                    // registered data handler.
                    if (dataCommunicateHandler != null)
                    {
                        dataCommunicateHandler(sender, header, data, path);
                    }
                }
            }
        }

        /// <summary>
        /// Host에서 client로 Status 보내는 콜백
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="status">status</param>
        /// <param name="functionKey">기능키</param>
        /// <param name="data">데이터</param>
        void ReceiveStatusHandler(object sender, int status, string functionKey, bool data)
        {
            // Status 3 records the reported state for the function key, overwriting an earlier
            // value.
            if (status == 3)
            {
                if (mHNetFuctionStates.ContainsKey(functionKey))
                {
                    mHNetFuctionStates[functionKey] = data;
                }
                else
                {
                    mHNetFuctionStates.Add(functionKey, data);
                }
            }
            else if(status == 4)
            {
                // Status 4 clears the connection flag, so the next start attempt reconnects
                // instead of only re-requesting state.
                IsHNetServiceConnected = false;
            }

            // Every status is stored, including 3 and 4, before subscribers are notified.
            this.connectStatus = status;

            if (statusCommunicateHandler != null)
            {
                statusCommunicateHandler(sender, status, functionKey);
            }
        }

        /// <summary>
        ///  연동 데이터와 상태 값을 받을 핸들러 설정. 핸들러 추가하면, 기존 핸들러는 자동으로 대체됨.
        /// </summary>
        /// <param name="dataHandler">데이터 핸들러</param>
        /// <param name="statusHandler">상태 값 핸들러</param>
        public void SetDrataBexmunicateHandler(HNetDataCommunicateHandler dataHandler, HNetStatusCommunicateHandler statusHandler)
        {
            // A null argument leaves that event unchanged. A non-null one removes all existing
            // subscribers first, leaving only the new handler.
            if (dataHandler != null)
            {
                if (dataCommunicateHandler != null)
                {
                    foreach (var item in dataCommunicateHandler.GetInvocationList())
                    {
                        dataCommunicateHandler -= item as HNetDataCommunicateHandler;
                    }
                }
                dataCommunicateHandler += dataHandler;
            }
            
            if (statusHandler != null)
            {
                if (statusCommunicateHandler != null)
                {
                    foreach (var item in statusCommunicateHandler.GetInvocationList())
                    {
                        statusCommunicateHandler -= item as HNetStatusCommunicateHandler;
                    }
                }
                statusCommunicateHandler += statusHandler;
            }
        }

        /// <summary>
        /// 확장기능이 앱에 보낸 JSON 데이터를 처리한다. 기본 엔진은 CommandName이 프레임 커멘드이면
        /// 그 커멘드를 Data와 함께 실행하고 결과를 돌려준다. 그 밖의 요청은 null (앱이 처리).
        /// </summary>
        /// <param name="adapter">보낸 확장기능</param>
        /// <param name="data">JSON 데이터</param>
        /// <param name="targetFrameId">대상 프레임 아이디</param>
        public virtual string OnReceiveAddinData(AddinAdapter adapter, string data, string targetFrameId = null)
        {
            // Empty or malformed JSON yields null, and so does JSON without CommandName.
            Dictionary<string, object> dicData = ParseAddinJson(data);
            if (dicData == null || dicData.ContainsKey(AddinJsonKey.CommandName) == false)
            {
                return null;
            }

            // Data is optional; without it the command runs through ActorManager.
            object param = dicData.ContainsKey(AddinJsonKey.Data) ? dicData[AddinJsonKey.Data] : null;
            return RunAddinCommand(dicData[AddinJsonKey.CommandName] as string, param);
        }

        /// <summary>
        /// 확장기능의 메서드 호출(JsonRequest: Method, Params, Id). Method가 프레임 커멘드이면 Params와 함께 실행한다.
        /// </summary>
        /// <param name="adapter">호출한 확장기능</param>
        /// <param name="jsonData">JsonRequest JSON</param>
        public virtual string OnInvokeMethod(AddinAdapter adapter, string jsonData)
        {
            JsonRequest request;
            try
            {
                request = JsonConvert.DeserializeObject<JsonRequest>(jsonData);
            }
            catch (JsonException ex)
            {
                // Malformed JSON returns an error result with "-1" and the parser message, instead
                // of null.
                return AddinUtil.MakeJsonResult("-1", "", ex.Message);
            }

            if (request == null)
            {
                // The JSON literal null deserializes to a null request.
                return null;
            }

            return RunAddinCommand(request.Method, request.Params);
        }

        /// <summary>
        /// 앱에서 확장기능으로 데이터를 보낸다. 확장기능의 응답을 돌려준다 (없는 확장기능이면 null).
        /// </summary>
        /// <param name="addinId">확장기능 아이디</param>
        /// <param name="data">데이터</param>
        public string SendDataToAddin(string addinId, string data)
        {
            AddinAdapter adapter;
            // A missing manager, an empty id or an unknown id returns null.
            if (this.AddinManager == null || string.IsNullOrEmpty(addinId) || this.AddinManager.AddinAdapters.TryGetValue(addinId, out adapter) == false)
            {
                return null;
            }

            if (adapter.AddonMain == null)
            {
                return null;
            }

            // The sender frame id is the current frame's id, or null when there is no current
            // frame.
            string senderFrameId = this.FrameManager != null && this.FrameManager.CurrentFrame != null ? this.FrameManager.CurrentFrame.Id : null;
            return adapter.AddonMain.OnReceiveAppData(data, senderFrameId);
        }

        /// <summary>
        /// 확장기능을 사용할 수 있는지 여부. 기본은 참조 파일이 모두 확장기능 폴더에 있을 때.
        /// </summary>
        /// <param name="manifest">확장기능 매니페스트</param>
        public virtual bool IsEnabledAddon(AddinManifest manifest)
        {
            // Every reference must exist under the add-in root; a manifest with no references is
            // enabled.
            foreach (string reference in manifest.References)
            {
                if (System.IO.File.Exists(System.IO.Path.Combine(manifest.GetAddinRootDir(), reference)) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 현재 문서 이름. 기본은 현재 프레임의 제목.
        /// </summary>
        public virtual string GetCurrentFileName()
        {
            if (this.FrameManager != null && this.FrameManager.CurrentFrame != null && this.FrameManager.CurrentFrame.Title != null)
            {
                return this.FrameManager.CurrentFrame.Title;
            }

            return string.Empty;
        }

        /// <summary>
        /// 로그인 계정의 OTT. 계정 서비스는 앱이 제공한다 (기본 엔진은 계정이 없으므로 빈 문자열).
        /// </summary>
        public virtual string GetOTT()
        {
            return string.Empty;
        }

        /// <summary>
        /// 로그인 계정의 AccountSid. 계정 서비스는 앱이 제공한다 (기본 엔진은 빈 문자열).
        /// </summary>
        public virtual string GetAccountSid()
        {
            return string.Empty;
        }

        /// <summary>
        /// 로그인 세션이 유효한지. 계정 서비스는 앱이 제공한다 (기본 엔진은 세션이 없다).
        /// </summary>
        public virtual bool IsSessionValid()
        {
            return false;
        }

        /// <summary>
        /// The JSON reply to an add-in: the result, with the error message (if any) under Error.
        /// </summary>
        protected static string MakeJsonResult(string result, string errorMessage = "")
        {
            // The middle argument of AddinUtil.MakeJsonResult is always empty here.
            return AddinUtil.MakeJsonResult(result, "", errorMessage);
        }

        private static Dictionary<string, object> ParseAddinJson(string data)
        {
            // An empty input returns null without calling the parser.
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(data);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private string RunAddinCommand(string commandName, object param)
        {
            // CommandManager is null after Exit, so requests made after shutdown return null.
            if (string.IsNullOrEmpty(commandName) || this.CommandManager == null)
            {
                return null;
            }

            Command command = this.CommandManager.GetCommand(commandName);
            if (command == null)
            {
                return null;
            }

            // 데이터가 있으면 Framework의 확장기능 커멘드 실행(JSON 인자)으로, 없으면 Actor로 실행한다.
            if (param != null)
            {
                // A string param is passed as is, and any other object is serialized. For example,
                // "abc" stays "abc", while a dictionary with key a and value 1 becomes {"a":1}.
                // The reply is always "True", because the execution result is not read.
                this.ControlEngine.Framework.ExecuteCommand_ExternalAddin(command.Name, param as string ?? JsonConvert.SerializeObject(param));
                return AddinUtil.MakeJsonResult(true.ToString());
            }

            // Without data, the reply carries the ActorManager result as "True" or "False".
            bool result = this.ControlEngine.ActorManager.Run(command, null);
            return AddinUtil.MakeJsonResult(result.ToString());
        }

        /// <summary>
        /// 업데이트 후 재부팅 필요 여부
        /// </summary>
        public static bool IsRequiredReboot()
        {
            // Opens the 64-bit registry view on a 64-bit OS, so a 32-bit process still reads the
            // native key.
            RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);

            if (baseKey != null)
            {
                RegistryKey subKey = baseKey.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce");

                if (subKey != null)
                {
                    // The reboot marker is the presence of that value under RunOnce, whatever its
                    // content.
                    if (subKey.GetValue("rraReboot110") != null)
                    {
                        string message = null;
                        // Only the exact culture name "ko-KR" gets the Korean text.
                        if (CultureInfo.CurrentCulture.Name == "ko-KR")
                        {
                            message = "한컴오피스가 정상적으로 업데이트되지 않았습니다. 컴퓨터를 다시 시작하지 않으면 한컴오피스를 실행할 수 없습니다. 지금 다시 시작하시겠습니까?";
                        }
                        else
                        {
                            message = "Drameza Office was not updated correctly. Drameza Office cannot be run until you restart your computer. Do you want to restart it now?";
                        }

                        MessageBoxResult result = System.Windows.MessageBox.Show(message, Process.GetCurrentProcess().ProcessName, MessageBoxButton.YesNo);

                        if (result == MessageBoxResult.Yes)
                        {
                            // Restarts immediately with no delay.
                            Process.Start("shutdown.exe", "-r -t 0");
                        }

                        // Returns true whether or not the user chose to restart.
                        return true;
                    }
                }
            }

            return false;
        }
    }
}

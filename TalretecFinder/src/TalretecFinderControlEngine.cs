/*
 * Builds the finder's engine objects and a singleton that ties them to its one frame window. The
 * control engine installs the finder's recent-settings manager, and the frame engine creates that
 * control engine together with an actor factory. TalretecFinderApp is built lazily through
 * Instance and exposes the frame engine's managers as static shortcuts. It reads
 * parent-application details from the command line and creates the frame, its view and the native
 * proxy. Its window handlers release the start-up mutex on load, confirm closing while indexing
 * runs, and save the search keywords on close. InitNativeInstance starts the indexer and resets
 * the index when the stored application version differs from the assembly's.
 */
using System;
using Talretec.Controls.Manager;
using Talretec.Frame;
using Talretec.Office.Controls;
using Talretec.Office.Dlg;

namespace TalretecFinder
{
    /// <summary>
    /// ControlEngine -;.
    /// </summary>
    class TalretecFinderControlEngine : OfficeControlEngine
    {
        /// <summary>
        /// The flags are passed as named inline. The recent manager set below is the object the
        /// static RecentManager accessor casts back to.
        /// </summary>
        public TalretecFinderControlEngine()
            : base(true,  // FontManager
                true,    // AutoShape
                true,    // IconManager
                true,    // AnimationManager
                false,    // RectBtnManager
                false     // SpannerManager
                )
        {
            Framework = new OfficeFramework();
            RecentManager = new TalretecFinderRecentManager();
        }
    }

    /// <summary>
    /// FrameEngine -;.
    /// </summary>
    class TalretecFinderFrameEngine : FrameEngine
    {
        public TalretecFinderFrameEngine()
            : base()
        {
            ControlEngine = new TalretecFinderControlEngine();
            // The factory is assigned only after ControlEngine exists, because it is stored on
            // that engine's ActorManager.
            ControlEngine.ActorManager.ActorFactory = new TalretecFinder.Actor.TalretecFinderActorFactory();
        }
    }

    /// <summary>
    /// TalretecFinder Native .
    /// </summary>
    partial class TalretecFinderApp
    {
        /// <summary>
        /// Caller recognised from the second command-line entry; None means no recognised switch
        /// was found.
        /// </summary>
        public enum ParentApp
        {
            Hwp,
            Cell,
            Show,
            Word,
            None
        }

        ParentApp parentApplication = TalretecFinderApp.ParentApp.None;
        public ParentApp ParentApplication
        {
            // Computed on first read. Because None is also the not-yet-read marker, a None result
            // is parsed from the command line again on every read.
            get
            {
                if (this.parentApplication == TalretecFinderApp.ParentApp.None)
                {
                    this.parentApplication = GetParentApp();
                }
                return this.parentApplication;
            }
        }

        string parentAppCultureName;
        /// <summary>
        ///  Language.
        /// </summary>
        public string ParentAppCultureName
        {
            get
            {
                // Null or empty results are not cached, so the command line is read again on each
                // access until a culture name is found.
                if (string.IsNullOrEmpty(this.parentAppCultureName))
                {
                    this.parentAppCultureName = GetParentAppCultureName();
                }
                return this.parentAppCultureName;
            }
        }
        IntPtr parentAppHandle = IntPtr.Zero;
        public IntPtr ParentAppHandle
        {
            get
            {
                // IntPtr.Zero doubles as the unset marker, so a missing or unparsable handle is
                // looked up again on every read.
                if (this.parentAppHandle == IntPtr.Zero)
                {
                    this.parentAppHandle = GetParentAppHandle();
                }
                return this.parentAppHandle;
            }
        }

        /// <summary>
        /// Native
        /// </summary>
        TalretecFinder.AppModule.TalretecFinderManagerProxy finderManagerProxy;
        /// <summary>
        /// Native
        /// </summary>
        public TalretecFinder.AppModule.TalretecFinderManagerProxy FinderManagerProxy
        {
            get { return this.finderManagerProxy; }
        }

        static TalretecFinderApp s_Instance;
        /// <summary>
        /// TalretecFinderApp .
        /// </summary>
        public static TalretecFinderApp Instance
        {
            get
            {
                // The field is assigned before Init runs. Init creates the frame engine, so once
                // Instance returns, the static accessors below reach a fully built engine.
                if (s_Instance == null)
                {
                    s_Instance = new TalretecFinderApp();
                    s_Instance.Init();
                }
                return s_Instance;
            }
        }

        FrameEngine frameEngine;
        public FrameEngine FrameEngine
        {
            get { return frameEngine; }
        }

        Talretec.Controls.Views.FrameWindow frameWindow;
        public Talretec.Controls.Views.FrameWindow FrameWindow
        {
            get { return this.frameWindow; }
        }

        TalretecFinderView view;
        /// <summary>
        ///  View.
        /// </summary>
        public TalretecFinderView View
        {
            get { return this.view; }
        }

        /// <summary>
        /// CommandManager .
        /// </summary>
        public static CommandManager CommandManager
        {
            // Each static accessor resolves through Instance, so whichever of them is read first
            // creates the singleton and its engines.
            get { return TalretecFinderApp.Instance.FrameEngine.CommandManager; }
        }

        /// <summary>
        /// ActorManager .
        /// </summary>
        public static Talretec.Controls.Manager.ActorManager ActorManager
        {
            get { return TalretecFinderApp.Instance.FrameEngine.ControlEngine.ActorManager; }
        }

        /// <summary>
        /// FrameManager .
        /// </summary>
        public static FrameManager FrameManager
        {
            get { return TalretecFinderApp.Instance.FrameEngine.FrameManager; }
        }

        /// <summary>
        /// ControlEngine .
        /// </summary>
        public static Talretec.Controls.Engine ControlEngine
        {
            get { return TalretecFinderApp.Instance.FrameEngine.ControlEngine; }
        }

        /// <summary>
        /// SkinManager .
        /// </summary>
        public static SkinManager SkinManager
        {
            get { return TalretecFinderApp.Instance.FrameEngine.ControlEngine.SkinManager; }
        }

        /// <summary>
        /// StringManager .
        /// </summary>
        public static StringManager StringManager
        {
            get { return TalretecFinderApp.Instance.FrameEngine.ControlEngine.StringManager; }
        }

        /// <summary>
        /// ContextMenuManager .
        /// </summary>
        public static ContextMenuManager ContextMenuManager
        {
            get { return TalretecFinderApp.Instance.FrameEngine.ControlEngine.ContextMenuManager; }
        }

        /// <summary>
        /// (.ini)RecentManager .
        /// </summary>
        public static TalretecFinderRecentManager RecentManager
        {
            // The cast yields null if the control engine holds a recent manager of another type;
            // TalretecFinderControlEngine always installs an TalretecFinderRecentManager.
            get { return TalretecFinderApp.Instance.FrameEngine.ControlEngine.RecentManager as TalretecFinderRecentManager; }
        }

        /// <summary>
        /// When this is false, frame_KeyDown processes keys with ShortCutMode.None instead of
        /// Descendant.
        /// </summary>
        bool useShortCut = true;
        public bool UseShortCut
        {
            get { return this.useShortCut; }
            set
            {
                this.useShortCut = value;
            }
        }

        /// <summary>
        /// Private, so the only object of this class is the one Instance builds.
        /// </summary>
        private TalretecFinderApp()
        {
        }
        private void Init()
        {
            // The frame engine must exist first, because both the edit extension and the
            // product-certification site take its control engine.
            frameEngine = new TalretecFinderFrameEngine();
            EditExt.Instance.Start(FrameEngine.ControlEngine, new OfficeEditExtSite(FrameEngine.ControlEngine));
            // PCSC을 초기화 하는 Code ... 이렇게 하지 않으면.... AppUtil쪽에서 MessageBox를 하나 오픈해버림 --;;;;
            Talretec.Util.ProductCertification.Instance.SetSite(
                    new Talretec.Office.Util.OfficeProductCertificationSite(FrameEngine.ControlEngine) as
                    Talretec.Util.IProductCertificationSite);
        }

        /// <summary>
        /// Native .
        /// Create Frame  . 
        /// 다른 Office 프로그램에서 불림.
        /// </summary>
        public void CreateFrame()
        {
            // The Closed handler is supplied when the frame is created, and the frame is not yet
            // shown at this point.
            frameWindow = FrameManager.CreateFrame(
                new Talretec.Controls.Views.FrameEventHandler(this.FrameWindow_Closed),
                false, true, true, true, null);
            // 부모가 있을 때
            if (ParentAppHandle != IntPtr.Zero)
            {
                // When a parent handle was given, the parent owns the window during start-up, and
                // FrameWindow_Loaded removes that owner again.
                FrameWindow.SetOwnerFromHandle(ParentAppHandle);
            }

            // These handlers are attached before Show, so the first Loaded event reaches
            // FrameWindow_Loaded.
            frameWindow.Loaded += new Talretec.Controls.Views.FrameEventHandler(this.FrameWindow_Loaded);
            frameWindow.KeyDown += new System.Windows.Input.KeyEventHandler(this.frame_KeyDown);
            frameWindow.Closing += new System.ComponentModel.CancelEventHandler(this.frame_Closing);
            frameWindow.WindowMessageProc += new Talretec.Controls.Views.WindowMessageProcHandler(FrameWindow_WindowMessageProc);

            // The view is filled with the stored folder and keyword lists before it becomes the
            // frame's view and the window is shown.
            view = TalretecFinderView.Create(FrameEngine.ControlEngine);
            TalretecFinder.Misc.RecentListUtil.LoadFolderList(View);
            TalretecFinder.Misc.RecentListUtil.LoadKeywordList(View);
            FrameWindow.View = View.GetNativeImpl();
            FrameWindow.AppendMnemonicItem(View.ViewPanel);

            FrameWindow.ShowToolBoxTab("IDC_DefaultToolBox");

            // 윈도우 동작.
            FrameWindow.Show();

            // 상태바, 리본 동기화!
            View.Update(-1);

            FrameWindow.AllowDrop = false;
        }

        public void InitTalretecFinderManagerProxy()
        {
            // Runs only when the frame engine exists. The proxy is built over the control engine's
            // framework, cast to the site interface the proxy takes.
            if (FrameEngine != null)
                finderManagerProxy = new TalretecFinder.AppModule.TalretecFinderManagerProxy(FrameEngine.ControlEngine.Framework as BrineVo.IOfficeFrameworkSiteCli);
        }

        /// <summary>
        /// Native 초기화_Indexer초기화.
        /// </summary>
        public bool InitNativeInstance()
        {
            // The version check runs only when the indexer starts. The returned result is what
            // application_Startup uses to decide whether to shut down.
            bool result = this.InitIndexer();
            if (result == true)
            {
                this.CheckIndexedFolder();
            }
            return result;
        }

        /// <summary>
        /// Native 종료_Indexer초기화.
        /// </summary>
        public void ExitNativeInstance()
        {
            // A null proxy is skipped, which covers the case where frame-engine init threw before
            // the proxy was created.
            if (FinderManagerProxy != null)
                this.FinderManagerProxy.Dispose();
        }

        // object=AppMain.cs -> FrameWindow -> 'OpenFromOtherInstance(long)' -> 다중 실행을 막기위해 Mutex Release
        private void FrameWindow_Loaded(object sender, EventArgs e)
        {
            // Releasing this lets a second launch blocked in TalretecFinderAppMain.Run continue
            // and signal this window. It is null in a process that never took it.
            if(TalretecFinderAppMain.FrameMutex != null)
            {
                TalretecFinderAppMain.FrameMutex.ReleaseMutex();
                TalretecFinderAppMain.FrameMutex.Dispose();
                TalretecFinderAppMain.FrameMutex = null;
            }

            if (ParentAppHandle != IntPtr.Zero)
            {
                FrameWindow.SetOwnerFromHandle(IntPtr.Zero);
            }
        }

        private void frame_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // While a button's submenu is open, the key is left to that menu and not treated as a
            // shortcut.
            if (e.OriginalSource is Talretec.Controls.Native.ButtonImpl &&
                (e.OriginalSource as Talretec.Controls.Native.ButtonImpl).IsSubmenuOpen)
            {
                return;
            }
            // The key is marked handled only when ProcessShortCut returns a non-null result.
            e.Handled = FrameManager.CurrentFrame.ProcessShortCut(e,
                this.UseShortCut ? Talretec.Controls.ShortCutMode.Descendant : Talretec.Controls.ShortCutMode.None, true) != null;
        }

        private void frame_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            // While indexing runs, the user must confirm. No cancels the close; Yes stops the
            // index thread and lets closing continue.
            if (this.finderManagerProxy.IsIndexingState())
            {
                if (ControlEngine.Framework.WarningMessageUsingKey("IDS_ExitIndexing", "IDS_AppName", (int)System.Windows.MessageBoxButton.YesNo) == (int)System.Windows.MessageBoxResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                this.finderManagerProxy.StopIndexThread();
            }
        }

        private void FrameWindow_Closed(object sender, EventArgs e)
        {
            // The view and proxy are closed first. Keywords are then read from the view's combo
            // and saved, and the view is disposed last, since the combo belongs to it.
            this.View.SetHeaderVisibility();
            this.finderManagerProxy.Close();

            Talretec.Controls.Widgets.Combo combo = this.View.Find("IDC_SearchCombo", true) as Talretec.Controls.Widgets.Combo;
            if (combo != null)
            {
                System.Collections.Generic.List<string> keywordList = new System.Collections.Generic.List<string>();
                // Null items and empty strings are dropped, so the saved list keeps combo order
                // without blanks. A missing combo leaves the stored list unchanged.
                for (int ii = 0; ii < combo.Count; ii++)
                {
                    Talretec.Foundation.Interface.ITalretecData comboData = combo.GetItemAt(ii);
                    if (comboData != null)
                    {
                        string keyword = comboData.ToString();
                        if (!string.IsNullOrEmpty(keyword))
                        {
                            keywordList.Add(keyword);
                        }
                    }
                }
                RecentManager.SetSearchKeywordList(keywordList);
            }

            this.View.Dispose();
        }

        /// <summary>
        /// 다른 instance로부터 열기 요청이 있을 때 호출됨
        /// </summary>
        public void OpenFromOtherInstance(long threadId)
        {
            // Clears any modal state held by the dialog manager. Nothing happens when the engine
            // or its dialog manager is absent.
            if (ControlEngine != null && ControlEngine.DlgManager != null)
                ControlEngine.DlgManager.ClearModal();
        }

        /// <summary>
        /// 초기화 - 색인기 초기 설정.
        /// </summary>
        private bool InitIndexer()
        {
            // A failure to start the indexer manager or to check the user folder stops start-up
            // with false. A failed index-search init only warns and still returns true.
            if (!Instance.FinderManagerProxy.InitIndexerManager())
            {
                ControlEngine.Framework.WarningMessageUsingKey("IDS_ErrNoSystemDll");
                return false;
            }
            if (!Instance.FinderManagerProxy.CheckUserFolder())
            {
                ControlEngine.Framework.ErrorMessageUsingKey("IDS_ErrCheckFolder");
                return false;
            }
            if (!Instance.FinderManagerProxy.InitIndexSearch())
            {
                ControlEngine.Framework.WarningMessageUsingKey("IDS_ErrIndexSearch");
            }
            return true;
        }

        /// <summary>
        /// 파일찾기 프로그램 버전에 따른 색인기 파일 초기화.
        /// </summary>
        private void CheckIndexedFolder()
        {
            var assm = System.Reflection.Assembly.GetExecutingAssembly();
            var name = assm.GetName();
            Version nowFinderAppVersion = name.Version;
            string nowFinderAppVersionStr = nowFinderAppVersion.ToString();
            string finderAppVersion = RecentManager.GetFinderAppVersion();
            if (string.IsNullOrEmpty(finderAppVersion) == true)
                finderAppVersion = "0.0.0.0";

            // The stored string must be valid input for the Version constructor, which throws
            // otherwise.
            Version beforeFinderAppVersion = new Version(finderAppVersion);
            if (nowFinderAppVersion != beforeFinderAppVersion)
            {
                ControlEngine.Framework.WarningMessageUsingKey("IDS_NeedUpdateIndexing");
                Instance.FinderManagerProxy.FlushIndexSearch();
                RecentManager.SetFinderAppVersion(nowFinderAppVersion.ToString());
            }
        }

        /// <summary>
        ///  Culture명.
        /// </summary>
        string GetParentAppCultureName()
        {
            // Only the entry at index 2 is read; index 0 of GetCommandLineArgs is the program
            // itself.
            string[] arguments = Environment.GetCommandLineArgs();
            if (arguments.Length < 3)
                return null;
            // Ex) argument = {"file.exe", "-RCulture=en-US", "-RUICulture=en-US", "-HWND.412394"}

            string cultureName = arguments[2];
            // Null, empty or one-character entries give null before the leading character is
            // stripped.
            if (string.IsNullOrEmpty(cultureName) || cultureName.Length < 2)
                return null;

            // Remove '-'
            cultureName = cultureName.Substring(1);

            // Any name other than exactly ko-KR becomes en-US, so callers see only ko-KR, en-US or
            // null.
            if (cultureName != "ko-KR")
                cultureName = "en-US";

            return cultureName;
        }

        /// <summary>
        /// 부모.
        /// </summary>
        ParentApp GetParentApp()
        {
            ParentApp result = ParentApp.None;

            string[] arguments = Environment.GetCommandLineArgs();
            if (arguments.Length < 2)
                return result;

            // The entry is compared exactly and case-sensitively against the four switches, and
            // anything else gives None.
            string appName = arguments[1];
            if (string.IsNullOrEmpty(appName))
                return result;

            if (appName.Equals("/IsCalledHwp"))
            {
                result = ParentApp.Hwp;
            }
            else if (appName.Equals("/IsCalledCell"))
            {
                result = ParentApp.Cell;
            }
            else if (appName.Equals("/IsCalledShow"))
            {
                result = ParentApp.Show;
            }
            else if (appName.Equals("/IsCalledWord"))
            {
                result = ParentApp.Word;
            }
            return result;
        }

        /// <summary>
        ///  정보를 확보.
        /// </summary>
        IntPtr GetParentAppHandle()
        {
            string[] arguments = Environment.GetCommandLineArgs();
            // Needs at least four entries, because the handle is read from index 3.
            if (arguments.Length < 4)
                return IntPtr.Zero;
            // Ex) argument = {"file.exe", "-IsCalledHwp", "-RCulture=en-US", "-RUICulture=en-US", "-HWND.412394"}

            string handleStr = arguments[3];
            if (string.IsNullOrEmpty(handleStr) || handleStr.Length < 2)
                return IntPtr.Zero;

            // Remove '-'
            handleStr = handleStr.Substring(1);

            int handle;
            // After its first character is dropped, the rest must parse as a decimal int. For
            // example, -412394 gives handle 412394, and anything unparsable gives IntPtr.Zero.
            if (!int.TryParse(handleStr, out handle))
                return IntPtr.Zero;

            return new IntPtr(handle);
        }
        
    }
}

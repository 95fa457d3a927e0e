/*
 * Holds the viewer's process-wide application object. It is a lazily created singleton that owns
 * the frame engine, the list of open HslFrame objects and the resource sites handed to the native
 * application proxy. Every static manager accessor reads through Instance.FrameEngine, so touching
 * any of them creates the singleton and runs its constructor. Command-line work is split in two:
 * PreProcessShellCommand registers the server or sets proxy mode flags, and ProcessShellCommand
 * opens, prints, imports or exports documents. Frames join the list in CreateFrame(mode) and leave
 * it in RemoveFrame, which shuts the WPF application down when the last one goes.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Talretec.Util;
using Hsl.Actor;
using Hsl.Controls;
using Hsl.Define;
using Hsl.Util;
using HslAppModule;
using BrineVo;
using BriraTor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Interop;


namespace Hsl
{
    /// <summary>
    /// CreateAppEngine passes this instance to the proxy through SetSite, so the proxy holds a
    /// reference back to the singleton.
    /// </summary>
    sealed class HslApp : IHslAppSiteCli
    {
        /// <summary>
        /// Created on first access. The private constructor builds the frame engine and hooks the
        /// keyboard preprocessor, so the first read of any static accessor below also does that
        /// work.
        /// </summary>
        public static HslApp Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HslApp();
                }
                return s_Instance;
            }
        }
        private static HslApp s_Instance = null;

        #region PRIVATE VARIABLE

        /// <summary>
        /// These are the Win32 key-down message and virtual-key codes matched in
        /// ComponentDispatcher_ThreadPreprocessMessage. Only Tab, Enter and Escape key-downs reach
        /// the proxy.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int VK_TAB = 0x09;
        private const int VK_RETURN = 0x0D;
        private const int VK_ESCAPE = 0x1B;

        /// <summary>
        /// Never reassigned in this class and passed to InitInstance, so the proxy is always
        /// initialised in viewer mode.
        /// </summary>
        private bool m_bViewer = true;
        /// <summary>
        /// Lets OnIdle call ClearNativeMemory(true) on its first run only.
        /// </summary>
        private bool m_bFirstIdle = true;
        /// <summary>
        /// Set by the first ClearNativeMemory call. After that, calls with isFirst true are
        /// skipped, while calls with false still reach the proxy.
        /// </summary>
        private bool m_bClearMemory = false;
        /// <summary>
        /// Set by SetResetEnv together with the two strings below. ResetRecentFile and ResetEnv do
        /// nothing while it is false. The app name and recent-info path are snapshots taken at that
        /// call.
        /// </summary>
        private bool m_bIsResetEnv = false;
        private string m_strResetAppName = string.Empty;
        private string m_strPathRecentInfo = string.Empty;

        #endregion
        #region PUBLIC METHOD

        /// <summary>
        /// Shared error slot. CreateFrame(mode) resets it to No and sets TooManyWindow when it
        /// refuses a frame. ProcessShellCommand reads it to stop a multi-file open, then resets it.
        /// </summary>
        public static Hsl.Define.HslDef.FrameErrorType LastError { get; set; }
        /// <summary>
        /// The constructor sets it to true. CreateFrame(bool, bool) passes it as NewDocument's
        /// second argument.
        /// </summary>
        public bool IsDefaultNewDocument { get; set; }

        public HslAppProxy AppProxy
        {
            get
            {
                return HslAppProxy.GetInstance();
            }
        }

        /// <summary>
        /// Each HslFrame created by CreateFrame(mode) is appended here. Lookups such as Current,
        /// GetFrame and GetAt search this list, not the frame manager.
        /// </summary>
        private List<HslFrame> Frames { get; set; }

        /// <summary>
        /// Maps the frame manager's current window back to its HslFrame through Get. A window owned
        /// by a frame therefore still yields that frame, and null comes back when nothing matches.
        /// </summary>
        public HslFrame Current
        {
            get
            {
                return Get(FrameManager.CurrentFrame);
            }
        }

        public HslAppProperty AppProperty { get; set; }

        public bool IsViewer
        {
            get
            {
                return m_bViewer;
            }
        }

        /// <summary>
        /// Created once in the constructor. All static accessors below go through Instance to reach
        /// it.
        /// </summary>
        public HslFrameEngine FrameEngine { get; private set; }
        public static CommandManager CommandManager { get { return Instance.FrameEngine.CommandManager; } }
        public static UxXmlLoader UxXmlLoader { get { return Instance.FrameEngine.UxXmlLoader; } }
        public static FrameManager FrameManager { get { return Instance.FrameEngine.FrameManager; } }
        public static DataSourceManager DataSourceManager { get { return Instance.FrameEngine.DataSourceManager; } }
        public static Talretec.Controls.Engine ControlEngine { get { return Instance.FrameEngine.ControlEngine; } }
        /// <summary>
        /// Framework and RecentManager use the as cast, so they yield null if the engine holds an
        /// object of another type.
        /// </summary>
        public static HslOfficeFramework Framework { get { return Instance.FrameEngine.ControlEngine.Framework as HslOfficeFramework; } }
        public static Talretec.Controls.Manager.ContextMenuManager ContextMenuManager { get { return Instance.FrameEngine.ControlEngine.ContextMenuManager; } }
        public static ActorManager ActorManager { get { return Instance.FrameEngine.ControlEngine.ActorManager; } }
        public static UpdaterManager UpdaterManager { get { return Instance.FrameEngine.ControlEngine.UpdaterManager; } }
        public static StringManager StringManager { get { return Instance.FrameEngine.ControlEngine.StringManager; } }
        public static PathManager PathManager { get { return Instance.FrameEngine.ControlEngine.PathManager; } }
        public static ImageManager ImageManager { get { return Instance.FrameEngine.ControlEngine.ImageManager; } }
        public static SkinManager SkinManager { get { return Instance.FrameEngine.ControlEngine.SkinManager; } }
        public static OfficeRecentManager RecentManager { get { return Instance.FrameEngine.ControlEngine.RecentManager as OfficeRecentManager; } }


        public Unit AppUnit { get; private set; }

        /// <summary>
        /// This and the following five site properties are filled by CreateAppEngine around the
        /// control engine and handed to the proxy's CreateInstance.
        /// </summary>
        public ShapeEngineResSite ShapeEngineResSite { get; set; }

        public UIEngineResSite UIEngineResSite { get; set; }

        public EditorResSite EditorResSite { get; set; }

        public TableResSite TableResSite { get; set; }

        public ChartResSite ChartResSite { get; set; }

        public DiagramEngineResSite DiagramEngineResSite { get; set; }

        public HslAppMain AppMain { get; set; }

        /// <summary>
        /// Reuses the current frame when it has no document attached; otherwise it asks
        /// CreateFrame() for a new one. It returns null when that call refuses, for example when 30
        /// frames already exist. Init is called on whichever frame was chosen. With isNewDoc false,
        /// the frame proxy is returned without a document.
        /// </summary>
        public HslFrameProxy CreateFrame(bool isShow, bool isNewDoc)
        {
            HslFrame pFrame = HslApp.Instance.Current;
            if (HslApp.Instance.Current == null || HslApp.Instance.Current.IsAttachDocument())
                pFrame = HslApp.Instance.CreateFrame();

            if (pFrame == null)
                return null;

            pFrame.Init();

            if (isNewDoc)
	        {
		        pFrame.NewDocument(isShow, IsDefaultNewDocument);
	        }

            return pFrame.FrameProxy;
        }

        public IHslSmartTagCtrlCli CreateSmartTag()
        {
            return null;
        }

        public void DoHTMLHelp(string relativeHelp)
        {
            HelpUtil.DoDlgHelp(ControlEngine, relativeHelp, null, null);
        }

        /// <summary>
        /// The caller's int is cast straight to the addin enum and forwarded to the frame engine.
        /// The same holds for ExecuteExternalAddinCommand below.
        /// </summary>
        public bool IsUseableExternalAddin(int addinType)
        {
            return FrameEngine.IsUseableExternalAddin((HslDef.HslExternalAddinType)addinType);
        }

        public bool ExecuteExternalAddinCommand(int addinType, int commandId, int value)
        {
            return FrameEngine.ExecuteExternalAddinCommand((HslDef.HslExternalAddinType)addinType, commandId, value);
        }

        /// <summary>
        /// Does nothing for null or when the frame's window is already current. The current window
        /// is replaced only when none is set or when the current one is not owned by this frame, so
        /// a window owned by the target frame stays current. The proxy is then told of the active
        /// frame with false as its second argument.
        /// </summary>
        public void SetCurrentFrameNoActivate(HslFrame frame)
        {
            if (frame != null && FrameManager.CurrentFrame != frame.FrameWindow)
            {
                if (FrameManager.CurrentFrame == null)
                    FrameManager.CurrentFrame = frame.FrameWindow;
                else if (FrameManager.CurrentFrame.OwnerFrameRef != frame.FrameWindow)
                    FrameManager.CurrentFrame = frame.FrameWindow;

                AppProxy.SetActiveFrame(frame.FrameProxy, false);
            }
        }

        public void OnNotifyFileSaveComplete(string filePath)
        {
            // Nothing
        }

        /// <summary>
        /// Subscribed to ComponentDispatcher.ThreadPreprocessMessage in the constructor. Only
        /// unhandled WM_KEYDOWN messages whose wParam is Tab, Enter or Escape go to the proxy's
        /// PreTranslateMessage, and its result becomes the handled flag WPF sees. All other
        /// messages pass through unchanged.
        /// </summary>
        public void ComponentDispatcher_ThreadPreprocessMessage(ref MSG msg, ref bool handled)
        {
            if (!handled)
            {
                if (msg.message == WM_KEYDOWN)
                {
                    int nVirtualKey = (int)msg.wParam;
                    if (nVirtualKey == VK_TAB ||
                        nVirtualKey == VK_RETURN ||
                        nVirtualKey == VK_ESCAPE)
                    {
                        handled = HslApp.Instance.AppProxy.PreTranslateMessage(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the six resource sites around the control engine. It creates the proxy instance
        /// with the framework, cast to its site interface, followed by those sites, then registers
        /// this object as the proxy's site.
        /// </summary>
        public void CreateAppEngine()
        {
            ShapeEngineResSite = new ShapeEngineResSite(ControlEngine);
            UIEngineResSite = new UIEngineResSite(ControlEngine);
            EditorResSite = new EditorResSite(ControlEngine);
            TableResSite = new TableResSite(ControlEngine);
            ChartResSite = new ChartResSite(ControlEngine);
            DiagramEngineResSite = new DiagramEngineResSite(ControlEngine);

            HslAppProxy.GetInstance().CreateInstance(                
                ControlEngine.Framework as IOfficeFrameworkSiteCli,
                ShapeEngineResSite,
                UIEngineResSite,
                EditorResSite,
                TableResSite,
                ChartResSite,
                DiagramEngineResSite
                );

            HslAppProxy.GetInstance().SetSite(Instance);
        }

        /// <summary>
        /// The proxy is initialised with m_bViewer, and its result is returned unchanged.
        /// </summary>
        public bool InitAppEngine()
        {
            return HslAppProxy.GetInstance().InitInstance(m_bViewer);
        }

        /// <summary>
        /// AppMain is cleared before the proxy exits. AppProperty is disposed only when still set
        /// and then nulled, so a repeated call does not dispose it twice. The web browser utility
        /// is shut down and closed last.
        /// </summary>
        public void ExitAppEngine()
        {
            AppMain = null;

            HslAppProxy.GetInstance().ExitInstance();

            if (AppProperty != null)
            {
                AppProperty.Dispose();
                AppProperty = null;
            }

            TalretecWebBrowserUtil.Shutdown();
            TalretecWebBrowserUtil.Close();
        }

        /// <summary>
        /// Hands AppProperty to the proxy immediately before PostInitInstance and returns that
        /// call's result.
        /// </summary>
        public bool PostInitAppEngine()
        {
            HslAppProxy.GetInstance().SetAppPropertySite(AppProperty);
            return HslAppProxy.GetInstance().PostInitInstance();
        }

        /// <summary>
        /// First pass over the parsed command. The two registration types register or unregister
        /// the server, and embedding and automation set the matching proxy flags. It returns false
        /// only for ViewerRegisterButTestApp with IsExit set. Every other type, including ones not
        /// listed, returns true.
        /// </summary>
        public static bool PreProcessShellCommand(HslCommandParser commandParser)
        {
            HslDef.HslShellCommandType commandType = (HslDef.HslShellCommandType)commandParser.HslShellCommand;
            switch (commandType)
            {
                #region  HslDef.HslShellCommandType.ViewerRegisterButTestApp
                case HslDef.HslShellCommandType.ViewerRegisterButTestApp:
                    {
                        // IsTestApp becomes RegisterServer's second argument; the first argument
                        // true selects registration.
                        bool bTestApp = false;
                        if (commandParser.IsTestApp)
                            bTestApp = true;

                        HslAppProxy.GetInstance().RegisterServer(true, bTestApp);
                        if (commandParser.IsExit)
                            return false; // 직접 종료 시킴.
                    }
                    break;
                #endregion
                #region  HslDef.HslShellCommandType.ViewerUnregister
                case HslDef.HslShellCommandType.ViewerUnregister:
                    HslAppProxy.GetInstance().RegisterServer(false, false);
                    break;
                #endregion
                #region  HslDef.HslShellCommandType.ViewerEmbedding
                case HslDef.HslShellCommandType.ViewerEmbedding:
                    HslAppProxy.GetInstance().SetEmbedded(true);
                    break;
                #endregion
                #region  HslDef.HslShellCommandType.ViewerAutomation
                case HslDef.HslShellCommandType.ViewerAutomation:
                    HslAppProxy.GetInstance().SetAutomated(true);
                    break;
                #endregion
            }
            return true;
        }

        /// <summary>
        /// Second pass that does the command's document work and returns whether it succeeded.
        /// Command types not listed return false at once. For FileNew, and for FileOpen without
        /// paths, a true isShowLauncher returns true without creating any document.
        /// </summary>
        public bool ProcessShellCommand(HslCommandParser commandParser, bool isShowLauncher)
        {
            bool bResult = false;
            HslDef.HslShellCommandType commandType = (HslDef.HslShellCommandType)commandParser.HslShellCommand;
            switch (commandType)
            {
                case HslDef.HslShellCommandType.FileNew:
                    if (isShowLauncher)
                    {
                        bResult = true; // Launcher Show

                    }
                    else
                    {
                        bResult = HslFileManager.Instance.NewDocument(true);
                    }
                    break;
                case HslDef.HslShellCommandType.FileOpen:
                    if (commandParser.HslSourcePaths.Count == 0)
                    {
                        if (isShowLauncher)
                        {
                            bResult = true; // Launcher Show

                        }
                        else
                        {
                            bResult = HslFileManager.Instance.NewDocument(true);
                        }
                    }
                    else
                    {
                        // Paths are converted and opened one by one, so bResult reflects only the
                        // last file attempted. Paths that ConvertNetfficePath rejects are skipped
                        // and leave bResult untouched. Files with show extensions open in show
                        // mode. A failure caused by the frame limit resets LastError and stops the
                        // loop, and files already opened stay open.
                        foreach (string hslFilePath in commandParser.HslSourcePaths)
                        {
                            string filePath = ConvertNetfficePath(hslFilePath);
                            if (!string.IsNullOrEmpty(filePath))
                            {
                                bool bShowMode = false;
                                if (HslPathUtil.IsPowerPointShowFile(filePath) || HslPathUtil.IsOldPowerPointShowFile(filePath))
                                    bShowMode = true;

                                bResult = HslFileManager.Instance.OpenDocument(filePath, true, false, bShowMode, false);
                                if (!bResult && LastError == HslDef.FrameErrorType.TooManyWindow)
                                {
                                    LastError = HslDef.FrameErrorType.No;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case HslDef.HslShellCommandType.ViewerPrintTo:
                case HslDef.HslShellCommandType.ViewerPrint:
                    // PrintTo and Print share one call, and the option and colour enums are passed
                    // as ints.
                    bResult = HslFileManager.Instance.PrintDocument(commandParser.HslSourcePath, commandParser.HslPrinterName, (int)commandParser.PrintOption, commandParser.PrintPageCount, (int)commandParser.ColorType);
                    break;
                // After registration or unregistration, a new document is created with true.
                case HslDef.HslShellCommandType.ViewerRegisterButTestApp:
                case HslDef.HslShellCommandType.ViewerUnregister:
                    bResult = HslFileManager.Instance.NewDocument(true);
                    break;
                case HslDef.HslShellCommandType.ViewerAutomation:
                    {
                        // Registers the proxy's class objects first. The document is then opened
                        // or created with false as the second flag, where the interactive commands
                        // pass true.
                        HslApp.Instance.AppProxy.RegisterClassObjects();

                        bool bNewDoc = false;
                        if (string.IsNullOrEmpty(commandParser.HslSourcePath))
                        {
                            bResult = HslFileManager.Instance.NewDocument(bNewDoc);
                        }
                        else
                        {
                            bResult = HslFileManager.Instance.OpenDocument(commandParser.HslSourcePath, bNewDoc, false, false, false);
                        }
                    }
                    break;
                case HslDef.HslShellCommandType.ViewerEmbedding:
                    // The document is created with false before the proxy registers its doc
                    // object.
                    bResult = HslFileManager.Instance.NewDocument(false);
                    HslApp.Instance.AppProxy.RegisterDocObject();
                    break;
                // With a path, the file is opened with the fourth argument true, the flag FileOpen
                // sets only for show-file extensions, whatever the extension is here. Without a
                // path, a new document is created.
                case HslDef.HslShellCommandType.ViewerShow:
                    if (string.IsNullOrEmpty(commandParser.HslSourcePath))
                    {
                        bResult = HslFileManager.Instance.NewDocument(true);
                    }
                    else
                    {
                        string showPath = ConvertNetfficePath(commandParser.HslSourcePath);
                        if (!String.IsNullOrEmpty(showPath))
                            bResult = HslFileManager.Instance.OpenDocument(showPath, true, false, true, false);
                    }
                    break;
                // Opens a temporary copy instead of the source file. The copy's path comes from
                // HslMakePathTemp with the source's extension. An IOException from File.Copy, such
                // as a missing source or an existing destination, returns false; other exception
                // types propagate. The copy is opened with the last flag true.
                case HslDef.HslShellCommandType.ViewerBeginShow:
                    if (string.IsNullOrEmpty(commandParser.HslSourcePath))
                    {
                        bResult = HslFileManager.Instance.NewDocument(true);
                    }
                    else
                    {
                        string beginShowPath = ConvertNetfficePath(commandParser.HslSourcePath);
                        if (!String.IsNullOrEmpty(beginShowPath))
                        {
                            string sTempPath = HslBasePath.HslMakePathTemp("~X", 0, Path.GetExtension(beginShowPath));

                            // File copy
                            try
                            {
                                File.Copy(beginShowPath, sTempPath);
                            }
                            catch (IOException)
                            {
                                return false;
                            }

                            if (string.IsNullOrEmpty(sTempPath))
                            {
                                return false;
                            }

                            bResult = HslFileManager.Instance.OpenDocument(sTempPath, true, false, false, true);
                        }
                    }
                    break;
                // Runs the Exit actor but leaves bResult false, so this command returns false.
                case HslDef.HslShellCommandType.ViewerExit:
                    ActorManager.Run("Exit", null);
                    break;
                // Each export case and the import case run the file manager operation, show a
                // fixed English success or failure box, and return the operation's result.
                case HslDef.HslShellCommandType.DocExportJsonWithOption:
                    bResult = HslFileManager.Instance.ExportJsonDocument(commandParser.HslSourcePath, commandParser.DestPath,
                        commandParser.DocID, commandParser.IsDB, commandParser.IsCollection);
                    
                    if (bResult == false)
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Fail: Export Json", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    else
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Success: Export Json", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    break;
                case HslDef.HslShellCommandType.DocImportJsonWithOption:
                    {
                        // With IsDB set, the source path is the database and jsonPath stays empty.
                        // Otherwise the source is the JSON file and DestPath the database. docName
                        // always equals dbPath. For example, IsDB false with source a.json and
                        // dest b.db gives jsonPath a.json and dbPath and docName b.db.
                        string dbPath = "";
                        string docName = "";
                        string jsonPath = "";
                        if(commandParser.IsDB == true)
                        {
                            dbPath = commandParser.HslSourcePath;
                        }
                        else
                        {
                            jsonPath = commandParser.HslSourcePath;
                            dbPath = commandParser.DestPath;
                        }
                        docName = dbPath;

                        bResult = HslFileManager.Instance.ImportJsonDocument(dbPath, docName, jsonPath, 
                            commandParser.DocID, commandParser.IsDB, commandParser.IsCollection);

                        if (bResult == false)
                        {
                            Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Fail: Import Json", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                        }
                        else
                        {
                            Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Success: Import Json", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                        }

                    }
                    break;
                case HslDef.HslShellCommandType.DocExportHtmlWithOption:
                    bResult = HslFileManager.Instance.ExportHtml(commandParser.HslSourcePath, commandParser.DestPath);
                    if (bResult == false)
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Fail: Export Html", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    else
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Success: Export Html", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    break;
                case HslDef.HslShellCommandType.DocExportImageWithOption:
                    bResult = HslFileManager.Instance.ExportImage(commandParser.HslSourcePath, commandParser.DestPath,
                        commandParser.ImageType, commandParser.Resolution, commandParser.ImageWidth, commandParser.ImageHeight);
                    if (bResult == false)
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Fail: Export Image", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    else
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Success: Export Image", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    break;
                case HslDef.HslShellCommandType.DocExportTextWithOption:
                    bResult = HslFileManager.Instance.ExportText(commandParser.HslSourcePath, commandParser.DestPath);
                    if (bResult == false)
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Fail: Export Text", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    else
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Success: Export Text", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    break;
                case HslDef.HslShellCommandType.DocExportPdfWithOption:
                    bResult = HslFileManager.Instance.ExportPdf(commandParser.HslSourcePath, commandParser.DestPath);
                    if (bResult == false)
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Fail: Export Pdf", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    else
                        Talretec.Controls.MessageBox.Show(Hsl.HslApp.ControlEngine, "Success: Export Pdf", "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                    break;
                default:
                    return false;
            }
            return bResult;
        }

        /// <summary>
        /// Native memory is cleared once, on the first idle call, through ClearNativeMemory(true).
        /// Every call then forwards idle to each frame in list order and returns true.
        /// </summary>
        public bool OnIdle()
        {
            if (m_bFirstIdle)
            {
                ClearNativeMemory(true);
                m_bFirstIdle = false;
            }

            foreach (HslFrame frame in Frames)
            {
                frame.OnIdle();
            }

            return true;
        }

        public HslFrame CreateFrame()
        {
            return CreateFrame(HslDef.FrameModeFlag.Normal);
        }

        /// <summary>
        /// None returns null and leaves LastError as it was. The limit counts the frame manager's
        /// frames, not the Frames list: with 29 a new frame is made, while with 30 a message box
        /// appears, LastError becomes TooManyWindow and null is returned. The frame window is
        /// created before the frame joins Frames.
        /// </summary>
        public HslFrame CreateFrame(HslDef.FrameModeFlag mode)
        {
            if (mode == HslDef.FrameModeFlag.None)
                return null;

            HslApp.LastError = HslDef.FrameErrorType.No;

            if (FrameManager.GetCount() >= 30)
            {
                Talretec.Controls.MessageBox.Show(ControlEngine, StringManager.GetString("IDS_TALRETEC_BASE_ERROR_TOOMANY_WINDOW"), "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                HslApp.LastError = HslDef.FrameErrorType.TooManyWindow;
                return null;
            }

            HslFrame pHslFrame = new HslFrame();
            // The launcher is flagged only for the first frame, and only when the recent manager
            // has no don't-show-again setting for this app name. Ole and NormalNoLauncher frames
            // never get it.
            if (mode != HslDef.FrameModeFlag.Ole && mode != HslDef.FrameModeFlag.NormalNoLauncher)
            {
                if (FrameManager.GetFrames().Count == 0)
                {
                    // check launcher setting
                    if (RecentManager.GetLauncherDontShowAgain(PathManager.AppName) == false)
                    {
                        pHslFrame.IsShowLauncher = true;
                    }
                }
            }

            pHslFrame.CreateNewFrame();

            Add(pHslFrame);

            return pHslFrame;
        }

        /// <summary>
        /// The WPF application is shut down as soon as the list is empty after the removal.
        /// </summary>
        public void RemoveFrame(HslFrame frame)
        {
            Frames.Remove(frame);

            if (Frames.Count == 0)
            {
                HslAppMain.Global_Application.Shutdown();
            }
        }

        /// <summary>
        /// Linear search comparing proxy references. It returns the first match, or null.
        /// </summary>
        public HslFrame GetFrame(HslFrameProxy frameProxy)
        {
            foreach (HslFrame frame in Frames)
            {
                if (frame.FrameProxy == frameProxy)
                    return frame;
            }
            return null;
        }

        /// <summary>
        /// string.Equals is ordinal and case-sensitive, so C:\A.hsl does not match c:\a.hsl. Null
        /// or empty input returns null before the search, so a frame with an empty path can't be
        /// found this way.
        /// </summary>
        public HslFrame GetFrame(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return null;
            foreach (HslFrame frame in Frames)
            {
                string retPath = frame.GetDocumentPath();
                if (filePath.Equals(retPath))
                    return frame;
            }
            return null;
        }

        /// <summary>
        /// The list indexer throws ArgumentOutOfRangeException for indexes outside 0 to
        /// GetFrameCount() - 1.
        /// </summary>
        public HslFrame GetAt(int index)
        {
            return Frames[index];
        }

        public int GetFrameCount()
        {
            return Frames.Count;
        }

        /// <summary>
        /// With isFirst true, the proxy clears only if no clear has happened yet. With false, it
        /// always clears and marks the flag. A ClearNativeMemory(false) before the first idle
        /// therefore turns OnIdle's call into a no-op.
        /// </summary>
        public void ClearNativeMemory(bool isFirst)
        {
            if (isFirst && m_bClearMemory)
                return;

            m_bClearMemory = true;

            HslAppProxy.GetInstance().ClearMemory();
        }

        public int FindDocumentOpened(string filePath)
        {
            return HslAppProxy.GetInstance().FindDocumentOpened(filePath);
        }

        /// <summary>
        /// On success, closes the launcher of the current frame's window. This requires a current
        /// frame whose window has a launcher at that point.
        /// </summary>
        public bool RecoverAutoSave()
        {
            if (HslAppProxy.GetInstance().RecoverAutoSave())
            {
                HslApp.Instance.Current.FrameWindow.Launcher.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the flag along with the app name and recent-info path as they are now. ResetEnv
        /// later uses these stored values, not the path manager's values at that time.
        /// </summary>
        public void SetResetEnv(bool isReset)
        {
            m_bIsResetEnv = isReset;
            m_strResetAppName = PathManager.AppName;
            m_strPathRecentInfo = ControlEngine.PathManager.RecentInfoPath;
        }

        /// <summary>
        /// Clears the recent list under a fixed key rather than the app name stored by SetResetEnv.
        /// </summary>
        public void ResetRecentFile()
        {
            if (m_bIsResetEnv == false)
                return;

            HslApp.ControlEngine.RecentManager.ClearRecentFileList("MelvaNor");
        }

        /// <summary>
        /// Opens the recent-info file stored by SetResetEnv and calls Clear with the stored app
        /// name and nulls for the next two arguments.
        /// </summary>
        public void ResetEnv()
        {
            if (m_bIsResetEnv == false)
                return;

            IniManager iniManager = new IniManager(m_strPathRecentInfo, false);
            iniManager.Clear(m_strResetAppName, null, null, false);
        }

        public void RegisterDRMModule()
        {
            HslAppProxy.GetInstance().RegisterDRMModule();
        }

        public IntPtr GetThemeThumbnail(string filePath)
        {
            return HslAppProxy.GetInstance().GetThemeThumbnail(filePath);
        }

        public string GetUserDesignFolderPath()
        {
            return HslAppProxy.GetInstance().GetUserDesignFolderPath();
        }
        #endregion
        #region  PRIVATE METHOD

        private void ClearFrame()
        {
            Frames.Clear();
        }

        /// <summary>
        /// Returns null for a null window or a missing list. A window with an owner is swapped for
        /// that owner before the search, so it resolves to the frame it belongs to.
        /// </summary>
        private HslFrame Get(FrameWindow frameWindow)
        {
            if (frameWindow == null)
                return null;

            if (Frames == null)
                return null;

            if (frameWindow.OwnerFrameRef != null)
                frameWindow = frameWindow.OwnerFrameRef;

            foreach (HslFrame hslFrame in Frames)
            {
                if (hslFrame.FrameWindow == frameWindow)
                    return hslFrame;
            }

            return null;
        }

        private void Add(HslFrame frame)
        {
            Frames.Add(frame);
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain the object. The frame engine must exist
        /// before its actor and updater factories are set and before the control engine site and
        /// edit extension start, because each of those lines reads FrameEngine. The WPF thread
        /// message hook is subscribed here.
        /// </summary>
        private HslApp()
        {
            Frames = new List<HslFrame>();

            m_bClearMemory = false;
            AppProperty = new HslAppProperty();
            FrameEngine = new HslFrameEngine();
            FrameEngine.ControlEngine.ActorManager.ActorFactory = new HslActorFactory();
            FrameEngine.ControlEngine.UpdaterManager.UpdaterFactory = new Hsl.Updater.HslUpdaterFactory();
            AppUnit = Unit.Create(914400);

            HslControlEngineSite.Instance.Engine = FrameEngine.ControlEngine;
            EditExt.Instance.Start(FrameEngine.ControlEngine, new OfficeEditExtSite(FrameEngine.ControlEngine));

            System.Windows.Interop.ComponentDispatcher.ThreadPreprocessMessage += new System.Windows.Interop.ThreadMessageEventHandler(ComponentDispatcher_ThreadPreprocessMessage);

            IsDefaultNewDocument = true;
            LastError = HslDef.FrameErrorType.No;
        }

        /// <summary>
        /// Paths the proxy does not treat as a Netffice protocol link come back unchanged, and null
        /// or empty input gives null. For a protocol link, code 1 returns the converted value.
        /// Codes 2 and 3 each pick their own message string and any other code a general failure
        /// string; a warning box is shown and pszFilePath is returned as the proxy left it. Callers
        /// skip the file when that result is null or empty.
        /// </summary>
        private string ConvertNetfficePath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return null;

            string pszFilePath = null;
            int errorCode = 0;

            if (HslApp.Instance.AppProxy.IsNetfficeProtocol(filePath))
            {
                string strMsg = "";
                errorCode = HslApp.Instance.AppProxy.ConvertNetfficeProtocolToUrl(filePath, ref pszFilePath);

                if (errorCode == 1)
                    return pszFilePath;
                else if (errorCode == 2)
                {
                    strMsg = HslApp.StringManager.GetString("IDS_NETFFICE_PROTOCOL_ACCOUNT_NOT_MATCH");
                }
                else if (errorCode == 3)
                {
                    strMsg = HslApp.StringManager.GetString("IDS_NETFFICE_PROTOCOL_CONVERTING_USER_CANCEL");
                }
                else
                {
                    strMsg = HslApp.StringManager.GetString("IDS_NETFFICE_PROTOCOL_CONVERTING_FAIL");
                }

                Talretec.Controls.MessageBox.Show(HslApp.ControlEngine, strMsg, HslApp.StringManager.GetString("IDS_TASKTITLE"), Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);
            }
            else
            {
                pszFilePath = filePath;
            }

            return pszFilePath;
        }

        #endregion
    }
}

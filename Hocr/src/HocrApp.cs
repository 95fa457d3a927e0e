/*
 * Holds the single application object that builds the main frame window, wires its events and
 * exposes the frame engine's managers through static shortcuts that all go through Instance.
 * CreateFrame stores the window in a static field, subscribes its handlers and shows the main
 * view. The Loaded handler then releases the frame mutex so that a second launch waiting on it can
 * forward its request. That request arrives as a UM_FILE_OPEN message whose parameter is a thread
 * ID, which is used to read the other launch's command line from shared memory. On close, the
 * handlers are unhooked, the conversion settings are saved and the OCR, Hocr and view managers are
 * disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Talretec;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Frame;
using Talretec.Util;


namespace Hocr
{
    sealed class HocrApp
    {
        /// <summary>
        /// Backing field for Instance; it is created on first access and then kept for the life of
        /// the process.
        /// </summary>
        static HocrApp s_Instance;

        /// <summary>
        /// Static, so every member shares the window, including the status bar getters, which call
        /// Find on it directly and so need CreateFrame to have run first.
        /// </summary>
        static FrameWindow s_FrameWindow;
        /// <summary>
        /// Each status bar widget below is looked up by control ID on first use and cached; if Find
        /// returns nothing or a different type, the field stays null and the next access searches
        /// again.
        /// </summary>
        Button statusBarFirstImageButton;
        StatusBar statusBarParents;
        Button statusBarPrevImageButton;
        Edit statusBarCurrentImageIndexEdit;
        Button statusBarNextImageButton;
        Button statusBarEndImageButton;
        Button statusBarZoomDlgButton;
        Slider statusBarZoomSlider;

        public FrameWindow FrameWindow
        {
            // The first read creates the frame; later reads return the same static window.
            get
            {
                if (null == s_FrameWindow)
                {
                    this.CreateFrame();
                }

                return s_FrameWindow;
            }
        }

        public FrameEngine FrameEngine { get; private set; }

        public Button StatusBarFirstImageButton
        {
            get
            {
                if (null == this.statusBarFirstImageButton)
                {
                    this.statusBarFirstImageButton = s_FrameWindow.Find("IDC_FirstImageButton", true) as Button;
                }

                return this.statusBarFirstImageButton;
            }
        }

        public StatusBar StatusBarParents
        {
            get
            {
                if (null == this.statusBarParents)
                {
                    this.statusBarParents = s_FrameWindow.Find("IDC_HocrStatusBar", true) as StatusBar;
                }

                return this.statusBarParents;
            }
        }

        public Button StatusBarPrevImageButton
        {
            get
            {
                if (null == this.statusBarPrevImageButton)
                {
                    this.statusBarPrevImageButton = s_FrameWindow.Find("IDC_PrevImageButton", true) as Button;
                }

                return this.statusBarPrevImageButton;
            }
        }

        public Edit StatusBarCurrentImageIndexEdit
        {
            get
            {
                if (null == this.statusBarCurrentImageIndexEdit)
                {
                    this.statusBarCurrentImageIndexEdit = s_FrameWindow.Find("IDC_CurrentImageIndex", true) as Edit;
                }

                return this.statusBarCurrentImageIndexEdit;
            }
        }

        public Button StatusBarNextImageButton
        {
            get
            {
                if (null == this.statusBarNextImageButton)
                {
                    this.statusBarNextImageButton = s_FrameWindow.Find("IDC_NextImageButton", true) as Button;
                }

                return this.statusBarNextImageButton;
            }
        }

        public Button StatusBarEndImageButton
        {
            get
            {
                if (null == this.statusBarEndImageButton)
                {
                    this.statusBarEndImageButton = s_FrameWindow.Find("IDC_EndImageButton", true) as Button;
                }

                return this.statusBarEndImageButton;
            }
        }

        public Button StatusBarZoomDlgButton
        {
            get
            {
                if (null == this.statusBarZoomDlgButton)
                {
                    this.statusBarZoomDlgButton = s_FrameWindow.Find("IDC_StatusBarZoomDlg", true) as Button;
                }

                return this.statusBarZoomDlgButton;
            }
        }

        public Slider StatusBarZoomSlider
        {
            get
            {
                if (null == this.statusBarZoomSlider)
                {
                    this.statusBarZoomSlider = s_FrameWindow.Find("IDC_StatusBarZoomSlider", true) as Slider;
                }

                return this.statusBarZoomSlider;
            }
        }

        /// <summary>
        /// Each static shortcut below reads Instance, so whichever is used first constructs HocrApp
        /// and its HocrFrameEngine.
        /// </summary>
        public static Talretec.Controls.Engine ControlEngine
        {
            get
            {
                return HocrApp.Instance.FrameEngine.ControlEngine;
            }
        }

        public static FrameManager FrameManager
        {
            get
            {
                return HocrApp.Instance.FrameEngine.FrameManager;
            }
        }

        public static StringManager StringManager
        {
            get
            {
                return HocrApp.Instance.FrameEngine.ControlEngine.StringManager;
            }
        }

        public static HocrRecentManager RecentManager
        {
            get
            {
                // The as cast yields null unless the recent manager is a HocrRecentManager, which
                // HocrFrameEngine installs.
                return HocrApp.Instance.FrameEngine.ControlEngine.RecentManager as HocrRecentManager;
            }
        }

        public static ContextMenuManager ContextMenuManager
        {
            get
            {
                return HocrApp.Instance.FrameEngine.ControlEngine.ContextMenuManager;
            }
        }

        /// <summary>
        /// The app's own folders (user data).
        /// </summary>
        public static HocrFilePath FilePath { get; } = new HocrFilePath();

        public static Talretec.Controls.Framework Framework
        {
            get
            {
                return HocrApp.Instance.FrameEngine.ControlEngine.Framework;
            }
        }

        static HocrApp()
        {
        }

        /// <summary>
        /// Private, so Instance is the only way to create the object; the frame engine built here
        /// supplies every manager the static properties return.
        /// </summary>
        HocrApp()
        {
            this.FrameEngine = new HocrFrameEngine();
        }

        public static HocrApp Instance
        {
            get
            {
                if (null == s_Instance)
                {
                    s_Instance = new HocrApp();
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// Only UM_FILE_OPEN is handled. A zero parameter means the other launch had no arguments
        /// and only brought this window forward, so 0 is passed on and nothing is opened.
        /// </summary>
        void s_FrameWindow_WindowMessageProc(object sender, WindowMessageEventArgs e)
        {
            if (e.Msg == HocrAppMain.UM_FILE_OPEN)    // Process messages.
            {
                this.OpenFromOtherInstance(e.IParam == IntPtr.Zero ? 0 : e.IParam.ToInt64());
            }
        }

        /// <summary>
        /// Runs once the frame has loaded. Releasing FrameMutex, which Run created owned in the
        /// first launch, unblocks a second launch waiting in Run, so its request arrives after the
        /// window is ready. If the release or dispose throws, the handler returns before hooking
        /// messages and adjusting the toolbox, menu bar and status bar.
        /// </summary>
        void s_FrameWindow_Loaded(object sender, EventArgs e)
        {
            try
            {
                if (null != HocrAppMain.FrameMutex)
                {
                    HocrAppMain.FrameMutex.ReleaseMutex();
                    HocrAppMain.FrameMutex.Dispose();
                    HocrAppMain.FrameMutex = null;
                }
            }
            catch (Exception)
            {
                return;
            }

            // Hooked here, after load, so forwarded file-open messages are handled from this point
            // on.
            s_FrameWindow.WindowMessageProc += new WindowMessageProcHandler(s_FrameWindow_WindowMessageProc);
            s_FrameWindow.ShowToolBoxTab("IDC_HocrToolBox");
            s_FrameWindow.MenuBar.GetNativeImpl().Margin = new Thickness(0, 0, 0, 1);

            this.StatusBarParents.GetNativeImpl().Height = 25;

            SetFrameCaption(null, null);
        }


        /// <summary>
        /// Undoes the subscriptions made in CreateFrame. The settings are saved before the managers
        /// are disposed, and DeleteHocrEngine runs last, after OcrManager's Dispose.
        /// </summary>
        void s_FrameWindow_Closed(object sender, EventArgs e)
        {
            if (null != s_FrameWindow)
            {
                s_FrameWindow.Drop -= new DragEventHandler(s_FrameWindow_Drop);
                s_FrameWindow.Loaded -= new FrameEventHandler(s_FrameWindow_Loaded);
                s_FrameWindow.Closed -= new FrameEventHandler(s_FrameWindow_Closed);
                s_FrameWindow.ToolBoxPanel.VisibilityChanged -= new EventHandler(ToolBoxPanel_VisibilityChanged);
                s_FrameWindow.KeyDown -= new KeyEventHandler(s_FrameWindow_KeyDown);
                s_FrameWindow.SizeChanged -= new SizeChangedEventHandler(s_FrameWindow_SizeChanged);
            }

            // The stored SavePath is replaced with the current one only if the key already exists;
            // a missing key is not added.
            if (OcrManager.Instance.ConvertSettings.ContainsKey("SavePath"))
            {
                OcrManager.Instance.ConvertSettings.Remove("SavePath");
                OcrManager.Instance.ConvertSettings.Add("SavePath", OcrManager.Instance.SavePath);
            }

            if (null != HocrApp.ControlEngine)
            {
                HocrApp.RecentManager.SaveConvertSettings(OcrManager.Instance.ConvertSettings);
            }

            OcrManager.Instance.Dispose();
            HocrManager.Instance.Dispose();
            Hocr.View.HocrViewManager.Instance.Dispose();

            OcrManager.Instance.DeleteHocrEngine();
        }

        void s_FrameWindow_Drop(object sender, DragEventArgs e)
        {
            // FileDrop data is a string array of paths. Any other payload gives null, and the drop
            // is ignored, as is an empty list; otherwise every dropped path goes to OpenImage
            // together.
            string[] dropedFileList = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (null == dropedFileList || 0 == dropedFileList.Length)
            {
                return;
            }

            HocrManager.Instance.OpenImage(dropedFileList);
        }

        private void ToolBoxPanel_VisibilityChanged(object sender, EventArgs e)
        {
            ToolBoxPanel panel = sender as ToolBoxPanel;
            if (null == panel)
            {
                return;
            }

            // Acts only when the panel becomes shown; hiding it triggers no update.
            if (Talretec.Foundation.Interface.AttrType.Visibility.Show == panel.VisibilityStatus)
            {
                Framework.Update(1024);
            }
        }

        void s_FrameWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Handled is set only when ProcessShortCut returns true, so keys that match no
            // shortcut keep routing normally.
            e.Handled = s_FrameWindow.ProcessShortCut(e, Talretec.Controls.ShortCutMode.Register, true) == true;
        }

        void s_FrameWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Skips the update when no image list is loaded, the current entry is null or the
            // view's scale is marked dirty; currentImageIndex must lie within imagePaths for the
            // indexing to succeed.
            if (null == OcrManager.Instance.imagePaths ||
                0 == OcrManager.Instance.imagePaths.Length ||
                null == OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex] ||
                true == Hocr.View.HocrViewManager.Instance.MainView.ImageView.IsScaleDirty)
            {
                return;
            }

            // The zoom controls change only when the scale is positive and DrawImage reports
            // success.
            if (0.0 < Hocr.View.HocrViewManager.Instance.ScaleX && true == Hocr.View.HocrViewManager.Instance.MainView.ImageView.DrawImage())
            {
                // ScaleX is shown as a rounded percent while the slider keeps the exact value: a
                // scale of 87.6 shows as 88% and sets the slider to 87.6.
                this.StatusBarZoomDlgButton.Caption = string.Format("{0}%", Math.Round(Hocr.View.HocrViewManager.Instance.ScaleX));
                this.StatusBarZoomSlider.Cur = Hocr.View.HocrViewManager.Instance.ScaleX;
            }
        }

        /// <summary>
        /// Registered by RegisterEvent for the control IDC_SelectLanguage; when that combo loads,
        /// the OCR manager fills it with its languages.
        /// </summary>
        private static void selectLanguage_Loaded(object sender, EventArgs eventArgs)
        {
            Combo combo = sender as Combo;
            OcrManager.Instance.InitLanguageCombo(HocrApp.ControlEngine, combo);
        }

        /// <summary>
        /// Handlers are attached and the view is assigned before Show, so the Loaded event and the
        /// first drops, keys and resizes reach them. The close handler is passed to CreateFrame
        /// itself and is unhooked again in s_FrameWindow_Closed.
        /// </summary>
        public void CreateFrame()
        {
            s_FrameWindow = FrameManager.CreateFrame(new FrameEventHandler(s_FrameWindow_Closed), false, true, true, true);
            s_FrameWindow.AllowDrop = true;
            s_FrameWindow.Drop += s_FrameWindow_Drop;
            s_FrameWindow.Loaded += new FrameEventHandler(s_FrameWindow_Loaded);

            s_FrameWindow.ToolBoxPanel.VisibilityChanged += ToolBoxPanel_VisibilityChanged;
            s_FrameWindow.KeyDown += new KeyEventHandler(this.s_FrameWindow_KeyDown);
            s_FrameWindow.SizeChanged += new SizeChangedEventHandler(this.s_FrameWindow_SizeChanged);
            this.RegisterEvent();

            s_FrameWindow.View = Hocr.View.HocrViewManager.Instance.MainView;

            s_FrameWindow.Show();


            // If the save path can't be set up, the frame stays open but the navigation buttons
            // keep their default padding.
            if (true != HocrManager.Instance.InitSavePath())
            {
                return;
            }

            this.StatusBarFirstImageButton.Padding = new Thickness(-5, 0, 0, 0);
            this.StatusBarPrevImageButton.Padding = new Thickness(-5, 0, 0, 0);
            this.StatusBarNextImageButton.Padding = new Thickness(-5, 0, 0, 0);
            this.StatusBarEndImageButton.Padding = new Thickness(-5, 0, 0, 0);
        }

        /// <summary>
        /// Sets the app title and the title bar caption. With both arguments, such as "scan.png"
        /// and "C:\img", both become "scan.png [C:\img] - " followed by the IDS_TaskTitle string.
        /// If either argument is null, the app title is IDS_TaskTitle and the title bar shows
        /// IDS_AppName.
        /// </summary>
        public void SetFrameCaption(string fileName, string directoryPath)
        {
            string caption = null;
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

            if (null != fileName && null != directoryPath)
            {
                strBuilder.Clear();
                strBuilder.AppendFormat("{0} [{1}]", fileName, directoryPath);
                string fileNameAndDirPath = strBuilder.ToString();

                strBuilder.Clear();
                strBuilder.AppendFormat("{0} - {1}", fileNameAndDirPath, StringManager.GetString("IDS_AppName", false));

                strBuilder.Clear();
                strBuilder.AppendFormat("{0} - {1}", fileNameAndDirPath, StringManager.GetString("IDS_TaskTitle", false));

                caption = strBuilder.ToString();
            }
            else
            {
                caption = StringManager.GetString("IDS_TaskTitle", false);

                strBuilder.Clear();
                strBuilder.Append(StringManager.GetString("IDS_AppName", false));
            }

            s_FrameWindow.AppTitle = caption;
            s_FrameWindow.TitleBar.Caption = strBuilder.ToString();
        }

        /// <summary>
        /// Opens the file that a second launch passed on. threadId keys the shared-memory block
        /// that launch wrote in Run; 0 or an empty result opens nothing. Only the first stored
        /// argument is used, so a launch with several files forwards just one.
        /// </summary>
        private void OpenFromOtherInstance(long threadId)
        {
            if (0 != threadId)
            {
                string[] commandline = Talretec.Util.OSUtil.ReadOpenMemoryMappedFile(HocrAppMain.AppName, HocrAppMain.VersionName, threadId);
                if (null == commandline || 1 > commandline.Length)
                {
                    return;
                }

                string[] imagePath = new string[1];
                // The other launch already made an existing file's path absolute against its own
                // working directory, so GetFullPath leaves such a path unchanged.
                imagePath[0] = Path.GetFullPath(commandline[0]);
                HocrManager.Instance.OpenImage(imagePath);
            }
        }

        private void RegisterEvent()
        {
            FrameManager.RegisterEventHandler("IDC_SelectLanguage", "Loaded", selectLanguage_Loaded);
        }
    }
}

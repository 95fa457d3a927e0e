/*
 * Defines the update flags, line mode and script zoom constants shared with the updaters, together
 * with the modal window that hosts the equation view. The constructor only creates and configures
 * the frame window. The real setup happens in OnLoaded: it registers this object as the proxy's
 * frame site and asks the proxy to create its native frame. It then builds the view, loads the
 * toolbars, finds the macro list, script combo, floating toolbar and auto-complete check, and
 * restores saved settings. While the window is open, its events show, hide and pin the floating
 * toolbar near the bottom-right corner. Closing asks the proxy whether to proceed and saves
 * settings if so; Dispose detaches the handlers.
 */
using System;

using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using EqMacro;

using Talretec.Office.Controls.Widgets;
using EqAppModule;
using Talretec.Controls;

using System.Windows.Input;

namespace EqEditor
{
    class EqEditorUpdateFlag
    {
        /// <summary>
        /// Init (-1) is the flag the updaters treat as an initial fill; EqFontColorUpdater also
        /// reacts to OnColorChanged.
        /// </summary>
        public const int Init = -1;
        public const int OnLineModeChanged = 1;
        public const int OnColorChanged = 2;
        public const int OnMacroListChanged = 3;
        public const int OnEditModeChanged = 4;
        public const int OnScriptZoomChanged = 5;
    }

    class LineMode
    {
        public const int LineModeChar = 0;
        public const int LineModeLine = 1;
    }

    /// <summary>
    /// Inclusive bounds for the script edit zoom ratio; EqRecentManager reads and writes the value
    /// only when it lies between 100 and 500.
    /// </summary>
    class ScriptZoomRatio
    {
        public const int Min = 100;
        public const int Max = 500;
    }

    #region EqEditorFrame

    public class EqEditorFrame : IEqFrameSiteCli, IDisposable
    {
        public FrameWindow frameWindow { get; private set; }
        FloatingToolBar floatingToolBar;
        Check CheckAutoComplete { get; set; }

        List MacroList;
        IncSearchCombo ScriptCombo;

        /// <summary>
        /// Applied as the native window's minimum height and width in the constructor.
        /// </summary>
        const int minimunWindowHeight = 400;
        const int minimunWindowWidth = 1000;

        /// <summary>
        /// Resolved through the application singleton on each use, so it is valid only while the
        /// engine exists.
        /// </summary>
        EqRecentManager recentManager { get { return EqEditorApp.Instance.RecentManager; } }

        public global::EqEditor.View.EqEditorView EqView { get; private set; }

        /// <summary>
        /// Kept from the constructor so OnLoaded can pick the floating toolbar by testing bit 16.
        /// </summary>
        int appMode = 0;

        #region Constructor

        public EqEditorFrame(IntPtr ownerHandle, int appMode)
        {
            // Every handler attached here is detached again in UnregisterEvent.
            frameWindow = EqEditorApp.Instance.Engine.FrameManager.CreateFrame(null, false, true, true, true);
            frameWindow.Loaded += OnLoaded;
            frameWindow.Closing += OnClosing;
            frameWindow.KeyDown += OnKeyDown;
            frameWindow.LocationChanged += OnLocationChanged;
            frameWindow.SizeChanged += OnSizeChanged;
            frameWindow.Activated += OnActivated;
            frameWindow.AlreadyActivated += OnAlreadyActivated;
            frameWindow.Deactivated += OnDeactivated;
            frameWindow.StateChanged += OnStateChanged;
            frameWindow.FocusedOnEditingView += new System.Windows.RoutedEventHandler(OnFocusedOnEditingView);

            frameWindow.GetNativeImpl().MinHeight = minimunWindowHeight;
            frameWindow.GetNativeImpl().MinWidth = minimunWindowWidth;

            (frameWindow.GetNativeImpl() as System.Windows.Window).ShowInTaskbar = false;

            // The window is kept off the taskbar and owned by the caller's native window handle.
            frameWindow.SetOwnerFromHandle(ownerHandle);

            // These widgets are found only in OnLoaded, so they stay null until then, and every
            // method that uses them checks for null first.
            MacroList = null;
            CheckAutoComplete = null;
            ScriptCombo = null;

            this.appMode = appMode;
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
        }

        #region Dispose

        bool disposed = false;

        /// <summary>
        /// The disposed flag makes a second call do nothing. Handlers are detached first, while the
        /// widget references are still set. The view is then disposed, and the window and widget
        /// references are dropped.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                UnregisterEvent();

                if (EqView != null)
                {
                    EqView.Dispose();
                    EqView = null;
                }

                frameWindow = null;

                MacroList = null;
                CheckAutoComplete = null;
                ScriptCombo = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Each removal is guarded because the widgets are found only in OnLoaded, and any of them
        /// may be absent.
        /// </summary>
        void UnregisterEvent()
        {
            if (frameWindow != null)
            {
                frameWindow.Loaded -= OnLoaded;
                frameWindow.Closing -= OnClosing;
                frameWindow.KeyDown -= OnKeyDown;
                frameWindow.LocationChanged -= OnLocationChanged;
                frameWindow.SizeChanged -= OnSizeChanged;
                frameWindow.Activated -= OnActivated;
                frameWindow.AlreadyActivated -= OnAlreadyActivated;
                frameWindow.Deactivated -= OnDeactivated;
                frameWindow.StateChanged -= OnStateChanged;
                // Removing a newly built delegate works because C# delegates with the same target
                // and method compare equal.
                frameWindow.FocusedOnEditingView -= new System.Windows.RoutedEventHandler(OnFocusedOnEditingView);
            }

            if (MacroList != null)
                MacroList.ExecuteContextMenu -= OnExecuteContextMenu;

            if (CheckAutoComplete != null)
                CheckAutoComplete.Commanding -= OnCheckAutoComplete;

            if (ScriptCombo != null)
                ScriptCombo.GotKeyboardFocus -= new System.Windows.Input.KeyboardFocusChangedEventHandler(OnScriptComboGotKeyboardFocus);
        }
        #endregion

        #region Methods
        public void ShowDialog()
        {
            if (frameWindow != null)
                frameWindow.ShowDialog();
        }

        public void ExitFrame()
        {
            if (frameWindow != null)
                frameWindow.Close();
        }

        /// <summary>
        /// Returns false when the check was never found; AddAutoCompleteValue then saves "False".
        /// </summary>
        public bool IsCheckedAutoComplete()
        {
            if (CheckAutoComplete != null)
                return CheckAutoComplete.IsChecked.Value;

            return false;
        }

        /// <summary>
        /// Refreshes only the floating toolbar, using the script zoom flag.
        /// </summary>
        public void OnChangedScriptZoom()
        {
            if (floatingToolBar != null)
                floatingToolBar.Update(EqEditorUpdateFlag.OnScriptZoomChanged);
        }

        public void OnChangedEditMode()
        {
            if (frameWindow != null)
            {
                frameWindow.Update(EqEditorUpdateFlag.OnEditModeChanged);
            }
        }

        public void SetFocus2ScriptCombo()
        {
            if (ScriptCombo != null)
                ScriptCombo.Focus();
        }
        #endregion

        #region Tool methods
        /// <summary>
        /// Finds toolbar IDC_EQEdit1 and assigns fixed shortcuts to eight of its buttons. A missing
        /// window, panel or toolbar ends the method, and a missing button skips only that button.
        /// </summary>
        void InitGroupButtonShortCut()
        {
            if (frameWindow == null)
                return;

            var toolBarPanel = frameWindow.ToolBarPanel;
            if (toolBarPanel == null)
                return;

            var EQEdit1 = toolBarPanel.Find("IDC_EQEdit1", true) as ToolBar;

            if (EQEdit1 == null)
                return;

            Button button = EQEdit1.Find("IDC_EqSubSupButton", true) as Button;

            if (button != null)
                button.Shortcut = "Shift+-";

            button = EQEdit1.Find("IDC_EqDecoratorButton", true) as Button;

            if (button != null)
                button.Shortcut = "Ctrl+D";

            button = EQEdit1.Find("IDC_EqSumButton", true) as Button;

            if (button != null)
                button.Shortcut = "Ctrl+S";

            button = EQEdit1.Find("IDC_EqIntegralButton", true) as Button;

            if (button != null)
                button.Shortcut = "Ctrl+I";

            button = EQEdit1.Find("IDC_EqLimButton", true) as Button;

            if (button != null)
                button.Shortcut = "Ctrl+L";

            button = EQEdit1.Find("IDC_EqRelButton", true) as Button;

            if (button != null)
                button.Shortcut = "Ctrl+E";

            button = EQEdit1.Find("IDC_EqParenButton", true) as Button;

            if (button != null)
                button.Shortcut = "Ctrl+9";

            button = EQEdit1.Find("IDC_EqMatrixButton", true) as Button;

            if (button != null)
                button.Shortcut = "Ctrl+M";
        }
        /// <summary>
        /// Restores saved settings in two stages. Font colour, size and name are applied only when
        /// the proxy reports no modification. Zoom, combo index, caret mode, auto-complete and
        /// divider position are always applied. A Get call that returns false, because the value is
        /// missing or out of range, leaves the proxy's own value in place.
        /// </summary>
        void InitFrameInfo()
        {
            if (!EqEditorApp.Instance.AppProxy.IsModified())
            {
                ColorInfo colorInfo = null;
                int size = 0;
                string name = "";

                if (recentManager.GetAppliedColor(ref colorInfo))
                    EqEditorApp.Instance.AppProxy.OnTextColorChanged(colorInfo.Argb);

                if (recentManager.GetFontSize(ref size))
                    EqEditorApp.Instance.AppProxy.OnSelFontSizeCombo(size);

                if (recentManager.GetFontName(ref name))
                    EqEditorApp.Instance.AppProxy.SetFontName(name);
            }

            {
                int zoomRatio = 0;
                int zoomComboIndex = 0;
                int caretPos = 0;
                int dividerPos = 0;

                if (recentManager.GetScriptEditZoomRatio(ref zoomRatio))
                    EqEditorApp.Instance.AppProxy.SetScriptZoomRatio(zoomRatio);

                if (recentManager.GetZoomComboIndex(ref zoomComboIndex))
                    EqEditorApp.Instance.AppProxy.OnSelZoomRatioCombo(zoomComboIndex);

                // The return value is ignored; with nothing saved, caretPos stays 0 and 0 is still
                // sent to the proxy.
                recentManager.GetEditMode(ref caretPos);
                EqEditorApp.Instance.AppProxy.SetCaretPos(caretPos);

                if (CheckAutoComplete != null)
                {
                    // GetAutoCompleteValue defaults to true, so auto-complete starts on when
                    // nothing valid is saved.
                    CheckAutoComplete.IsChecked = recentManager.GetAutoCompleteValue();
                    EqEditorApp.Instance.AppProxy.EnableAutoComplete(CheckAutoComplete.IsChecked.Value);
                }

                if (recentManager.GetDividerPosRatio(ref dividerPos))
                    EqEditorApp.Instance.AppProxy.SetDividerPosRatio(dividerPos);
            }

            // Runs last, after every restored value has reached the proxy.
            EqEditorApp.Instance.AppProxy.CopyInitDataSet();
        }

        /// <summary>
        /// Font colour, size and name are saved only when the proxy's GetResult is true; the other
        /// settings are saved on every close. Each Add call writes only values inside the range its
        /// matching Get accepts.
        /// </summary>
        void SaveFrameInfo()
        {
            if (EqEditorApp.Instance.AppProxy.GetResult())
            {
                recentManager.AddAppliedColor();
                recentManager.AddFontSize();
                recentManager.AddFontName();
            }

            recentManager.AddScriptEditZoomRatio();
            recentManager.AddZoomComboIndex();

            recentManager.AddDividerPosRatio();

            recentManager.AddAutoCompleteValue();

            recentManager.AddEditMode();
        }

        /// <summary>
        /// Places the floating toolbar 30 units in from the window's right and bottom edges. For
        /// example, with the window's right edge at 1200, bottom at 800 and a 300×60 toolbar, it
        /// moves to (870, 710). Nothing happens without a toolbar or engine, or when the toolbar's
        /// rect is empty.
        /// </summary>
        void MoveFloatingToolBar()
        {
            if (floatingToolBar == null)
                return;

            if (EqEditorApp.Instance.Engine == null)
                return;

            System.Windows.Rect floatingToolBarRect = floatingToolBar.GetRect();

            if (floatingToolBarRect.IsEmpty)
                return;

            System.Windows.Rect windowRect = CoordinateUtil.GetWindowRect(frameWindow.GetNativeImpl() as System.Windows.Window);

            System.Windows.Point location = new System.Windows.Point(
                    (double)((double)windowRect.Right - (double)floatingToolBarRect.Width - 30.0),
                    (double)((double)windowRect.Bottom - (double)floatingToolBarRect.Height - 30.0));

            // Coordinates are truncated to whole numbers.
            floatingToolBar.Move((int)location.X, (int)location.Y);
        }
        #endregion

        #region Events
        void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Marks the key handled only when the frame matches it to a shortcut, so other keys
            // keep routing.
            e.Handled = frameWindow.ProcessShortCut(e, ShortCutMode.Default, true) != null;
        }

        /// <summary>
        /// Activation shows and repositions the toolbar unless the window is minimized;
        /// AlreadyActivated does the same.
        /// </summary>
        void OnActivated(object sender, EventArgs e)
        {
            if (floatingToolBar != null && frameWindow.WindowState != System.Windows.WindowState.Minimized)
            {
                floatingToolBar.Show();
                MoveFloatingToolBar();
            }
        }

        void OnAlreadyActivated(object sender, EventArgs e)
        {
            if (floatingToolBar != null && frameWindow.WindowState != System.Windows.WindowState.Minimized)
            {
                floatingToolBar.Show();
                MoveFloatingToolBar();
            }
        }

        /// <summary>
        /// The toolbar is hidden whenever the window loses activation.
        /// </summary>
        void OnDeactivated(object sender, EventArgs e)
        {
            if (floatingToolBar != null)
                floatingToolBar.Hide();
        }

        /// <summary>
        /// Leaving the minimized state only shows the toolbar; it is not moved here.
        /// </summary>
        void OnStateChanged(object sender, EventArgs e)
        {
            if (frameWindow.WindowState != System.Windows.WindowState.Minimized)
            {
                if (floatingToolBar != null)
                    floatingToolBar.Show();
            }
        }

        void OnLocationChanged(object sender, EventArgs e)
        {
            MoveFloatingToolBar();

            // After repositioning, a fixed command code is sent to the proxy on every move.
            EqEditorApp.Instance.AppProxy.SendCommandMessage(33792);
        }

        void OnSizeChanged(object sender, EventArgs e)
        {
            MoveFloatingToolBar();
        }

        void OnFocusedOnEditingView(object sender, System.Windows.RoutedEventArgs e)
        {
            EqView.FocusViewHost();
        }

        void OnLoaded(object sender, EventArgs e)
        {
            // The frame site is registered before CreateFrame. If CreateFrame returns false, none
            // of the setup below runs, and every widget field stays null.
            EqEditorApp.Instance.AppProxy.SetFrameSiteCli(this);

            if (EqEditorApp.Instance.AppProxy.CreateFrame(frameWindow.GetWindowHandle(true)))
            {
                EqView = new global::EqEditor.View.EqEditorView();
                frameWindow.View = EqView;

                // Toolbars are loaded before the shortcut setup and widget lookups that follow,
                // which search them.
                frameWindow.ToolBarPanel.LoadCurrent();

                InitGroupButtonShortCut();


                MacroList = frameWindow.Find("IDC_CustomCummandList", true) as List;
                if (MacroList != null)
                {
                    MacroList.ExecuteContextMenu += new EventHandler(OnExecuteContextMenu);
                }

                ScriptCombo = frameWindow.Find("IDC_EqScriptCombo", true) as IncSearchCombo;

                if (ScriptCombo != null)
                {
                    ScriptCombo.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(OnScriptComboGotKeyboardFocus);
                    ScriptCombo.MaxLength = 20;
                }

                // The same bit 16 test used in InitInstance picks which floating toolbar element
                // to look up.
                if (Convert.ToBoolean(appMode & 16))
                {
                    floatingToolBar = frameWindow.Find("IDC_EqFloatingToolBar_for_ActiveX", false) as FloatingToolBar;
                }
                else
                {
                    floatingToolBar = frameWindow.Find("IDC_EqFloatingToolBar", false) as FloatingToolBar;
                }

                if (floatingToolBar != null)
                {
                    // The auto-complete check is looked for only inside the floating toolbar, so
                    // without that toolbar it stays null.
                    CheckAutoComplete = (Check)floatingToolBar.Find("IDC_EqScriptAutoComplete", true);
                    if (CheckAutoComplete != null)
                    {
                        CheckAutoComplete.Commanding += new EventHandler(OnCheckAutoComplete);
                    }

                    floatingToolBar.TitleVisibility = false;
                    floatingToolBar.IsOpen = true;

                    MoveFloatingToolBar();
                }

                // Runs after CheckAutoComplete is found, so its saved state can be applied.
                InitFrameInfo();
            }
        }

        void OnScriptComboGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Switches the input language to en-US every time the script combo gains keyboard
            // focus.
            if (ScriptCombo != null)
                ScriptCombo.SetInputLanguage(new System.Globalization.CultureInfo("en-US"));
        }

        /// <summary>
        /// The proxy decides: true saves settings and lets the close proceed, and false cancels it
        /// so the window stays open.
        /// </summary>
        void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (EqEditorApp.Instance.AppProxy.OnClose())
            {
                SaveFrameInfo();
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Opens the IDC_MacroListMenu context menu for the macro list.
        /// </summary>
        void OnExecuteContextMenu(object sender, EventArgs e)
        {
            if (MacroList != null)
                EqEditorApp.Instance.Engine.ControlEngine.ContextMenuManager
                    .Open("IDC_MacroListMenu", MacroList, MacroList, false);
        }

        #endregion

        /// <summary>
        /// Forwards the new checked state to the proxy on each toggle.
        /// </summary>
        void OnCheckAutoComplete(object sender, EventArgs e)
        {
            bool? isChecked = CheckAutoComplete.IsChecked;
            EqEditorApp.Instance.AppProxy.EnableAutoComplete(isChecked.Value);
        }
    }
    #endregion
}

/*
 * Gives a hosted application one object for shared UI services: skin resource lookups, message
 * boxes, toasts, tooltips, progress dialogs, context menus, smart tags, OLE frame state and stored
 * options. Each service is forwarded to a manager on the Engine or to the engine's current frame.
 * Init must run before most members, because nearly all of them dereference Engine; InitOptionInfo
 * lets option reads work before an engine exists. State shared across calls lives per instance:
 * one DispatcherTimer reused by every tooltip request, the open progress dialogs keyed by id, the
 * nested dispatcher frame of a tracked popup menu, and the splash hide and restore delegates used
 * around message boxes. Virtual members with empty or fixed answers are defaults that a derived
 * framework replaces, and returning a null lease keeps the object reachable from other application
 * domains.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Native;
using Talretec.Util;
using Talretec.Foundation.Interface;

namespace Talretec.Controls
{
    /// <summary>
    /// Framework is an base class for user application
    /// </summary>
    public class Framework : MarshalByRefObject
    {
        #region constant type
        /// <summary>
        /// Message box type flags are packed into one int: the low four bits pick the button set
        /// and the next four bits pick the icon. Callers OR one value from each group, e.g.
        /// MB_YESNO | MB_ICONQUESTION is 0x24, which GetButtonStyle reads as 4 (yes/no) and
        /// GetIconStyle as 0x20 (question).
        /// </summary>
        public const int MB_OK                      = 0x00000000;
        public const int MB_OKCANCEL                = 0x00000001;
        public const int MB_ABORTRETRYIGNORE        = 0x00000002;
        public const int MB_YESNOCANCEL             = 0x00000003;
        public const int MB_YESNO                   = 0x00000004;
        public const int MB_RETRYCANCEL             = 0x00000005;

        /// <summary>
        /// Value 6 is the next free code in the button nibble and maps to the yes/no/all/cancel
        /// style; ShowMessageBox turns its extra answer into IDALL.
        /// </summary>
        public const int MB_YESNOALLCANCEL          = 0x00000006;

        public const int MB_ICONERROR               = 0x00000010;
        public const int MB_ICONQUESTION            = 0x00000020;
        public const int MB_ICONWARNING             = 0x00000030;
        public const int MB_ICONINFORMATION         = 0x00000040;

        /// <summary>
        /// Return codes of ShowMessageBox and all its wrappers. ShowMessageBox maps each
        /// MessageBox.Result onto one of these, and any result it does not list becomes IDCANCEL.
        /// </summary>
        public const int IDOK                       = 1;
        public const int IDCANCEL                   = 2;
        public const int IDABORT                    = 3;
        public const int IDRETRY                    = 4;
        public const int IDIGNORE                   = 5;
        public const int IDYES                      = 6;
        public const int IDNO                       = 7;
        public const int IDALL                      = 8;

        public const string MelteVanStandard      = "9";
        public const string MelteVanPremium       = "10";

        /// <summary>
        /// The numeric values are the int category argument of GetManagingFolder, which casts each
        /// member back to int in its switch, so reordering members changes which folder a given
        /// number selects.
        /// </summary>
        public enum AssetCategory : int
        {
            HWP_FORM                            = 0,
            HCELL_FORM                          = 1,
            HWORD_FORM                          = 2,
            MELVANOR_FORM                          = 3,
            CLIPART                             = 4,
            DRAW_ART                            = 5,
            FONT                                = 6,
            HWP_FONT                            = 7,
            UTILITY                             = 8,
        }

      
        #endregion
        

        #region Splash Delegate

        /// <summary>
        /// These callbacks let the host hide its splash window while a modal message box is up and
        /// bring it back afterwards.
        /// </summary>
        public delegate void AppSplashHideDelegate();
        public delegate void AppSplashRestoreDelegate();

        private AppSplashHideDelegate appSplashHide;
        private AppSplashRestoreDelegate appSplashRestore;

        public AppSplashHideDelegate AppSplashHide { get { return appSplashHide; } }
        public AppSplashRestoreDelegate AppSplashRestore { get { return appSplashRestore; } }

        /// <summary>
        /// Both delegates are stored together. ShowMessageBox invokes them only when both are
        /// non-null, so registering just one of them has no effect there.
        /// </summary>
        public void SettingAppSplashDelegate(AppSplashHideDelegate hide, AppSplashRestoreDelegate restore)
        {
            appSplashHide = hide;
            appSplashRestore = restore;
        }

        /// <summary>
        /// Clears both callbacks so later message boxes no longer touch the splash window.
        /// </summary>
        public void RemoveAppSplashDelegate()
        {
            appSplashHide = null;
            appSplashRestore = null;
        }
        
        public bool SplashChanged
        { get; set; }

        #endregion

        #region MarshalByRefObject
        /// <summary>
        /// A null lifetime lease means remoting never expires this object, so a proxy held in
        /// another application domain stays usable for as long as the domain lives.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #endregion

        #region Is member
        /// <summary>
        /// Set only by Init and null until then; most members below dereference it without a check.
        /// </summary>
        protected Engine Engine
        { get; private set; }
        /// <summary>
        /// Option store behind GetOption, SetOption and their relatives. It is assigned by Init or
        /// InitOptionInfo, and those members throw a NullReferenceException if neither has run.
        /// </summary>
        private IniManager OptionInfo
        { get; set; }

        /// <summary>
        /// initial
        /// </summary>
        public Framework()
        {
            // Only the progress table and the tooltip timer are created here. Engine and
            // OptionInfo wait for Init, so the object can be built before an engine exists.
            progressDlgs = new Dictionary<int, ProgressDlg>();
            toolTipTimer = new DispatcherTimer();
        }
        /// <summary>
        /// Binds the framework to its engine and opens the user's option file, seeding it from the
        /// default file on first run. An existing user file is left untouched, and nothing is
        /// copied when the default file is missing.
        /// </summary>
        public void Init(Engine engine)
        {
            this.Engine = engine;

            // OptionInfo.xml 파일이 없으면 Default_OptionInfo.xml을 복사
            if (File.Exists(Engine.PathManager.OptionInfoPath) == false &&
                File.Exists(Engine.PathManager.DefaultOptionInfoPath) == true)
            {
                // The target folder may not exist on first run, so it is created before File.Copy,
                // which would otherwise throw for a missing directory.
                string path = Path.GetDirectoryName(Engine.PathManager.OptionInfoPath);
                if (Directory.Exists(path) == false) Directory.CreateDirectory(path);
                File.Copy(Engine.PathManager.DefaultOptionInfoPath, Engine.PathManager.OptionInfoPath);
            }

            // The manager is opened on the user path even when neither file existed, so later
            // reads go to whatever that path holds.
            OptionInfo = new IniManager(Engine.PathManager.OptionInfoPath, true);
        }

        /// <summary>
        /// Opens the user's options of a version without an engine (read before the frame exists).
        /// </summary>
        public void InitOptionInfo(string versionName)
        {
            // The path is built by plain concatenation, e.g. versionName "V1" gives AppDataUserDir
            // + "Common\V1\optionInfo.xml", with no separator inserted after AppDataUserDir.
            // Engine is not touched, so this works before Init.
            OptionInfo = new IniManager(string.Format(@"{0}Common\{1}\optionInfo.xml", PathManager.AppDataUserDir, versionName), true);
        }

        #endregion
        /// <summary>
        /// XAML Resouce에서 스트링 추출
        /// </summary>
        /// <param name="key">스트링KEY</param>
        /// <returns>리턴 스트링</returns>
        public virtual string GetString(string key)
        {            
            // Delegates to the engine's string manager and throws if Init has not set Engine.
            return Engine.StringManager.GetString(key);
        }
        /// <summary>
        /// XAML Resouce에서 이미지 패스명 리턴
        /// </summary>
        /// <param name="key">이미지 KEY</param>
        /// <returns>리턴 스트링</returns>
        public virtual string GetPathName(string key)
        {
            // The base framework has no image paths and returns an empty string; a derived
            // framework may override this.
            return "";
        }

        /// <summary>
        /// support Image external
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public virtual IntPtr GetBitmap(string path)
        {
            // The base framework supplies no bitmap and returns a null handle.
            return IntPtr.Zero;
        }
        /// <summary>
        /// support Image external
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual System.Windows.Media.Color GetColor(string key)
        {
            // A missing key yields opaque black (alpha 0xFF, RGB 0) rather than an exception.
            if (Engine.SkinManager.Dic.Contains(key) == false)
            {
                return System.Windows.Media.Color.FromArgb(0xFF, 0, 0, 0);
            }
             
            System.Windows.Media.Color color;
            // A color skin entry may be stored as a SolidColorBrush or as a bare Color. A brush is
            // unwrapped to its Color; anything else is cast directly, and the cast throws
            // InvalidCastException if the entry is neither.
            if (Engine.SkinManager.Dic[key] is SolidColorBrush)
            {
                color = ((SolidColorBrush)Engine.SkinManager.Dic[key]).Color;
            }
            else
            {
                color = (Color)Engine.SkinManager.Dic[key];
            }
            return color;
        }

        /// <summary>
        /// get background color
        /// </summary>
        /// <returns></returns>
        public Color GetListBackgroundColor()
        {
            // Uses the same black fallback as GetColor for the key "B1", but this entry is cast
            // straight to Color, so a brush stored under "B1" throws instead of being unwrapped.
            if (Engine.SkinManager.Dic.Contains("B1") == false)
            {
                return System.Windows.Media.Color.FromArgb(0xFF, 0, 0, 0);
            }                       
            return (Color)Engine.SkinManager.Dic["B1"];
        }

        /// <summary>
        /// Retrieves the value of the Margin property. 
        /// This function will be removed. use GetThickness
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public System.Windows.Thickness GetMargin(string key)
        {
            // Margin, padding and thickness all read the same kind of Thickness entry, so both
            // wrappers just call GetThickness.
            return GetThickness(key);
        }
        /// <summary>
        /// Retrieves the value of the Padding property. 
        /// This function will be removed. use GetThickness
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public System.Windows.Thickness GetPadding(string key)
        {
            return GetThickness(key);
        }
        /// <summary>
        /// Retrieves the value of the Thickness property. 
        /// equals with Margin and Padding
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public System.Windows.Thickness GetThickness(string key)
        {
            // A missing key gives a zero Thickness; a present value must be a Thickness or the
            // cast throws.
            if (Engine.SkinManager.Dic.Contains(key) == false)
            {
                return new System.Windows.Thickness(0.0, 0.0, 0.0, 0.0);
            }
            return (System.Windows.Thickness)Engine.SkinManager.Dic[key];            
        }
        /// <summary>
        /// Retrieves the value of the Radius(CornerRadius) property. 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public System.Windows.CornerRadius GetCornerRadius(string key)
        {
            // A missing key gives a zero CornerRadius; a present value must be stored as a
            // CornerRadius.
            if (Engine.SkinManager.Dic.Contains(key) == false)
            {
                return new System.Windows.CornerRadius(0.0, 0.0, 0.0, 0.0);
            }
            return (System.Windows.CornerRadius)Engine.SkinManager.Dic[key];
        }
        /// <summary>
        /// Retrieves the value of the Opacity property. 
        /// This function will be removed. use GetDouble
        /// </summary>
        /// <returns></returns>
        public double GetOpacity(string key)
        {
            return GetDouble(key);
        }

        public double GetDouble(string key)
        {
            // A missing key gives 0.0, which for an opacity key means fully transparent. The
            // unboxing cast needs a boxed double, so an entry stored as an integer throws.
            if (Engine.SkinManager.Dic.Contains(key) == false)
            {
                return 0.0;
            }
            
            return (double)Engine.SkinManager.Dic[key];
        }

        /// <summary>
        /// Font names and image paths are plain string skin entries, so both are read through
        /// GetSkinString.
        /// </summary>
        public string GetFontName(string key)
        {
            return GetSkinString(key);
        }
        public string GetImagePathName(string key)
        {
            return GetSkinString(key);
        }
        public string GetSkinString(string key)
        {
            // A missing key gives an empty string; a present entry must be a string or the cast
            // throws.
            if (Engine.SkinManager.Dic.Contains(key) == false)
            {
                return "";
            }

            return (string)Engine.SkinManager.Dic[key];
        }


        /// <summary>
        /// Every Error, Warning, Info and key-based wrapper ends here. The int result uses the ID
        /// constants above, and type carries the packed button and icon flags.
        /// </summary>
        public int ShowMessageBox(string msg, string title = "", int type = 0, IntPtr? owner = null, int autoCloseSecond = 0, string dontAgainKey = "")
        {
            // A null or empty title falls back to the application name.
            if (string.IsNullOrEmpty(title))
            {
                title = Engine.StringManager.AppName;
            }
            // spilt
            string[] action = null;
            string[] splitTag = new string[] { "\t" };
            // Tab characters split the text into the message and extra action labels, e.g.
            // "Save?\tOpen\tSkip" becomes the message "Save?" with the actions "Open" and "Skip".
            // Empty pieces are dropped, so "\tOpen" yields a single piece and the original text is
            // shown unchanged with no actions.
            string[] msgList = msg.Split(splitTag, StringSplitOptions.RemoveEmptyEntries);
            // With only one piece, action stays null and is passed to MessageBox.Show as null.
            if (msgList.Length > 1)
            {
                // The array is one shorter than the piece count because the first piece is the
                // message itself.
                action = new string[msgList.Length - 1];
                bool isFirst = true;
                int index = 0;
                foreach (var item in msgList)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                        msg = item;
                    }
                    else
                    {
                        action[index++] = item;
                    }
                }
            }

            // Only the low four bits of type decide the buttons; unknown values fall back to a
            // plain OK box.
            MessageBox.ButtonStyle messageBoxButtonStyle = GetButtonStyle(type);

            bool isEnabledDontAgain = string.IsNullOrEmpty(dontAgainKey) ? false : true;
            MessageBox.Result result;

            // A non-empty dontAgainKey turns on the "don't show again" path, which records the
            // user's choice in the dialog settings file under the application name.
            if (isEnabledDontAgain)
            {
                IniManager dlgSettingIni = new IniManager(Engine.PathManager.DialogPath, false);
                // An element under DontAgain named by the key means the user has already
                // suppressed this box.
                String temp = dlgSettingIni.GetElement(Engine.PathManager.AppName, "DontAgain", dontAgainKey);
                // When the box is suppressed, nothing is shown and the first affirmative button of
                // the style is returned as if it had been pressed, e.g. IDYES for the yes/no
                // styles and IDRETRY for retry/cancel. Callers cannot tell this from a real click.
                if (temp != null)
                {
                    switch (messageBoxButtonStyle)
                    {
                        case MessageBox.ButtonStyle.Ok:
                            return IDOK;
                        case MessageBox.ButtonStyle.OkCancel:
                            return IDOK;
                        case MessageBox.ButtonStyle.YesNo:
                            return IDYES;
                        case MessageBox.ButtonStyle.YesNoCancel:
                            return IDYES;
                        case MessageBox.ButtonStyle.YesNoAllCancel:
                            return IDYES;
                        case MessageBox.ButtonStyle.AbortRetryIgnore:
                            return IDABORT;
                        case MessageBox.ButtonStyle.RetryCancel:
                            return IDRETRY;
                        default:
                            return IDOK;
                    }
                }

                // This overload shows the checkbox and returns the pressed button together with
                // whether the checkbox was ticked.
                KeyValuePair<MessageBox.Result, bool> MessageBoxResult = MessageBox.Show(Engine, isEnabledDontAgain, msg, title, messageBoxButtonStyle, GetIconStyle(type), action, owner, autoCloseSecond);
                result = MessageBoxResult.Key;
                if (MessageBoxResult.Value == true)
                {
                    // The file is locked and the key looked up again before adding, so a key
                    // written in the meantime is not added a second time.
                    dlgSettingIni.Lock();
                    if (dlgSettingIni.GetElement(Engine.PathManager.AppName, "DontAgain", dontAgainKey) == null)
                        dlgSettingIni.AddElement(Engine.PathManager.AppName, "DontAgain", dontAgainKey);
                    dlgSettingIni.Unlock();
                }
            }
            else
            {
                // The splash window is hidden only on this path and only when both callbacks are
                // set. The same condition guards the restore after the box closes, which keeps
                // hide and restore paired.
                if (AppSplashHide != null && AppSplashRestore != null)
                    AppSplashHide();
                result = MessageBox.Show(Engine, msg, title, messageBoxButtonStyle, GetIconStyle(type), action, owner, autoCloseSecond); if (AppSplashHide != null && AppSplashRestore != null)
                    AppSplashRestore();
            }

            // Translates the box's result enum into the ID constants; any value not listed maps to
            // IDCANCEL.
            switch (result)
            {
                case MessageBox.Result.Ok:
                    return IDOK;
                case MessageBox.Result.Cancel:
                    return IDCANCEL;
                case MessageBox.Result.Yes:
                    return IDYES;
                case MessageBox.Result.No:
                    return IDNO;
                case MessageBox.Result.All:
                    return IDALL;
                case MessageBox.Result.Abort:
                    return IDABORT;
                case MessageBox.Result.Retry:
                    return IDRETRY;
                case MessageBox.Result.Ignore:
                    return IDIGNORE;
                default:
                    return IDCANCEL;
            }
        }

        public int ShowMessageBoxUsingKey(string msgKey, string titleKey = "", int type = 0, IntPtr? owner = null, int autoCloseSecond = 0, string dontAgainKey = "")
        {
            // Message and title keys are resolved through the string manager. An empty titleKey
            // becomes an empty title, which ShowMessageBox then replaces with the application
            // name.
            return ShowMessageBox(this.Engine.StringManager.GetString(msgKey), string.IsNullOrEmpty(titleKey) ? "" : this.Engine.StringManager.GetString(titleKey), type, owner, autoCloseSecond, dontAgainKey);
        }

        public int ErrorMessage(string msg, string title = "", int type = 0, IntPtr? owner = null, int autoCloseSecond = 0, string dontAgainKey = "")
        {
            // The error bit is ORed into type, so an icon bit already present combines with it:
            // 0x20 | 0x10 gives 0x30, which GetIconStyle reads as a warning icon.
            return ShowMessageBox(msg, title, type | MB_ICONERROR, owner, autoCloseSecond, dontAgainKey);
        }

        public int ErrorMessageUsingKey(string msgKey, string titleKey = "", int type = 0, IntPtr? owner = null, int autoCloseSecond = 0, string dontAgainKey = "")
        {
            return ErrorMessage(this.Engine.StringManager.GetString(msgKey), string.IsNullOrEmpty(titleKey) ? "" : this.Engine.StringManager.GetString(titleKey), type, owner, autoCloseSecond, dontAgainKey);
        }

        /// <summary>
        /// Works like ErrorMessage with the warning value 0x30. Because 0x30 already covers both
        /// the 0x10 and 0x20 bits, an error or question bit in type still yields a warning icon.
        /// </summary>
        public int WarningMessage(string msg, string title = "", int type = 0, IntPtr? owner = null, int autoCloseSecond = 0, string dontAgainKey = "")
        {
            return ShowMessageBox(msg, title, type | MB_ICONWARNING, owner, autoCloseSecond, dontAgainKey);
        }

        public int WarningMessageUsingKey(string msgKey, string titleKey = "", int type = 0, IntPtr? owner = null, int autoCloseSecond = 0, string dontAgainKey = "")
        {
            return WarningMessage(this.Engine.StringManager.GetString(msgKey), string.IsNullOrEmpty(titleKey) ? "" : this.Engine.StringManager.GetString(titleKey), type, owner, autoCloseSecond, dontAgainKey);
        }

        /// <summary>
        /// The info bit 0x40 ORed with a question bit 0x20 gives 0x60, which matches no icon case,
        /// so the box shows no icon.
        /// </summary>
        public int InfoMessage(string msg, string title = "", int type = 0, IntPtr? owner = null, int autoCloseSecond = 0, string dontAgainKey = "")
        {
            return ShowMessageBox(msg, title, type | MB_ICONINFORMATION, owner, autoCloseSecond, dontAgainKey);
        }

        public int InfoMessageUsingKey(string msgKey, string titleKey = "", int type = 0, IntPtr? owner = null, int autoCloseSecond = 0, string dontAgainKey = "")
        {
            return InfoMessage(this.Engine.StringManager.GetString(msgKey), string.IsNullOrEmpty(titleKey) ? "" : this.Engine.StringManager.GetString(titleKey), type, owner, autoCloseSecond, dontAgainKey);
        }

        /// <summary>
        /// Toasts go to the current frame only; with no current frame the message is dropped
        /// silently.
        /// </summary>
        public void Toast(string msg, bool hasClose = false)
        {
            if (Engine.FrameSite.CurrentFrame != null)
            {
                Engine.FrameSite.CurrentFrame.ShowToast(msg, hasClose);
            }
        }

        public void ToastUsingKey(string msgKey, bool hasClose = false)
        {
            this.Toast(this.Engine.StringManager.GetString(msgKey), hasClose);
        }

        /// <summary>
        /// Same as Toast but positioned in workingRect, whose coordinate space is decided by the
        /// frame's ShowToastUsingRect.
        /// </summary>
        public void ToastUsingRect(Rect workingRect, string msg, bool hasClose = false)
        {
            if (Engine.FrameSite.CurrentFrame != null)
            {
                Engine.FrameSite.CurrentFrame.ShowToastUsingRect(workingRect, msg, hasClose);
            }
        }

        /// <summary>
        /// Reuses one ExtendToolTip per frame, kept as the frame's native ToolTip, and opens it
        /// after the given milliseconds through the shared timer. screenX and screenY are device
        /// pixels.
        /// </summary>
        public void ShowToolTip(int screenX, int screenY, string msg, string title = null, int milliseconds = 0)
        {
            if (Engine.FrameSite.CurrentFrame == null) return;

            // A tooltip of another type on the frame is replaced, because the as-cast yields null
            // for it.
            ExtendToolTip toolTip = Engine.FrameSite.CurrentFrame.GetNativeImpl().ToolTip as ExtendToolTip;
            if (toolTip == null)
            {
                toolTip = new ExtendToolTip();
                Engine.FrameSite.CurrentFrame.GetNativeImpl().ToolTip = toolTip;
            }
             

            // Content and position are updated before the IsOpen check. A call made while the
            // tooltip is showing therefore moves and retexts it in place without restarting the
            // delay.
            toolTip.Title = title;
            toolTip.Content = msg;

            // Popup offsets use device-independent units, so the pixel position is converted
            // through CoordinateUtil first.
            Point point = CoordinateUtil.PixelPointToDipPoint(new Point(screenX, screenY));
            // Absolute placement treats the offsets as screen coordinates rather than as a
            // position relative to a target element.
            toolTip.Placement = PlacementMode.Absolute;
            toolTip.HorizontalOffset = point.X;
            toolTip.VerticalOffset = point.Y;

            if (toolTip.IsOpen) return;

            // Stopping first discards a pending delay from an earlier request, so only the newest
            // tooltip opens. A zero delay still goes through the timer, so the tooltip opens on a
            // later dispatcher turn rather than inside this call.
            toolTipTimer.Stop();
            toolTipTimer.Interval = new TimeSpan(0, 0, 0, 0, milliseconds);
            toolTipTimer.Tick += new System.EventHandler(toolTipTimer_Tick);
            toolTipTimer.Start();
            // Tag is set after Start. The timer ticks on the dispatcher, so when this is called on
            // that thread the tick cannot run before the assignment.
            toolTipTimer.Tag = toolTip;
        }

        /// <summary>
        /// Opens whichever tooltip the last Show call left in Tag, clears Tag and stops the timer,
        /// so each request fires at most once.
        /// </summary>
        void toolTipTimer_Tick(object sender, EventArgs e)
        {
            if (this.toolTipTimer != null)
            {
                ToolTip t = toolTipTimer.Tag as ToolTip;
                if (t != null)
                {
                    t.IsOpen = true;
                    this.toolTipTimer.Tag = null;
                }
                this.toolTipTimer.Stop();
            }
        }

        /// <summary>
        /// Places the tooltip against a screen rectangle instead of a point. The PlacementStyle
        /// value is cast directly to PlacementMode, so its numbers must match that enum's.
        /// </summary>
        public void ShowToolTipUsingRect(Rect screenRect, PlacementStyle placementStyle, string msg, string title = null, int milliseconds = 0)
        {
            if (Engine.FrameSite.CurrentFrame == null) return;

            ExtendToolTip toolTip = Engine.FrameSite.CurrentFrame.GetNativeImpl().ToolTip as ExtendToolTip;
            if (toolTip == null)
            {
                toolTip = new ExtendToolTip();
                Engine.FrameSite.CurrentFrame.GetNativeImpl().ToolTip = toolTip;
            }
            
            toolTip.Title = title;
            toolTip.Content = msg;

            toolTip.PlacementRectangle = screenRect;

            #region ToolTip Max Width
            // The width is capped at 600 device-independent units, so long content cannot make the
            // tooltip wider than that.
            toolTip.MaxWidth = 600;
            #endregion ToolTip Max Width

            // A 5-unit offset leaves a small gap between the rectangle and the tooltip on the
            // chosen side, e.g. Left moves it 5 units further left. Each case sets only one axis,
            // so a reused tooltip keeps the other offset from its previous call.
            switch (placementStyle)
            {
                case PlacementStyle.Left:
                    toolTip.HorizontalOffset = -5;
                    break;
                case PlacementStyle.Top:
                    toolTip.VerticalOffset = -5;
                    break;
                case PlacementStyle.Right:
                    toolTip.HorizontalOffset = 5;
                    break;
                case PlacementStyle.Bottom:
                    toolTip.VerticalOffset = 5;
                    break;
                default:
                    break;
            }

            toolTip.Placement = (PlacementMode)placementStyle;

            // As in ShowToolTip, an already open tooltip is only updated and its delay is not
            // restarted.
            if (toolTip.IsOpen) return;

            toolTipTimer.Stop();
            toolTipTimer.Interval = new TimeSpan(0, 0, 0, 0, milliseconds);
            toolTipTimer.Tick += new System.EventHandler(toolTipTimer_Tick);
            toolTipTimer.Start();
            toolTipTimer.Tag = toolTip;
        }

        /// <summary>
        /// Stops any pending delayed open, then closes, disposes and detaches the tooltip of every
        /// frame, not just the current one. The next Show call therefore creates a fresh tooltip.
        /// </summary>
        public void HideToolTip()
        {
            toolTipTimer.Stop();

            foreach(var item in Engine.FrameSite.Frames)
            {
                ExtendToolTip toolTip = item.Value.GetNativeImpl().ToolTip as ExtendToolTip;
                if (toolTip != null)
                {
                    toolTip.IsOpen = false;
                    toolTip.Dispose();
                    item.Value.GetNativeImpl().ToolTip = null;
                }
            }
        }

        /// <summary>
        /// Sets progress text and value on a named frame. A missing site, an empty frame list or an
        /// unknown id makes the call do nothing rather than fail.
        /// </summary>
        public void ProgressStatus(string frameId, string msg, int val)
        {
            if (Engine.FrameSite == null || Engine.FrameSite.Frames == null) return;
            if (Engine.FrameSite.Frames.Count == 0) return;                        
            FrameWindow frame = null;
            Engine.FrameSite.Frames.TryGetValue(frameId, out frame);            
            if (frame == null) return;            
            frame.SetProgress(msg, val);
        }

        /// <summary>
        /// Open progress dialogs, keyed by the id that CreateNewProgressId hands out.
        /// </summary>
        private Dictionary<int, ProgressDlg> progressDlgs;
        

        /// <summary>
        /// One timer serves every tooltip request; its Tag holds the tooltip waiting to be opened.
        /// </summary>
        private DispatcherTimer toolTipTimer;
        /// <summary>
        /// Set while TrackPopupMenu runs its nested message loop, and cleared by
        /// contextMenu_Closing to end that loop.
        /// </summary>
        private DispatcherFrame dispatcherFrame;
        /// <summary>
        /// An id of -1 creates a dialog, reads its Result and disposes it before returning that
        /// result. Any other id updates an existing dialog's title, message and value, returning
        /// false only when that id is not registered.
        /// </summary>
        public bool ProgressDlg(int progressId, string msg, string title, int val, ProgressDlg.IProgressEngineSite progressEngineSite = null, bool isDelayShow = false)
        {
            if (progressId == -1)
            {//make new ProgressDlg
                int newProgressId = CreateNewProgressId();
                // The new id is also written to the engine site before the dialog is built, so
                // that site can address later updates to it.
                if (progressEngineSite != null) progressEngineSite.Id = newProgressId;
                var p = new ProgressDlg(Engine, newProgressId, val, progressEngineSite, isDelayShow);
                p.Title = string.IsNullOrEmpty(title) == true ? this.Engine.StringManager.AppName : title;
                p.Message = msg;
                // The entry exists only between this Add and the Remove below. Update calls using
                // this id succeed only while Result is being read; afterwards the same id returns
                // false.
                progressDlgs.Add(newProgressId, p);
                p.Value = val;
                bool result = p.Result;
                // The dialog is disposed through the table and then removed, so no closed dialog
                // stays registered and its id can be issued again.
                progressDlgs[newProgressId].Dispose();
                progressDlgs.Remove(newProgressId);
                return result;
            }
            else
            {
                ProgressDlg p = null;
                if (progressDlgs.TryGetValue(progressId, out p) == true)
                {
                    // An empty title falls back to the application name, as when the dialog was
                    // created.
                    p.Title = string.IsNullOrEmpty(title) == true ? this.Engine.StringManager.AppName : title;
                    p.Message = msg;
                    p.Value = val;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both keys are resolved through the string manager. Unlike the message box wrappers, an
        /// empty title key is looked up rather than kept empty.
        /// </summary>
        public bool ProgressDlgUsingKey(int progressId, string msgKey, string titleKey, int val, ProgressDlg.IProgressEngineSite progressEngineSite = null, bool isDelayShow = false)
        {
            return this.ProgressDlg(progressId, this.Engine.StringManager.GetString(msgKey), this.Engine.StringManager.GetString(titleKey), val, progressEngineSite, isDelayShow);
        }

        /// <summary>
        /// Returns one more than the highest id in use, so an empty table gives 1. Freed ids can
        /// come back: with only id 3 open the next id is 4, and once both have closed the next is 1
        /// again.
        /// </summary>
        private int CreateNewProgressId()
        {
            int max = 0;
            foreach (var item in progressDlgs)
            {
                if (max < item.Value.Id)
                {
                    max = item.Value.Id;
                }
            }
            return ++max;
        }

        private static MessageBox.ButtonStyle GetButtonStyle(int type)
        {
            MessageBox.ButtonStyle buttonStyle = MessageBox.ButtonStyle.Ok;
            // Masking with 0x0F keeps only the button nibble, so icon bits never change the
            // buttons; values 7 to 15 fall to the plain OK default.
            switch (type & 0x0000000F)
            {
                case MB_OK:
                    buttonStyle = MessageBox.ButtonStyle.Ok;
                    break;
                case MB_OKCANCEL:
                    buttonStyle = MessageBox.ButtonStyle.OkCancel;
                    break;
                case MB_ABORTRETRYIGNORE:
                    buttonStyle = MessageBox.ButtonStyle.AbortRetryIgnore;
                    break;
                case MB_YESNOCANCEL:
                    buttonStyle = MessageBox.ButtonStyle.YesNoCancel;
                    break;
                case MB_YESNO:
                    buttonStyle = MessageBox.ButtonStyle.YesNo;
                    break;
                case MB_RETRYCANCEL:
                    buttonStyle = MessageBox.ButtonStyle.RetryCancel;
                    break;
                case MB_YESNOALLCANCEL:
                    buttonStyle = MessageBox.ButtonStyle.YesNoAllCancel;
                    break;
                default:
                    buttonStyle = MessageBox.ButtonStyle.Ok;
                    break;
            }
            return buttonStyle;
        }

        private static MessageBox.IconStyle GetIconStyle(int type)
        {
            MessageBox.IconStyle iconStyle = MessageBox.IconStyle.None;
            // Masking with 0xF0 keeps only the icon nibble. Values other than the four listed,
            // including 0 and combinations such as 0x50, leave the box without an icon.
            switch (type & 0x000000F0)
            {
                case MB_ICONWARNING:
                    iconStyle = MessageBox.IconStyle.Warning;
                    break;
                case MB_ICONINFORMATION:
                    iconStyle = MessageBox.IconStyle.Information;
                    break;
                case MB_ICONQUESTION:
                    iconStyle = MessageBox.IconStyle.Question;
                    break;
                case MB_ICONERROR:
                    iconStyle = MessageBox.IconStyle.Error;
                    break;
            }
            return iconStyle;
        }

       
                        
        /// <summary>
        /// Culture and layout queries forward directly to the path manager and the frame site.
        /// </summary>
        public string GetCulture()
        {
            return Engine.PathManager.CultureName;
        }

        public bool IsRtlLayout()
        {
            return Engine.FrameSite.IsRtlLayout;
        }

        public bool IsKoKR()
        {
            return Engine.PathManager.IsKoKR();
        }

        public bool IsEnUS()
        {
            return Engine.PathManager.IsEnUS();
        }

        public string GetUxXmlName()
        {
            return Engine.PathManager.UxXmlName;
        }

        /// <summary>
        /// get the in-place ole viewer handle
        /// </summary>
        public IntPtr GetInPlaceViewHandle()
        {
            // Returns a null handle when no frame is current.
            if (Engine.FrameSite.CurrentFrame != null)
            {
                return Engine.FrameSite.CurrentFrame.GetInPlaceViewHandle();
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// With no current frame the result is an empty Size of zero width and height.
        /// </summary>
        public Size GetInPlaceViewMinSize()
        {
            if (Engine.FrameSite.CurrentFrame != null)
            {
                return Engine.FrameSite.CurrentFrame.GetInPlaceViewMinSize();
            }

            return new Size();
        }

        /// <summary>
        /// when ole in-place server, it must call this.
        /// </summary>
        public void ActiveOleInPlaceOK(bool activeOK)
        {
            // Ignored when no frame is current.
            if (Engine.FrameSite.CurrentFrame != null)
            {
                Engine.FrameSite.CurrentFrame.ActiveOleInPlaceOK(activeOK);
            }
        }

        /// <summary>
        /// 오피스가 임시로 inplace 활성화 모드를 해제했다가 복귀하게 됨. 
        /// </summary>
        /// <param name="initializing"></param>
        public bool InitializingOleInPlace(bool initializing)
        {
            // Returns false when no frame is current, so callers cannot tell that case apart from
            // a refusal by the frame.
            if (Engine.FrameSite.CurrentFrame != null)
            {
                return Engine.FrameSite.CurrentFrame.InitializingOleInPlace(initializing);
            }
            return false;
        }

        /// <summary>
        /// ole in-place server가 최소화, 다시 확인 할 때. 임시 inactive 상태일때만 호출하도록 제한한다
        /// </summary>
        /// <returns></returns>
        public bool IsEnableInitOleInPlace()
        {
            // Returns false when no frame is current.
            if (Engine.FrameSite.CurrentFrame != null)
            {
                return Engine.FrameSite.CurrentFrame.IsEnableInitOleInPlace();
            }
            return false;
        }

        /// <summary>
        /// for outplace server
        /// </summary>
        public void SetFrameOleOutPlace()
        {
            // Marks only the current frame; IsOleServerMode later finds the mark by scanning all
            // frames.
            if (Engine.FrameSite.CurrentFrame != null)
            {
                Engine.FrameSite.CurrentFrame.IsOleOutPlace = true;
            }
        }

        /// <summary>
        /// Scans every frame, not just the current one, and answers true if any frame is in-place
        /// active. A null engine or site gives false, so this can be asked before Init.
        /// </summary>
        public bool IsOleInPlaceServerMode()
        {
            if (Engine == null || Engine.FrameSite == null) return false;
            if (Engine.FrameSite.Frames != null)
            {
                foreach (FrameWindow frame in Engine.FrameSite.Frames.Values)
                {
                    if (frame.IsOleInPlace)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a height of 0 when no frame is current.
        /// </summary>
        public int GetOleInPlaceToolbarHeight()
        {
            if (Engine.FrameSite.CurrentFrame != null)
            {
                return Engine.FrameSite.CurrentFrame.GetOleInPlaceToolbarHeight();
            }
            return 0;
        }

        /// <summary>
        /// Ignored when no frame is current.
        /// </summary>
        public void EnableOleInPlaceDialog(bool enable)
        {
            if (Engine.FrameSite.CurrentFrame != null)
            {
                Engine.FrameSite.CurrentFrame.IsEnableOleInPlaceDialog = enable;
            }
        }

        /// <summary>
        /// Sets one of two independent client flags on the current frame; EndOleFrameMode clears
        /// both.
        /// </summary>
        public void StartOleFrameMode(bool inPlace)
        {
            if (Engine.FrameSite.CurrentFrame != null)
            {
                if (inPlace)
                {
                    Engine.FrameSite.CurrentFrame.IsOleClient = true;
                }
                else
                {
                    Engine.FrameSite.CurrentFrame.IsOleClientOutPlace = true;
                }
            }
        }

        /// <summary>
        /// Reads only IsOleClient, so after StartOleFrameMode(false) this still reports false.
        /// </summary>
        public bool IsOleFrameMode()
        {
            if (Engine.FrameSite.CurrentFrame == null)
            {
                return false;
            }
            return Engine.FrameSite.CurrentFrame.IsOleClient;
        }

        /// <summary>
        /// Like IsOleInPlaceServerMode, but also counts frames marked out-of-place by
        /// SetFrameOleOutPlace.
        /// </summary>
        public bool IsOleServerMode()
        {
            if (Engine == null || Engine.FrameSite == null) return false;
            if (Engine.FrameSite.Frames != null)
            {
                foreach (FrameWindow frame in Engine.FrameSite.Frames.Values)
                {
                    if (frame.IsOleInPlace || frame.IsOleOutPlace)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void EndOleFrameMode()
        {
            // Both flags are cleared, whichever mode was started.
            if (Engine.FrameSite.CurrentFrame != null)
            {
                Engine.FrameSite.CurrentFrame.IsOleClient = false;
                Engine.FrameSite.CurrentFrame.IsOleClientOutPlace = false;
            }
        }

        /// <summary>
        /// return the location of Document When Ole In Place Activation state
        /// </summary>
        public Rect GetOleFrameRect()
        {
            // With no current frame the result is an empty Rect at the origin with zero size.
            if (Engine.FrameSite.CurrentFrame == null)
            {
                return new Rect();
            }
            return Engine.FrameSite.CurrentFrame.GetOleFrameRect();
        }

        public void SetOleZoneHeight(int height)
        {
            if (Engine.FrameSite.CurrentFrame != null)
            {
                // The caller passes device pixels and the frame stores device-independent units,
                // hence the conversion.
                Engine.FrameSite.CurrentFrame.OleZoneHeight = CoordinateUtil.PixelToDip(height);
            }            
        }

        /// <summary>
        /// 사용성 측정 로그 기록
        /// </summary>
        /// <param name="type">타입에 따른 로그 형식을 다르게 해야할 필요가 있을 경우 이용하면 됨.</param>
        /// <param name="content">로그 기록</param>
        public void AddUsabilityLog(int type, string content)
        {
            // The int is cast to the log type enum without a range check, so the caller's number
            // must match one of its values.
            Engine.LogManager.AddUsabilityLog((LogManager.UsabilityLogType)type, content);
        }

        /// <summary>
        /// These dialog hooks return -1 and leave the ref output untouched; a derived framework
        /// that offers the dialog overrides them.
        /// </summary>
        public virtual int ShowSymbolDlg(string input, ref string output)
        {
            return -1;
        }

        public virtual int ShowJamoDlg(string inputChar, ref string outputChar)
        {
            return -1;
        }

        public virtual int ShowHanjaDlg(string input, bool bUseExt32, bool bBlockMode, bool bForceSkipJosaDisabled, bool bForceOneCharDisabled, bool bEnableInputType, bool bUseDutmal, ref string output)
        {
            return -1;
        }

        public virtual int ShowConvertKoreanSubDlg(string input, List<string> hanguls, ref string output)
        {
            return -1;
        }

        public virtual int ShowHanjaBusuDlg(ref string output)
        {
            return -1;
        }

        public virtual int ShowHanjaMeanDlg(ref string output)
        {
            return -1;
        }

        /// <summary>
        /// Asset list loaded by LoadAssetInfo. Null means nothing is loaded, and every asset getter
        /// then answers 0 or an empty string.
        /// </summary>
        private IniManager AssetInfo
        { get; set; }
        /// <summary>
        /// Builds only a relative folder segment. Because path starts empty, HWP_FORM gives
        /// "\HwpTemplate" with a leading backslash, and an unknown category gives an empty string.
        /// </summary>
        private string GetManagingFolder(int category)
        {
            string path = "";
            switch (category)
            {
                case (int)AssetCategory.HWP_FORM:
                    path = string.Format("{0}\\{1}", path, "HwpTemplate");
                    break;
                case (int)AssetCategory.HCELL_FORM:
                    path = string.Format("{0}\\{1}", path, "HcellTemplate");
                    break;
                case (int)AssetCategory.HWORD_FORM:
                    path = string.Format("{0}\\{1}", path, "HwordTemplate");
                    break;
                case (int)AssetCategory.MELVANOR_FORM:
                    path = string.Format("{0}\\{1}", path, "MelvanorTemplate");
                    break;
                case (int)AssetCategory.CLIPART:
                    path = string.Format("{0}\\{1}", path, "Clipart");
                    break;
                case (int)AssetCategory.DRAW_ART:
                    path = string.Format("{0}\\{1}", path, "DrawArt");
                    break;
                case (int)AssetCategory.FONT:
                    path = string.Format("{0}\\{1}", path, "Font");
                    break;
                case (int)AssetCategory.HWP_FONT:
                    path = string.Format("{0}\\{1}", path, "HwpFont");
                    break;
                case (int)AssetCategory.UTILITY:
                    path = string.Format("{0}\\{1}", path, "Utility");
                    break;
                default:
                    break;
            }
            return path;
        }

        /// <summary>
        /// Opens contentsDirPath + "\assetFileInfo.xml". Any exception while opening returns false
        /// and leaves the previously loaded AssetInfo in place.
        /// </summary>
        public virtual bool LoadAssetInfo(string contentsDirPath)
        {
            try
            {
                string xmlName = string.Format("{0}\\assetFileInfo.xml", contentsDirPath);
                AssetInfo = new IniManager(xmlName, false);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts the AssetFileInfo elements under Common/AssetFileInfos; the getters below address
        /// those same elements by index.
        /// </summary>
        public virtual int GetAssetItemCount()
        {
            int count = 0;
            if (AssetInfo != null)
            {
                // Each read is bracketed by Lock and Unlock on the manager.
                AssetInfo.Lock();
                count = AssetInfo.GetElementCount("Common", "AssetFileInfos", "AssetFileInfo", false);
                AssetInfo.Unlock();
            }
            return count;
        }

        public virtual string GetAssetItemId(int index)
        {
            string value = "";
            if (AssetInfo != null)
            {
                AssetInfo.Lock();
                // Reads the "Id" attribute of the indexed element; the Title, FileName, Thumbnail
                // and Tags getters differ only in the attribute name.
                value = AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "Id", false);
                AssetInfo.Unlock();
            }
            return value;
        }

        public virtual string GetAssetItemTitle(int index)
        {
            string value = "";
            if (AssetInfo != null)
            {
                AssetInfo.Lock();
                value = AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "Title", false);
                AssetInfo.Unlock();
            }
            return value;
        }

        public virtual string GetAssetItemFileName(int index)
        {
            string value = "";
            if (AssetInfo != null)
            {
                AssetInfo.Lock();
                value = AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "FileName", false);
                AssetInfo.Unlock();
            }
            return value;
        }

        public virtual string GetAssetItemThumbnail(int index)
        {
            string value = "";
            if (AssetInfo != null)
            {
                AssetInfo.Lock();
                value = AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "Thumbnail", false);
                AssetInfo.Unlock();
            }
            return value;
        }

        public virtual string GetAssetItemTags(int index)
        {
            string value = "";
            if (AssetInfo != null)
            {
                AssetInfo.Lock();
                value = AssetInfo.GetValue("Common", "AssetFileInfos", "AssetFileInfo", index, "Tags", false);
                AssetInfo.Unlock();
            }
            return value;
        }

        /// <summary>
        /// True while the product runs as a trial. The framework alone holds no licence, so it
        /// answers trial; an office framework asks the product certification.
        /// </summary>
        public virtual bool IsTrialProduct()
        {
            return true;
        }

        /// <summary>
        /// Drops the loaded list, so the getters return defaults until LoadAssetInfo runs again;
        /// always returns true.
        /// </summary>
        public virtual bool ClearAssetInfo()
        {
            AssetInfo = null;
            return true;
        }

        /// <summary>
        /// The flag selects which widget states to refresh. isSend switches the update priority
        /// from Loaded to Send.
        /// </summary>
        public virtual void Update(int flag, bool isSend = false)
        {
            FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Loaded;
            if (isSend) updatePriority = FrameWindow.UpdatePriority.Send;
            Engine.UpdaterManager.Update(flag, updatePriority);
        }

        /// <summary>
        /// Refreshes every widget state (all flag bits).
        /// </summary>
        public void Update()
        {
            // -1 has every bit set in two's complement, which is why it stands for all flags.
            Update(-1);
        }

        /// <summary>
        /// These overloads hand straight to the context menu manager; TrackPopupMenu is the one
        /// that waits for the user's choice.
        /// </summary>
        public void PopupMenu(int id, int x = 0, int y = 0, ulong style = 0, IntPtr? hMenu = null)
        {
            Engine.ContextMenuManager.Open(id, x, y, style, hMenu);
        }
        public void PopupMenu(int id, Rect rect, ulong style = 0, IntPtr? hMenu = null, IContextMenuData tag = null)
        {
            Engine.ContextMenuManager.Open(id, rect, style, hMenu, tag);
        }

        public void PopupPlacementMenu(int id, PlacementMode placementMode, int x = 0, int y = 0, ulong style = 0, IntPtr? hMenu = null)
        {            
            Engine.ContextMenuManager.Open(id, placementMode, x, y, style, hMenu);
        }

        /// <summary>
        /// Opens a menu and waits in a nested dispatcher loop until it closes, then returns the id
        /// of the focused menu item. It returns an empty string if the menu could not be loaded or
        /// no item is focused.
        /// </summary>
        public string TrackPopupMenu(int id, int x = 0, int y = 0, ulong style = 0, IntPtr? hMenu = null)
        {
            var menuPopup = Engine.ContextMenuManager.Load(id, style, hMenu);
            if (menuPopup == null)
            {
                return "";
            }

            // The Closing handler is what ends the nested loop; without it, PushFrame below would
            // not return.
            menuPopup.Closing += new RoutedEventHandler(contextMenu_Closing);
            Engine.ContextMenuManager.Open(menuPopup);

            try
            {
                // PushModal tells the component dispatcher that a modal loop is running; the
                // finally block pops it even if the nested loop throws.
                ComponentDispatcher.PushModal();
                // The frame is kept in a field so contextMenu_Closing can reach it.
                dispatcherFrame = new DispatcherFrame();
                Dispatcher.PushFrame(dispatcherFrame);
            }
            finally
            {
                ComponentDispatcher.PopModal();
            }

            menuPopup.Closed -= new RoutedEventHandler(contextMenu_Closing);

            // The chosen item is found from keyboard focus after the loop ends, so the result
            // depends on focus still resting on that item when the menu has closed.
            Talretec.Controls.Widgets.MenuItemBase menuItem = menuPopup.FindByFrameworkElement(Keyboard.FocusedElement as FrameworkElement, true);
            if (menuItem != null)
            {
                return menuItem.Id;
            }
            return "";
        }

        /// <summary>
        /// Setting Continue to false makes Dispatcher.PushFrame return. The field is cleared so a
        /// repeated Closing event does nothing.
        /// </summary>
        private void contextMenu_Closing(object sender, RoutedEventArgs e)
        {
            if (dispatcherFrame != null)
            {
                dispatcherFrame.Continue = false;
                this.dispatcherFrame = null;
            }
        }

        /// <summary>
        /// Smart tag calls forward to the smart tag manager by id; coordinates default to 0.
        /// </summary>
        public void OpenSmartTag(string id, int x = 0, int y = 0)
        {            
            Engine.SmartTagManager.Open(id, x, y);
            
        }
        
        public void HideSmartTag(string id) 
        {
            Engine.SmartTagManager.Hide(id, null);
        }

        public void HideAllSmartTag()
        {            
            Engine.SmartTagManager.SmartTagAllHide();
        }

        public void CollapseSmartTag(string id)
        {
            Engine.SmartTagManager.SmartTagCollapse(id);
        }
        public void MoveSmartTag(string id, int x = 0, int y = 0)
        {
            Engine.SmartTagManager.Move(id, x, y);
        }
        public bool IsOpenSmartTag(string id)
        {            
            return Engine.SmartTagManager.IsOpen(id, null);
        }

        /// <summary>
        /// Visibility crosses the boundary as an int: the enum is cast to int here and back in
        /// SetSmartTagVisibility, with no range check in either direction.
        /// </summary>
        public int GetSmartTagVisibility(string id) 
        {
            AttrType.Visibility visibility = Engine.SmartTagManager.GetVisibility(id);
            return (int)visibility;
        }

        public void SetSmartTagVisibility(string id, int nVisibility)
        {
            AttrType.Visibility visibility = (AttrType.Visibility)nVisibility;
            Engine.SmartTagManager.SetVisibility(id, visibility);
        }

        /// <summary>
        /// Reads the "value" attribute of the element named by key under Common/OptionInfo. A
        /// missing or empty value gives 0; otherwise the text must parse as a short, and
        /// non-numeric text or a number outside -32768 to 32767 throws.
        /// </summary>
        public int GetOption(string key)
        {
            string val = OptionInfo.GetValue("Common", "OptionInfo", key, "value", false);
            if (string.IsNullOrEmpty(val))
            {
                return 0;
            }

            return short.Parse(val);
        }

        public string GetOptionString(string key)
        {
            string val = OptionInfo.GetValue("Common", "OptionInfo", key, "value", false);
            if (string.IsNullOrEmpty(val))
            {
                return "";
            }
            return val;
        }

        /// <summary>
        /// Stored as decimal text, e.g. 5 becomes "5". GetOption parses it back as a short, so an
        /// int outside that range is written but throws when read.
        /// </summary>
        public void SetOption(string key, int value)
        {
            OptionInfo.SetValue("Common", "OptionInfo", key, "value", value.ToString(), false);
        }

        /// <summary>
        /// The two-argument form writes without the lock, passing false on to SetValue.
        /// </summary>
        public void SetOptionString(string key, string value)
        {
            SetOptionString(key, value, false);
        }


        /// <summary>
        /// With isForcedDontUseCache the write is bracketed by Lock and Unlock and the flag is
        /// passed to SetValue; otherwise the write goes ahead without locking.
        /// </summary>
        public void SetOptionString(string key, string value, bool isForcedDontUseCache)
        {
            if (isForcedDontUseCache == true)
            {
                OptionInfo.Lock();
            }
            OptionInfo.SetValue("Common", "OptionInfo", key, "value", value, isForcedDontUseCache);
            if (isForcedDontUseCache == true)
            {
                OptionInfo.Unlock();
            }
        }

        /// <summary>
        /// Any non-zero stored number counts as on, e.g. "2" and "-1" both give true.
        /// </summary>
        public bool IsOption(string key)
        {
            if (GetOption(key) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recent-item values pass straight through to the recent manager.
        /// </summary>
        public string GetRecentString(string groupName, string elementName, string attrName)
        {
            return Engine.RecentManager.GetString(groupName, elementName, attrName);
        }

        public void SetRecentString(string groupName, string elementName, string attrName, string value)
        {
            Engine.RecentManager.SetString(groupName, elementName, attrName, value);
        }


        /// <summary>
        /// Keys in the list are accepted for every framework. Any other key is accepted unless the
        /// runtime type's simple name is "OfficeFramework", in which case it is refused; the name
        /// excludes the namespace, so any class with that name matches.
        /// </summary>
        protected virtual bool OnVerifyOption(string key)
        {
            switch (key)
            {
                case "EnableLog":
                case "EnableExceptionLog":
                case "EnableLogServer":
                case "LogUploadUrl":
                case "ExceptionLogUploadUrl":
                case "LogServerBlockedDate":
                case "ErrorReportQAMode":
                case "LightSize":
                case "TFOffice":
                case "TFCloud":
                case "DisableCheckUpdaterProcess":
                case "DisableOnlineService":
                case "DisableScreenshot":
				case "EnableBugBoard":
                case "DisableWebHelp":
				case "DisableContextHelp":
				case "DisableDialogHelp":
                case "PreInstall":
                    return true;
            }
            if (this.GetType().Name == "OfficeFramework")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the Common section of the option store through the manager.
        /// </summary>
        public void SaveOption()
        {
            OptionInfo.Save("Common");
        }

        /// <summary>
        /// Returns the current frame's window handle, or a null handle when no frame is current;
        /// the true argument is passed straight to GetWindowHandle.
        /// </summary>
        public IntPtr GetCurrentFrameHandle()
        {
            if (Engine.FrameSite.CurrentFrame == null)
            {
                return IntPtr.Zero;
            }
            return Engine.FrameSite.CurrentFrame.GetWindowHandle(true);
        }

        public UnitType GetDefaultUnit()
        {
            return Engine.DefaultUnit;
        }

        /// <summary>
        /// The int is cast to UnitType without a range check, and the method always reports
        /// success.
        /// </summary>
        public bool SetDefaultUnit(int unit)
        {
            Engine.DefaultUnit = (UnitType)unit;
            return true;
        }

        /// <summary>
        /// Returns false when no frame is current.
        /// </summary>
        public bool IsWindowEnabled()
        {
            if (Engine.FrameSite.CurrentFrame == null)
            {
                return false;
            }
            return Engine.FrameSite.CurrentFrame.IsEnabled;
        }

        /// <summary>
        /// Forces an immediate collection of all generations.
        /// </summary>
        public void GC()
        {
            System.GC.Collect();
        }

        /// <summary>
        /// Uses the same guards as ProgressStatus: no site, no frames or an unknown id does
        /// nothing. RestoreCursor below uses identical guards to undo this on the same frame.
        /// </summary>
        public void WaitCursor(string frameId)
        {
            if (Engine.FrameSite == null || Engine.FrameSite.Frames == null) return;
            if (Engine.FrameSite.Frames.Count == 0) return;            
            FrameWindow frame = null;
            Engine.FrameSite.Frames.TryGetValue(frameId, out frame);            
            if (frame == null) return;            
            frame.WaitCursor();
        }

        public void RestoreCursor(string frameId)
        {
            if (Engine.FrameSite == null || Engine.FrameSite.Frames == null) return;
            if (Engine.FrameSite.Frames.Count == 0) return;            
            FrameWindow frame = null;
            Engine.FrameSite.Frames.TryGetValue(frameId, out frame);            
            if (frame == null) return;
            frame.RestoreCursor();
        }

        /// <summary>
        /// The base framework ignores commands, and ExecuteCommand_ExternalAddin also ends here
        /// unless it is overridden.
        /// </summary>
        public virtual void ExecuteCommand(string command, string args)
        {
        }

        /// <summary>
        /// A command sent by a web page or add-in (args in JSON); handled as ExecuteCommand.
        /// </summary>
        public virtual void ExecuteCommand_ExternalAddin(string command, string args)
        {
            ExecuteCommand(command, args);
        }

        /// <summary>
        /// A document control request of a web page; only the word processor's framework
        /// handles it.
        /// </summary>
        public virtual void ExecuteCommand_HwpCtrl(TalretecWebBrowserProxy browserProxy, IntPtr lParam)
        {
        }

        /// <summary>
        /// The profiler members forward to the static ProfileUtil; overriding them lets a derived
        /// framework redirect profiling or turn it off.
        /// </summary>
        public virtual void CurrentProfiler(string msg)
        {
            ProfileUtil.Current(msg);
        }

        public virtual void BeginProfiler(string msg)
        {
            ProfileUtil.Begin(msg);
        }

        public virtual void EndProfiler(string msg)
        {
            ProfileUtil.End(msg);
        }
    }
}

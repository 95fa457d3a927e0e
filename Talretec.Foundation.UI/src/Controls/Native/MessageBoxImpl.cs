/*
 * Implements the WPF window behind MessageBox.Show. The constructor creates one DialogButton per
 * caption plus an optional don't-show-again check box. OnApplyTemplate places those panels into
 * the template parts and starts an optional auto-close timer. When the native handle is created,
 * the window is positioned and its system menu and min/max boxes are removed. Each closing path
 * here (a button's Commanding, the timer, Esc, the title close button) stores a MessageBox.Result
 * before calling Close, and the caller reads it after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;
using System.Windows.Interop;
using Talretec.Controls;
using System.Threading;
using System.Windows.Threading;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// The template must supply PART_Close, PART_ButtonPanel and PART_DontAgainPanel, since
    /// OnApplyTemplate uses them directly.
    /// </summary>
    [TemplatePart(Name = "PART_Close", Type = typeof(TitleButtonImpl))]
    [TemplatePart(Name = "PART_ButtonPanel", Type = typeof(ContentControl))]
    [TemplatePart(Name = "PART_DontAgainPanel", Type = typeof(ContentControl))]
    [TemplatePart(Name = "PART_Message", Type = typeof(TextBlock))]
    public class MessageBoxImpl : Window, IDisposable
    {
        #region Variables

        /// <summary>
        /// Style bits cleared in OnSourceInitialized so the native frame has no system menu and no
        /// minimize or maximize boxes.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x00080000;
        private const int WS_MINIMIZEBOX = 0x00020000;
        private const int WS_MAXIMIZEBOX = 0x00010000;
        private const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// Created lazily and reused by OnCreateAutomationPeer.
        /// </summary>
        private AutomationPeer automationPeer;

        public TitleButtonImpl partClose;
        public FrameworkElement partMessage;
        public Linear partButtonPanel;
        public Linear partDontAgainPanel;

        public Check partCheck;

        /// <summary>
        /// Stays None unless a button, the timer, Esc or the close button stores a value before
        /// Close.
        /// </summary>
        MessageBox.Result result = MessageBox.Result.None;

        /// <summary>
        /// Reflected handle to the static non-public KeyboardNavigation.AlwaysShowFocusVisual,
        /// which forces focus visuals on. Because the flag is process-wide, it is set true while
        /// this window is loaded or active, and reset on deactivation and unload. It stays null
        /// when there are no buttons or the property is not found.
        /// </summary>
        private PropertyInfo alwaysShowFocusVisual = null;

        #endregion //Variables

        #region Properties

        public Engine Engine { get; private set; }

        public MessageBox.Result Result
        {
            get { return result; }
        }

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(MessageBoxImpl), new PropertyMetadata(null));
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public static readonly DependencyProperty IconImageProperty =
            DependencyProperty.Register("IconImage", typeof(BitmapSource), typeof(MessageBoxImpl), new PropertyMetadata(null));
        public BitmapSource IconImage
        {
            get { return (BitmapSource)GetValue(IconImageProperty); }
            set { SetValue(IconImageProperty, value); }
        }

        public static readonly DependencyProperty IsShowDontAgainProperty =
            DependencyProperty.Register("IsShowDontAgain", typeof(bool), typeof(MessageBoxImpl), new PropertyMetadata(false));
        public bool IsShowDontAgain
        {
            get { return (bool)GetValue(IsShowDontAgainProperty); }
            set { SetValue(IsShowDontAgainProperty, value); }
        }

        /// <summary>
        /// Updated from the check box each time it raises Commanding; stays false when no check box
        /// is shown.
        /// </summary>
        public bool IsDontAgain
        {
            get;
            private set;
        }

        /// <summary>
        /// Seconds before the box closes itself with the first button's result; 0 means no timer.
        /// </summary>
        private Int32 AutoCloseSecond
        {
            get;
            set;
        }

        private MessageBox.ButtonStyle ButtonStyle
        {
            get;
            set;
        }

        private DispatcherTimer Timer
        {
            get;
            set;
        }

        #endregion

        #region PropertyContainer
        /// <summary>
        /// Screen rectangle of a native owner; a non-zero size makes OnSourceInitialized center the
        /// box on Engine.Owner and clamp it to the monitors.
        /// </summary>
        public Rect OwnerRect { get; set; }
        #endregion

        #region Constructor

        static MessageBoxImpl()
        {
            // default control tempalate binding : style key is derived from type of current instance
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageBoxImpl), new FrameworkPropertyMetadata(typeof(MessageBoxImpl)));
        }

        /// <summary>
        /// MessageBoxImpl 생성자
        /// </summary>
        public MessageBoxImpl(Engine engine, MessageBox.ButtonStyle buttonStyle, string dontAgainCaption, int autoCloseSecond, params string[] buttonCaptions)
        {
            this.Engine = engine;
            this.IsDontAgain = false;
            this.WindowStyle = WindowStyle.SingleBorderWindow;
            this.ResizeMode = ResizeMode.NoResize;
            this.AutoCloseSecond = autoCloseSecond;

            this.ButtonStyle = buttonStyle;

            // Buttons are created before any template exists; OnApplyTemplate later hosts the
            // panel's native element in PART_ButtonPanel.
            this.partButtonPanel = new Linear(this.Engine);
            this.partButtonPanel.Vert = false;

            this.InitButtons(buttonStyle, buttonCaptions);

            // Created even without a check box, so OnApplyTemplate always has content to place.
            this.partDontAgainPanel = new Linear(this.Engine);
            if (!String.IsNullOrEmpty(dontAgainCaption))
            {
                this.IsShowDontAgain = true;

                this.partCheck = new Check(this.Engine);
                this.partCheck.ContainerType = ContainerType.MessageBox;
                // X is the access key that MessageBoxImpl_KeyDown matches to toggle the check box.
                this.partCheck.Mnemonic = "X";
                this.partCheck.Caption = dontAgainCaption;
                this.partCheck.Commanding += new EventHandler(partCheck_Commanding);
                this.partDontAgainPanel.Add(this.partCheck);
            }

            // Each handler attached here is detached again by UnregisterEvent during Dispose.
            this.SourceInitialized += new EventHandler(MessageBoxImpl_SourceInitialized);
            this.Loaded += new RoutedEventHandler(MessageBoxImpl_Loaded);
            this.Unloaded += new RoutedEventHandler(MessageBoxImpl_Unloaded);
            this.PreviewGotKeyboardFocus += new KeyboardFocusChangedEventHandler(MessageBoxImpl_PreviewGotKeyboardFocus);
            this.KeyDown += new KeyEventHandler(MessageBoxImpl_KeyDown);
            this.PreviewKeyDown += new KeyEventHandler(MessageBoxImpl_PreviewKeyDown);
        }

        #endregion

        #region IDisposable Support

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Cleanup runs once; the disposed flag makes later calls do nothing. Events are detached
        /// before the parts are disposed, and the timer is stopped so no Tick arrives afterwards.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                this.Engine = null;

                if (this.partCheck != null)
                {
                    this.partCheck.Dispose();
                    this.partCheck = null;
                }

                if (this.partClose != null)
                {
                    this.partClose.Dispose();
                    this.partClose = null;
                }

                if (this.partButtonPanel != null)
                {
                    this.partButtonPanel.Dispose();
                    this.partButtonPanel = null;
                }

                if (this.partDontAgainPanel != null)
                {
                    this.partDontAgainPanel.Dispose();
                    this.partDontAgainPanel = null;
                }

                if (this.Timer != null)
                    this.Timer.Stop();

                this.partMessage = null;
                this.automationPeer = null;
                this.Timer = null;

                this.Message = null;
                this.IconImage = null;
            }

            disposed = true;
        }

        void UnregisterEvent()
        {
            // Removing a freshly created delegate works because delegates compare equal when
            // target and method match.
            if (this.partCheck != null)
                this.partCheck.Commanding -= new EventHandler(partCheck_Commanding);

            this.SourceInitialized -= new EventHandler(MessageBoxImpl_SourceInitialized);
            this.Loaded -= new RoutedEventHandler(MessageBoxImpl_Loaded);
            this.Unloaded -= new RoutedEventHandler(MessageBoxImpl_Unloaded);
            this.PreviewGotKeyboardFocus -= new KeyboardFocusChangedEventHandler(MessageBoxImpl_PreviewGotKeyboardFocus);
            this.KeyDown -= new KeyEventHandler(MessageBoxImpl_KeyDown);
            this.PreviewKeyDown -= new KeyEventHandler(MessageBoxImpl_PreviewKeyDown);
        }

        #endregion IDisposable Support

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Title
            this.partClose = this.GetTemplateChild("PART_Close") as TitleButtonImpl;
            this.partClose.Click += new RoutedEventHandler(partClose_Click);
            this.partMessage = this.GetTemplateChild("PART_Message") as FrameworkElement;
            ContentControl partButton = this.GetTemplateChild("PART_ButtonPanel") as ContentControl;
            // The panels are widgets, so their native elements become the content of the template
            // placeholders.
            partButton.Content = this.partButtonPanel.GetNativeImpl();

            ContentControl partDontAgain = this.GetTemplateChild("PART_DontAgainPanel") as ContentControl;
            partDontAgain.Content = this.partDontAgainPanel.GetNativeImpl();

            // The countdown runs from template application; for example, AutoCloseSecond 5 makes
            // Tick fire 5 seconds later.
            if (this.AutoCloseSecond != 0)
            {
                Timer = new DispatcherTimer();
                this.Timer.Interval = new TimeSpan(0, 0, this.AutoCloseSecond);
                this.Timer.Tick += new EventHandler(timer_Tick);
                this.Timer.Start();
            }
        }

        /// <summary>
        /// base.OnSourceInitialized raises SourceInitialized, so MessageBoxImpl_SourceInitialized
        /// centers the window first. The code after it clears the style bits and, for a native
        /// owner, replaces that position with one centered on Engine.Owner and clamped to the
        /// monitors.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            // ANDing with each complement removes only those three flags and keeps every other
            // style bit.
            NativeMethods.SetWindowLong(hwnd, GWL_STYLE, NativeMethods.GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU & ~WS_MINIMIZEBOX & ~WS_MAXIMIZEBOX);

            if (this.OwnerRect.Width != 0 && this.OwnerRect.Height != 0)
            {
                Point position = CoordinateUtil.CalcToCenter(this, this.Engine.Owner);
                Rect bounds = new Rect(position, new Size(this.Width, this.Height));
                bounds = CoordinateUtil.AdjustMonitorsRect(bounds);

                this.Left = bounds.Left;
                this.Top = bounds.Top;
            }
        }

        /// <summary>
        /// Switching the flag with activation keeps focus visuals forced on only while this box is
        /// the active window.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (this.alwaysShowFocusVisual != null)
                this.alwaysShowFocusVisual.SetValue(null, true, null);
        }

        /// <summary>
        /// Puts the process-wide flag back while another window is active.
        /// </summary>
        protected override void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);

            if (this.alwaysShowFocusVisual != null)
                this.alwaysShowFocusVisual.SetValue(null, false, null);
        }

        /// <summary>
        /// Stopping the timer here means no pending Tick fires once the window is closing,
        /// whichever path started the close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (this.Timer != null)
                this.Timer.Stop();

            this.Timer = null;
        }

        /// <summary>
        /// Auto-close uses the result of button index 0, for example Yes for YesNo or Abort for
        /// AbortRetryIgnore.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.result = GetButtonResult(this.ButtonStyle, 0);
            if (this.Timer != null)
                this.Timer.Stop();

            this.Timer = null;
            this.Close();
        }

        /// <summary>
        /// A WPF owner or a native OwnerRect centers the box on the owner; otherwise it goes to the
        /// center of the monitor.
        /// </summary>
        void MessageBoxImpl_SourceInitialized(object sender, EventArgs e)
        {
            if (this.Owner != null || this.OwnerRect.Width != 0 || this.OwnerRect.Height != 0)
            {
                CoordinateUtil.MoveToCenter(this);
            }
            else
            {
                CoordinateUtil.MoveToMonitorCenter(this);
            }

            var hwnd = new WindowInteropHelper(this).Handle;
            if (hwnd != IntPtr.Zero)
            {
                NativeMethods.SendMessage(hwnd, WM_KEYDOWN, 0, 0);
            }
        }

        /// <summary>
        /// Focuses the first button, which Enter then activates, and turns on forced focus visuals;
        /// with no buttons neither happens.
        /// </summary>
        void MessageBoxImpl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.partButtonPanel.Count > 0)
            {
                this.alwaysShowFocusVisual = typeof(KeyboardNavigation).GetProperty("AlwaysShowFocusVisual", BindingFlags.Static | BindingFlags.NonPublic);
                if (this.alwaysShowFocusVisual != null)
                    this.alwaysShowFocusVisual.SetValue(null, true, null);

                this.partButtonPanel.GetAt(0).GetNativeImpl().Focus();
            }

            e.Handled = true;
        }

        void MessageBoxImpl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.alwaysShowFocusVisual != null)
            {
                this.alwaysShowFocusVisual.SetValue(null, false, null);
                this.alwaysShowFocusVisual = null;
            }
        }

        /// <summary>
        /// Refuses focus aimed at the window itself, so this route never moves keyboard focus away
        /// from a child.
        /// </summary>
        void MessageBoxImpl_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus == this)
                e.Handled = true;
        }

        /// <summary>
        /// Enter triggers only the button that has keyboard focus, and Esc cancels. Any other key
        /// is compared by its Key name with each button's Mnemonic and with the check box's "X";
        /// for example, Key.Y gives "Y".
        /// </summary>
        void MessageBoxImpl_KeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.GetRealKey();

            if (key == Key.Enter)
            {
                //---------------------------------------------------------------------------
                // Enter 키 입력 처리
                //---------------------------------------------------------------------------
                // 포커스를 가지는 버튼 찾기
                foreach (Widget widget in this.partButtonPanel.Children)
                {
                    DialogButton button = widget as DialogButton;

                    if (button == null)
                        continue;

                    if (!button.GetNativeImpl().IsFocused)
                        continue;

                    button.OccurCommanding();
                    break;
                }
            }
            else if (key == Key.Escape)
            {
                //---------------------------------------------------------------------------
                // Esc 키 입력 처리
                //---------------------------------------------------------------------------
                this.Cancel();
            }
            else
            {
                //---------------------------------------------------------------------------
                // 단축 키 입력 처리
                //---------------------------------------------------------------------------
                // 버튼 처리
                foreach (DialogButton button in this.partButtonPanel.Children)
                {
                    // The loop does not stop at a match, so every button with that mnemonic is
                    // triggered.
                    if (button.Mnemonic == null)
                        continue;

                    if (!button.Mnemonic.Equals(key.ToString()))
                        continue;

                    button.OccurCommanding();
                    e.Handled = true;
                }

                // 다시 표시 처리
                if (this.partCheck != null)
                {
                    if (this.partCheck.Mnemonic != null)
                    {
                        if (this.partCheck.Mnemonic.Equals(key.ToString()))
                        {
                            // IsDontAgain is updated only in partCheck_Commanding, not by this
                            // assignment.
                            this.partCheck.IsChecked = !this.partCheck.IsChecked;
                            this.partCheck.Focus();
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Up and Down act like Left and Right between dialog buttons; on any other focused element
        /// both keys move focus to the previous element. Marking the event handled stops WPF's
        /// default arrow handling.
        /// </summary>
        void MessageBoxImpl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.GetRealKey();

            if (key == Key.Up || key == Key.Down)
            {
                FrameworkElement focusedElement = Keyboard.FocusedElement as FrameworkElement;
                if (focusedElement is DialogButtonImpl)
                {
                    if (key == Key.Up)
                        focusedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Left));
                    else
                        focusedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
                }
                else
                {
                    focusedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// The title close button reports Cancel whatever the button style.
        /// </summary>
        void partClose_Click(object sender, RoutedEventArgs e)
        {
            this.result = MessageBox.Result.Cancel;
            this.Close();
        }

        /// <summary>
        /// A null IsChecked counts as unchecked.
        /// </summary>
        void partCheck_Commanding(object sender, EventArgs e)
        {
            this.IsDontAgain = this.partCheck.IsChecked ?? false;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
                this.automationPeer = new MessageBoxImplAutomationPeer(this);

            return this.automationPeer;
        }

        /// <summary>
        /// Used for Esc; like the close button, it reports Cancel even for styles without a Cancel
        /// button, such as YesNo.
        /// </summary>
        public void Cancel()
        {
            this.result = MessageBox.Result.Cancel;
            this.Close();
        }

        /// <summary>
        /// True when the caption contains "(&amp;c)" anywhere, with c a single letter or digit. For
        /// example, "Save(&amp;S)" gives true, while "Save", "Save(&amp;)" and "Save(&amp;ab)" give
        /// false.
        /// </summary>
        bool IsExistMnemonic(String caption)
        {
            if (String.IsNullOrEmpty(caption))
                return false;

            Match match = Regex.Match(caption, @"[(][&][a-zA-Z0-9][)]");
            return match.Success;
        }

        /// <summary>
        /// Builds one DialogButton per caption, in order. A caption without a suffix gets the one
        /// for its position: YesNo with "Yes","No" becomes "Yes(&amp;Y)","No(&amp;N)", and Ok
        /// appends (&amp;Y) at every index. An unsuffixed caption past the style's button count
        /// gets no Caption. Null captions produce no buttons.
        /// </summary>
        void InitButtons(MessageBox.ButtonStyle style, params string[] buttonCaptions)
        {
            if (buttonCaptions == null)
                return;

            string caption = null;
            for (int index = 0; index < buttonCaptions.Length; index++)
            {
                DialogButton button = new DialogButton(this.Engine);
                button.ContainerType = ContainerType.DialogButton;
                caption = buttonCaptions[index];

                if (IsExistMnemonic(caption))
                {
                    button.Caption = caption;
                }
                else
                {
                    #region ButtonStyle.Ok

                    if (style == MessageBox.ButtonStyle.Ok)
                    {
                        button.Caption = caption + MessageBox.MnemonicY;
                    }
                    #endregion

                    #region ButtonStyle.OkCancel

                    else if (style == MessageBox.ButtonStyle.OkCancel)
                    {
                        if (index == 0)
                            button.Caption = caption + MessageBox.MnemonicY;
                        else if (index == 1)
                            button.Caption = caption + MessageBox.MnemonicN;
                    }
                    #endregion

                    #region ButtonStyle.YesNo

                    else if (style == MessageBox.ButtonStyle.YesNo)
                    {
                        if (index == 0)
                            button.Caption = caption + MessageBox.MnemonicY;
                        else if (index == 1)
                            button.Caption = caption + MessageBox.MnemonicN;
                    }
                    #endregion

                    #region ButtonStyle.YesNoCancel

                    else if (style == MessageBox.ButtonStyle.YesNoCancel)
                    {
                        if (index == 0)
                            button.Caption = caption + MessageBox.MnemonicY;
                        else if (index == 1)
                            button.Caption = caption + MessageBox.MnemonicN;
                        else if (index == 2)
                            button.Caption = caption + MessageBox.MnemonicC;
                    }
                    #endregion

                    #region ButtonStyle.YesNoAllCancel

                    else if (style == MessageBox.ButtonStyle.YesNoAllCancel)
                    {
                        if (index == 0)
                            button.Caption = caption + MessageBox.MnemonicY;
                        else if (index == 1)
                            button.Caption = caption + MessageBox.MnemonicN;
                        else if (index == 2)
                            button.Caption = caption + MessageBox.MnemonicA;
                        else if (index == 3)
                            button.Caption = caption + MessageBox.MnemonicC;
                    }
                    #endregion

                    #region ButtonStyle.AbortRetryIgnore

                    else if (style == MessageBox.ButtonStyle.AbortRetryIgnore)
                    {
                        if (index == 0)
                            button.Caption = caption + MessageBox.MnemonicA;
                        else if (index == 1)
                            button.Caption = caption + MessageBox.MnemonicR;
                        else if (index == 2)
                            button.Caption = caption + MessageBox.MnemonicI;
                    }
                    #endregion

                    #region ButtonStyle.RetryCancel

                    else if (style == MessageBox.ButtonStyle.RetryCancel)
                    {
                        if (index == 0)
                            button.Caption = caption + MessageBox.MnemonicR;
                        else if (index == 1)
                            button.Caption = caption + MessageBox.MnemonicN;
                    }
                    #endregion
                }

                // buttonResult is a new local on each iteration, so each lambda captures its own
                // result; a button past the style's count reports None.
                MessageBox.Result buttonResult = GetButtonResult(style, index);
                button.Commanding += (param0, param1) =>
                {
                    this.result = buttonResult;
                    this.Close();
                };

                this.partButtonPanel.Add(button);
            }
        }

        /// <summary>
        /// Maps a button position to its Result, in the same order as MessageBox.GetButtonCaptions;
        /// positions the style does not define, and unknown styles, give None.
        /// </summary>
        MessageBox.Result GetButtonResult(MessageBox.ButtonStyle style, int buttonIndex)
        {
            #region ButtonStyle.Ok

            if (style == MessageBox.ButtonStyle.Ok)
            {
                if (buttonIndex == 0)
                    return MessageBox.Result.Ok;
            }
            #endregion

            #region ButtonStyle.OkCancel

            else if (style == MessageBox.ButtonStyle.OkCancel)
            {
                if (buttonIndex == 0)
                    return MessageBox.Result.Ok;
                else if (buttonIndex == 1)
                    return MessageBox.Result.Cancel;
            }
            #endregion

            #region ButtonStyle.YesNo

            else if (style == MessageBox.ButtonStyle.YesNo)
            {
                if (buttonIndex == 0)
                    return MessageBox.Result.Yes;
                else if (buttonIndex == 1)
                    return MessageBox.Result.No;
            }
            #endregion

            #region ButtonStyle.YesNoCancel

            else if (style == MessageBox.ButtonStyle.YesNoCancel)
            {
                if (buttonIndex == 0)
                    return MessageBox.Result.Yes;
                else if (buttonIndex == 1)
                    return MessageBox.Result.No;
                else if (buttonIndex == 2)
                    return MessageBox.Result.Cancel;
            }
            #endregion

            #region ButtonStyle.YesNoAllCancel

            else if (style == MessageBox.ButtonStyle.YesNoAllCancel)
            {
                if (buttonIndex == 0)
                    return MessageBox.Result.Yes;
                else if (buttonIndex == 1)
                    return MessageBox.Result.No;
                else if (buttonIndex == 2)
                    return MessageBox.Result.All;
                else if (buttonIndex == 3)
                    return MessageBox.Result.Cancel;
            }
            #endregion

            #region ButtonStyle.AbortRetryIgnore

            else if (style == MessageBox.ButtonStyle.AbortRetryIgnore)
            {
                if (buttonIndex == 0)
                    return MessageBox.Result.Abort;
                else if (buttonIndex == 1)
                    return MessageBox.Result.Retry;
                else if (buttonIndex == 2)
                    return MessageBox.Result.Ignore;
            }
            #endregion

            #region ButtonStyle.RetryCancel

            else if (style == MessageBox.ButtonStyle.RetryCancel)
            {
                if (buttonIndex == 0)
                    return MessageBox.Result.Retry;
                else if (buttonIndex == 1)
                    return MessageBox.Result.Cancel;
            }
            #endregion

            return MessageBox.Result.None;
        }
    }
}

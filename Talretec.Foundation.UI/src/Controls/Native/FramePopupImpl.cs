/*
 * Hosts frame parts (title bar, menu bar, toolbox and toolbar panels) in a WPF popup tied to a
 * FrameWindow, along with a simpler popup that holds only a toolbox panel. FramePopupImpl keeps a
 * content border as its child and exposes the parts as dependency properties, which AttachParts
 * fills and DetachParts or Dispose clears. Both popups forward mouse and key input to the frame
 * window so its mnemonic handling also sees input made inside the popup. Both set IsShow when
 * IsOpen turns true and clear it in OnClosed. FramePopupImpl also ties Win32 focus to its open
 * state: OnGotKeyboardFocus sets CallSetFocus around a focus shift, and while it is set OnClosing
 * reopens the popup instead of giving focus back to the frame window.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Interop;

    using Talretec.Controls.Views; // FrameWindow.

    /// <summary>
    /// Content holder used as the popup's child. Its static constructor points the default style
    /// key at this type, so a style keyed by it is applied. Dispose only marks the instance as
    /// disposed, so repeat calls do nothing.
    /// </summary>
    internal sealed class FramePopupBorderImpl : ContentControl, IDisposable
    {
        #region = DefaultStyleKey =
        static FramePopupBorderImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FramePopupBorderImpl), new FrameworkPropertyMetadata(typeof(FramePopupBorderImpl)));
        }
        #endregion

        #region = Dispose =
        private bool disposed;
        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            this.disposed = true;
        }
        #endregion
    }

    /// <summary>
    /// FramePopupImpl.
    /// </summary>
    public sealed class FramePopupImpl : Popup, IDisposable
    {
        #region = DefaultStyleKey =
        /// <summary>
        /// Points the default style key at this type, so a style keyed by FramePopupImpl is looked
        /// up instead of the base Popup one.
        /// </summary>
        static FramePopupImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FramePopupImpl), new FrameworkPropertyMetadata(typeof(FramePopupImpl)));
        }
        #endregion

        #region = Ctor =

        /// <summary>
        /// Frame this popup serves: its window handle receives Win32 focus on a normal close, and
        /// its mnemonic methods receive the forwarded key events. Dispose sets it to null, which is
        /// why the input handlers check it first.
        /// </summary>
        private FrameWindow frameWindowRef;
        private FramePopupBorderImpl framePopupBorder;

        /// <summary>
        /// FramePopupImpl.
        /// </summary>
        public FramePopupImpl(Engine engine, FrameWindow frameRef)
        {
            // frameRef must not be null, because GetNativeImpl is called on it right away. The
            // engine argument is not stored.
            this.frameWindowRef = frameRef;
            this.framePopupBorder = new FramePopupBorderImpl();

            this.PopupAnimation = PopupAnimation.Slide;
            this.Child = this.framePopupBorder;

            // With AbsolutePoint, HorizontalOffset and VerticalOffset are read as screen
            // coordinates, so the popup's position comes from those offsets. PlacementTarget is
            // the frame's native element and is cleared again in Dispose.
            this.Placement = PlacementMode.AbsolutePoint;
            this.PlacementTarget = this.frameWindowRef.GetNativeImpl();
        }
        #endregion

        #region = TitleBar =

        /// <summary>
        /// TitleBar Panel dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleBarProperty = DependencyProperty.Register("TitleBar", typeof(FrameworkElement), typeof(FramePopupImpl), new PropertyMetadata(null));

        /// <summary>
        /// TitleBar.
        /// </summary>
        public FrameworkElement TitleBar
        {
            get { return (FrameworkElement)GetValue(TitleBarProperty); }
            set { SetValue(TitleBarProperty, value); }
        }
        #endregion

        #region = MenuBar =

        /// <summary>
        /// MenuBar Panel dependency property.
        /// </summary>
        public static readonly DependencyProperty MenuBarProperty = DependencyProperty.Register("MenuBar", typeof(FrameworkElement), typeof(FramePopupImpl), new PropertyMetadata(null));

        /// <summary>
        /// MenuBar.
        /// </summary>
        public FrameworkElement MenuBar
        {
            get { return (FrameworkElement)GetValue(MenuBarProperty); }
            set { SetValue(MenuBarProperty, value); }
        }
        #endregion

        #region ===== ToolBoxPanel =====

        /// <summary>
        /// ToolBoxPanel dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolBoxPanelProperty = DependencyProperty.Register("ToolBoxPanel", typeof(FrameworkElement), typeof(FramePopupImpl), new PropertyMetadata(null));

        /// <summary>
        /// ToolBox panel.
        /// </summary>
        public FrameworkElement ToolBoxPanel
        {
            get { return (FrameworkElement)GetValue(ToolBoxPanelProperty); }
            set { SetValue(ToolBoxPanelProperty, value); }
        }
        #endregion

        #region = ToolBarPanel =

        /// <summary>
        /// ToolBarPanel dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolBarPanelProperty = DependencyProperty.Register("ToolBarPanel", typeof(FrameworkElement), typeof(FramePopupImpl), new PropertyMetadata(null));

        /// <summary>
        /// ToolBarPanel Panel.
        /// </summary>
        public FrameworkElement ToolBarPanel
        {
            get { return (FrameworkElement)GetValue(ToolBarPanelProperty); }
            set { SetValue(ToolBarPanelProperty, value); }
        }
        #endregion

        #region = IsShow =

        /// <summary>
        /// <para>Whether whether layout is displayed or not.</para>
        /// <para>When hiding, do not need layout process such as measurement.</para>
        /// </summary>
        public bool IsShow { get; set; }
        #endregion

        #region = CallSetFocus =

        /// <summary>
        /// 値設定中を表す.
        /// </summary>
        public bool CallSetFocus { get; set; }
        #endregion

        #region = Dispose =
        /// <summary>
        /// Guards Dispose so a second call returns at once without touching references that are
        /// already cleared.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // The four panels, the placement target and the frame reference are cleared first. The
            // border is disposed and removed as Child only if it is still present.
            if (disposing)
            {
                this.TitleBar = null;
                this.MenuBar = null;
                this.ToolBoxPanel = null;
                this.ToolBarPanel = null;
                this.PlacementTarget = null;
                this.frameWindowRef = null;

                if (this.framePopupBorder != null)
                {
                    this.framePopupBorder.Dispose();
                    this.framePopupBorder = null;
                    this.Child = null;
                }
            }
            this.disposed = true;
        }
        #endregion

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // A close request (IsOpen turning false) runs OnClosing before base handling, giving
            // OnClosing the chance to hand focus back or to reopen the popup.
            if (e.Property == IsOpenProperty && (bool)e.NewValue == false)
            {
                this.OnClosing();
                // OnClosing may set IsOpen back to true, which re-enters this method with the true
                // value and runs base handling and IsShow there. Returning afterwards keeps the
                // outdated false value from being processed after that.
                if (this.IsOpen)
                {
                    // The popup was reopened in OnClosing; the close is no longer current.
                    return;
                }
            }
            base.OnPropertyChanged(e);

            // IsShow follows the open state: it is set here once IsOpen has turned true, and
            // cleared in OnClosed after the popup window has actually closed.
            if (e.Property == IsOpenProperty && (bool)e.NewValue == true)
            {
                this.IsShow = true;
            }
        }

        /// <summary>
        /// Decides what a close means. Outside a focus shift, Win32 focus goes back to the frame
        /// window's handle, and nothing is done when that handle is zero. While CallSetFocus is
        /// set, the close is treated as a side effect of the shift, and IsOpen is forced back to
        /// true.
        /// </summary>
        private void OnClosing()
        {
            if (this.CallSetFocus == false)
            {
                var hwnd = this.frameWindowRef.GetWindowHandle(true);
                if (hwnd != IntPtr.Zero)
                {
                    NativeMethods.SetFocus(hwnd);
                }
            }
            else
            {
                if (this.IsOpen == false)
                {
                    // 値設定中の場合は、保持する.
                    this.IsOpen = true;
                }
            }
        }


        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            // Only focus that lands on an EditImplBase makes the popup also move Win32 focus to
            // its own window.
            if (e.OriginalSource is EditImplBase)
            {
                // WPF はPopup がFocus を取るのに、Win32 Window にはFocus は発生しない。
                //   WebBrowser 等の場合、メッセージが受け取られない.
                // Focus を切り替えると、IsOpen が切られてしまうので、
                //   CallSetFocus に値設定中を表すフラグを持つ。
                var src = (HwndSource)PresentationSource.FromVisual(this.Child);
                if (src != null)
                {
                    var hn = src.Handle;

                    // The flag must be set before SetFocus. If moving Win32 focus makes WPF close
                    // the popup, OnPropertyChanged calls OnClosing while the flag is still true,
                    // and OnClosing then reopens the popup instead of focusing the frame.
                    this.CallSetFocus = true;

                    NativeMethods.SetFocus(hn);
                    if (this.IsOpen == false)
                    {
                        // 値設定中の場合は、保持する.
                        this.IsOpen = true;
                    }
                    // Cleared right after, so any later close takes the normal path that returns
                    // focus to the frame window.
                    this.CallSetFocus = false;
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.IsShow = false;
        }

        /// <summary>
        /// A mouse press or release anywhere in the popup turns off the frame's mnemonic mode.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.IsMnemonicMode = false;
            }
        }

        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.IsMnemonicMode = false;
            }
        }

        /// <summary>
        /// Key events are handed to the frame window with this popup as the source, so mnemonics
        /// typed while focus is in the popup are processed by the frame. KeyDown and KeyUp below
        /// are forwarded the same way.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForPreviewKeyDown(this, e);
            }
        }

        /// <summary>
        /// Process mnemonic.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForKeyDown(this, e);
            }
        }

        /// <summary>
        /// Process mnemonic.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForKeyUp(this, e);
            }
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);

            // When focus is about to enter the popup from outside (IsKeyboardFocusWithin is still
            // false), the frame's Focus is called. Moves between elements already inside the popup
            // skip this.
            if (this.frameWindowRef != null && this.IsKeyboardFocusWithin == false)
            {
                this.frameWindowRef.Focus();
            }
        }

        #region = FramePanel =
        /// <summary>
        /// Frame Possesion parts.
        /// </summary>
        public void AttachParts(FrameworkElement titleBar, FrameworkElement menuBar, FrameworkElement toolBoxPanel, FrameworkElement toolBarPanel)
        {
            // Any argument may be null, which leaves that part empty. DetachParts clears all four,
            // and Dispose does the same.
            this.TitleBar = titleBar;
            this.MenuBar = menuBar;
            this.ToolBoxPanel = toolBoxPanel;
            this.ToolBarPanel = toolBarPanel;
        }
        /// <summary>
        /// Detach.
        /// </summary>
        public void DetachParts()
        {
            this.TitleBar = null;
            this.MenuBar = null;
            this.ToolBoxPanel = null;
            this.ToolBarPanel = null;
        }
        #endregion
    }

    /// <summary>
    /// Slide-animated popup that stays open and hosts a single toolbox panel. It copies
    /// FramePopupImpl's IsShow tracking and input forwarding, but does nothing about focus when it
    /// closes. Each forwarding handler does nothing while frameWindowRef is null.
    /// </summary>
    public sealed class ToolBoxPopupImpl : Popup, IDisposable
    {
        private FrameWindow frameWindowRef;

        /// <summary>
        /// ToolBoxPanel dependency property.
        /// </summary>
        public static readonly DependencyProperty ToolBoxPanelProperty = DependencyProperty.Register("ToolBoxPanel", typeof(FrameworkElement), typeof(ToolBoxPopupImpl), new PropertyMetadata(null));

        /// <summary>
        /// ToolBox panel.
        /// </summary>
        public FrameworkElement ToolBoxPanel
        {
            get { return (FrameworkElement)GetValue(ToolBoxPanelProperty); }
            set { SetValue(ToolBoxPanelProperty, value); }
        }

        #region = IsShow =

        /// <summary>
        /// <para>Whether whether layout is displayed or not.</para>
        /// <para>When hiding, do not need layout process such as measurement.</para>
        /// </summary>
        public bool IsShow { get; set; }
        #endregion

        #region = Dispose =
        private bool disposed;
        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Repeat calls return at once. The first call drops the panel, the placement target and
        /// the frame reference.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.ToolBoxPanel = null;
                this.PlacementTarget = null;
                this.frameWindowRef = null;
            }
            this.disposed = true;
        }
        #endregion
        /// <summary>
        /// ToolBoxPopupImpl.
        /// </summary>
        public ToolBoxPopupImpl()
        {
            this.PopupAnimation = PopupAnimation.Slide;
            // With StaysOpen true, a mouse press outside the popup does not close it, so it closes
            // only when IsOpen is set to false.
            this.StaysOpen = true;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // Same IsShow rule as FramePopupImpl but without the closing check, so a close is
            // never cancelled here.
            if (e.Property == IsOpenProperty && (bool)e.NewValue == true)
            {
                this.IsShow = true;
            }
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.IsShow = false;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.IsMnemonicMode = false;
            }
        }

        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.IsMnemonicMode = false;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForPreviewKeyDown(this, e);
            }
        }

        /// <summary>
        /// Process mnemonic.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForKeyDown(this, e);
            }
        }

        /// <summary>
        /// Process mnemonic.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForKeyUp(this, e);
            }
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);

            if (this.frameWindowRef != null && this.IsKeyboardFocusWithin == false)
            {
                this.frameWindowRef.Focus();
            }
        }

        #region = SetPanel =
        /// <summary>
        /// Set toolbox panel.
        /// </summary>
        /// <param name="toolBoxPanel">ToolBox panel.</param>
        public void SetPanel(FrameworkElement toolBoxPanel)
        {
            // A null panel is allowed and just clears the property. A non-null panel is forced to
            // Visible, so it shows whatever its earlier Visibility was.
            this.ToolBoxPanel = toolBoxPanel;
            if (toolBoxPanel != null)
            {
                toolBoxPanel.Visibility = Visibility.Visible;
            }
        }
        #endregion
    }
}

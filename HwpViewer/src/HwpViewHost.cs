/*
 * Embeds a native document editing window in a WPF layout and builds the grid around it, which
 * holds a horizontal ruler, a vertical ruler and a ruler tab button. HwpAppView creates the ruler
 * hosts first and then an HwpViewHost. The HwpViewHost constructor has the native view proxy
 * create its window, hidden, under the frame's window, and passes it the rulers read back from the
 * owning HwpAppView. When WPF builds the hosted window, the view is shown and a per-frame render
 * hook starts, which repaints the native window once after each size change. Key events reach the
 * native view from WPF key handlers, while WndProc swallows raw key messages and routes mouse
 * activation, wheel and context menu messages. HwpAppView forwards scroll, ruler, focus and AI
 * edit button calls to the host, and most of these calls check for a missing host first.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Hwp;
using Hwp.Dlg;
using Hwp.XControl;
using HwpAppModule;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using HwpEngineWrapper;

namespace Hwp
{
    /// <summary>
    /// HwndHost subclass that owns one native view proxy. The native window is created in the
    /// constructor, not in BuildWindowCore, so its handle already exists when WPF asks for it.
    /// </summary>
    public sealed class HwpViewHost : HwndHost
    {
        /// <summary>
        /// The proxy is given appView as its view site before Create runs. SetRuler reads the
        /// rulers from appView, and GetHorzRuler and GetVertRuler return null until InitViewHost
        /// creates the ruler hosts, which it does before constructing this host.
        /// </summary>
        public HwpViewHost(HwpAppView appView, HwpFrame frame, HwpAppDocProxy doc)
        {
            Frame = frame;
            AppView = appView;
            this.AppViewProxy = new HwpAppViewProxy(doc);
            AppViewProxy.SetViewSiteCli(appView);
            viewHandle = this.AppViewProxy.Create(this.Frame.FrameProxy, Frame.GetWindowHandle());
            // The window stays hidden until BuildWindowCore shows it, once WPF parents it.
            NativeMethods.ShowWindowAsync(viewHandle, NativeMethods.SWHIDE);
            AppViewProxy.SetRuler(AppView.GetHorzRuler(), AppView.GetVertRuler());

            this.SizeChanged += OnSizeChanged;
            // Starts cleared, so no repaint is queued before the first size change. OnSizeChanged
            // sets it and the render hook clears it.
            IsNeedUpdate = false;
        }

        /// <summary>
        /// Releases the proxy and drops references only on the disposing path. The disposed flag
        /// makes a second call do nothing. DestroyWindowCore does nothing, so this is the only
        /// place the host releases the proxy.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Unhooked before the proxy is set to null, because OnSizeChanged dereferences
                // AppViewProxy without a null check.
                UnregisterEvent();

                if (AppViewProxy != null)
                {
                    AppViewProxy.Dispose();
                    AppViewProxy = null;
                }

                Frame = null;
                AppView = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Removing the Rendering handler also works when BuildWindowCore never ran, since removing
        /// a delegate that was never added has no effect.
        /// </summary>
        private void UnregisterEvent()
        {
            this.SizeChanged -= OnSizeChanged;
            CompositionTarget.Rendering -= OnCompositionTargetRendering;
        }

        /// <summary>
        /// WPF calls this when the host enters a visual tree. It returns the handle made in the
        /// constructor instead of creating a window, and the render hook runs only from this point
        /// on.
        /// </summary>
        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            NativeMethods.ShowWindowAsync(viewHandle, NativeMethods.SWSHOW);
            CompositionTarget.Rendering += OnCompositionTargetRendering;
            return new HandleRef(this, viewHandle);
        }

        /// <summary>
        /// Does nothing: the host does not destroy the native window here, and the proxy is
        /// released in Dispose.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {

        }

        /// <summary>
        /// Whenever the host gets WPF keyboard focus, this view becomes the frame's active view and
        /// the frame sends native focus to its main view.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            Frame.SetActiveView(AppView);
            Frame.FrameProxy.SetFocusMainView();
        }

        /// <summary>
        /// Records that the key press arrived at this host. OnKeyUp relays the release only when
        /// the matching press was seen here, so a key pressed elsewhere and released over the view
        /// is left unhandled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            isKeydown = true;
            // Handled is true only when the native view returns something other than KRET_NONE, so
            // unconsumed keys keep routing through WPF.
            e.Handled = SendKeyboardMessageToNativeView();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (isKeydown)
                e.Handled = SendKeyboardMessageToNativeView();
            else
                e.Handled = false;

            isKeydown = false;
        }

        /// <summary>
        /// Sees messages for the hosted window before the default HwndHost handling. Cases that
        /// return early with handled set never reach base.WndProc.
        /// </summary>
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 33: //WM_MOUSEACTIVATE
                    // If the native window lacks Win32 focus, focus is cleared and WPF focus is
                    // requested, which on success runs OnGotKeyboardFocus and its active-view
                    // update. If it already has focus, clearing and setting focus again
                    // re-delivers the focus change to it.
                    if (NativeMethods.GetFocus() != this.Handle)
                    {
                        NativeMethods.SetFocus(IntPtr.Zero);
                        this.Focus();
                    }
                    else
                    {
                        NativeMethods.SetFocus(IntPtr.Zero);
                        NativeMethods.SetFocus(Handle);
                    }
                    handled = true;
                    return IntPtr.Zero;

                case 522: //WM_MOUSEWHEEL
                case 526: //WM_MOUSEHWHEEL 
                    // Wheel input is dropped entirely while the smart tag manager reports that
                    // scrolling is not valid.
                    if (!HwpApp.ControlEngine.SmartTagManager.IsValidScroll())
                    {
                        handled = true;
                        return IntPtr.Zero;
                    }

                    // The native view gets the first chance at the wheel; any result other than
                    // KRET_NONE means it consumed the message.
                    if (AppViewProxy.RelayMessage(msg, wParam, lParam) != (int)HwpDef.KRET_CODE.KRET_NONE)
                    {
                        handled = true;
                        return IntPtr.Zero;
                    }
                    // For wheel messages lParam holds the cursor position in screen coordinates,
                    // and the hit tests below use that position. pt is a reused field, not a
                    // local.
                    pt.x = HwpFrameUtil.GET_X_LPARAM(lParam);
                    pt.y = HwpFrameUtil.GET_Y_LPARAM(lParam);
                    // Over the document space, or outside the frame, the view scrolls itself.
                    // Otherwise the cursor is over another workspace pane: focus moves to the
                    // window found there and the message falls through to base handling.
                    if (Frame.FrameWindow.HitTestDocumentSpace(pt) ||
                        !HwpFrameUtil.PtInFrame(Frame, pt)) //포커스 새로고침
                    {      
                        if (!HwpApp.ContextMenuManager.IsOpenedContextMenu(false)) // 컨텍스트 메뉴(윈도우 배율 등) 조작 시 화면 Scroll 되지 않도록 변경
                        {
                            // A return of 1 means the view scrolled. When the MK_HWHEEL bit is set
                            // in the low word of wParam, the current viewer frame is also asked to
                            // update the ruler command at Loaded priority.
                            if (AppViewProxy.OnMouseWheel(msg, wParam, lParam) == 1)
                            {
                                if ((HwpFrameUtil.LOWORD(wParam) & (int)HwpDef.WHEEL_FLAGS.MK_HWHEEL) != 0)
                                    HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.Update((int)HwpDef.Command.Ruler,
                                        Talretec.Controls.Views.FrameWindow.UpdatePriority.Loaded);
                                handled = true;
                                return IntPtr.Zero;
                            }
                        }
                    }
                    else
                    {
                        IntPtr hFocus = Frame.HitTestWorkspace(pt);
                        if (hFocus != IntPtr.Zero)
                            NativeMethods.SetFocus(hFocus);
                    }
                    
                    // Reached when the view did not consume the wheel, a context menu is open, or
                    // focus was redirected; base.WndProc then handles the message.
                    break;

                case NativeMethods.WM_CONTEXTMENU:
                    // 각각 중간에서 IPARAM == -1 체크후 처리 콜해줌
                    {
                        // wParam and lParam pass through unchanged. OpenContextMenu reuses this
                        // entry point with lParam set to -1.
                        AppViewProxy.OnContextMenu(wParam, lParam);
                        handled = true;
                        return IntPtr.Zero;
                    }

                case NativeMethods.WM_GETOBJECT:   //for IME Software Keyboard
                    // The proxy sets handled itself, and its return value goes back to the caller
                    // unchanged.
                    return AppViewProxy.OnGetObject((uint)msg, wParam, lParam, ref handled);
                // Raw key messages are swallowed so that the native view receives keys only
                // through RelayMessage in OnKeyDown and OnKeyUp.
                case 256: //WM_KEYDOWN
                case 257: //WM_KEYUP
                    {
                        handled = true;
                        return IntPtr.Zero;
                    }
            }
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        /// <summary>
        /// Flags a repaint and passes the new size truncated to whole units; for example, 800.6 by
        /// 600.4 becomes 800 by 600.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
            AppViewProxy.OnResized((int)e.NewSize.Width, (int)e.NewSize.Height);
        }

        /// <summary>
        /// Runs on every WPF frame after BuildWindowCore. It invalidates the whole client area
        /// (null rect) without erasing, at most once per size change, because the flag is cleared
        /// right after.
        /// </summary>
        private void OnCompositionTargetRendering(object sender, EventArgs e)
        {
            if (viewHandle != IntPtr.Zero && IsNeedUpdate)
            {
                NativeMethods.InvalidateRect(viewHandle, IntPtr.Zero, false);
                IsNeedUpdate = false;
            }
        }

        public HwpAppViewProxy GetNativeView()
            => AppViewProxy;

        /// <summary>
        /// The scroll command and position pass straight to the proxy. After Dispose the proxy is
        /// null and the call is ignored.
        /// </summary>
        public void OnVScroll(int command, int pos)
        {
            if (AppViewProxy != null)
                AppViewProxy.OnVScroll(command, pos);
        }
        public void OnHScroll(int command, int pos)
        {
            if (AppViewProxy != null)
                AppViewProxy.OnHScroll(command, pos);
        }
        public void RefreshScrollBar()
        {
            if (AppViewProxy != null)
            {
                AppViewProxy.RefreshScrollBar();
            }
        }

        /// <summary>
        /// Returns false after disposal. newAppView.AppViewProxy reads that view's host directly,
        /// so newAppView must still have its view host.
        /// </summary>
        public bool ChangeMemoListView(HwpAppView newAppView)
        {
            if (AppViewProxy == null)
                return false;

            return AppViewProxy.ChangeMemoListView(newAppView.AppViewProxy);
        }

        /// <summary>
        /// Takes the message from ComponentDispatcher.CurrentKeyboardMessage, the Win32 message
        /// behind the current WPF key event. The native view therefore gets the original message
        /// id, wParam and lParam rather than a WPF Key.
        /// </summary>
        private bool SendKeyboardMessageToNativeView()
        {
            if (viewHandle == IntPtr.Zero)
                return false;

            if (AppViewProxy == null)
                return false;

            IntPtr pwParam = ComponentDispatcher.CurrentKeyboardMessage.wParam;
            IntPtr plParam = ComponentDispatcher.CurrentKeyboardMessage.lParam;

            // A wParam of 229, the value labelled as the IME key, is not relayed, and the event is
            // reported as unhandled.
            if ((Int64)pwParam == 229) //Ime Key
                return false;

            return AppViewProxy.RelayMessage(ComponentDispatcher.CurrentKeyboardMessage.message, pwParam, plParam)
                != (int)HwpDef.KRET_CODE.KRET_NONE;
        }

        // 상하 스크롤바에서 마우스 우클릭 시 컨텍스트 메뉴가 표시되도록 함
        public void OpenContextMenu()
        {
            if (AppViewProxy != null)
            {
                // Calls the same entry as WM_CONTEXTMENU, with a zero wParam and an lParam of -1,
                // the value the native side checks for.
                AppViewProxy.OnContextMenu(default(IntPtr), new IntPtr(-1));
            }
        }

        /// <summary>
        /// Skips refocusing when the native window already holds Win32 focus; force refocuses
        /// anyway.
        /// </summary>
        public void SetFocus(bool force = false)
        {
            if (!IsFocuedNativeView || force)
                this.Focus();
        }

        /// <summary>
        /// Compares the thread's Win32 focus window with the host handle. Before the window is
        /// built Handle is zero, so the result is also true when no window on the thread has focus.
        /// </summary>
        public bool IsFocuedNativeView
            => NativeMethods.GetFocus() == this.Handle;

        private HwpFrame Frame
        {
            get;
            set;
        }

        private HwpAppView AppView
        {
            get;
            set;
        }

        /// <summary>
        /// Dispose sets this to null, which is what the null checks in the forwarding methods test
        /// for.
        /// </summary>
        public HwpAppViewProxy AppViewProxy
        {
            get;
            set;
        }

        private bool IsNeedUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Handle returned by the proxy's Create. A zero value means no window, and both the render
        /// hook and the key relay return early on it.
        /// </summary>
        private IntPtr viewHandle = IntPtr.Zero;
        // 키보드 TAB 이동을 방지하기 위해 Focus를 받을 수 없도록 수정
        static HwpViewHost()
        {
            // Continue for Tab and Ctrl+Tab lets focus navigation pass through the host to the
            // next element. None for directional navigation stops arrow keys from moving WPF focus
            // out of the view.
            KeyboardNavigation.ControlTabNavigationProperty.OverrideMetadata(typeof(HwpViewHost),
                new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
            KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(HwpViewHost),
                new FrameworkPropertyMetadata(KeyboardNavigationMode.None));
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(HwpViewHost),
                new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
        }

        /// <summary>
        /// Set by OnKeyDown, then read and cleared by OnKeyUp.
        /// </summary>
        bool isKeydown = false;
        bool disposed = false;
        /// <summary>
        /// Scratch point filled from each wheel message's lParam.
        /// </summary>
        POINT pt = new POINT();
    }

    public partial class HwpAppView : Grid, HwpEngineWrapper.IHwpViewSiteCli, Hwp.IHwpAppView, IDisposable
    {
        /// <summary>
        /// Raised when the hosted view's Loaded event fires, with this view as sender and the
        /// original routed args.
        /// </summary>
        public event EventHandler LoadedViewHost;

        /// <summary>
        /// Null before InitViewHost and after Dispose; most forwarding members check for this.
        /// </summary>
        HwpViewHost viewHost;
        HwpRulerHost horzRulerHost;
        HwpRulerHost vertRulerHost;
        HwpRulerTabButtonHost tabButtonHost; /*  tab button */
        bool disposed = false;

        private HwpFrame Frame
        {
            get;
            set;
        }

        private HwpAppDocProxy AppDocProxy
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the host directly, so it throws before InitViewHost or after Dispose, unlike
        /// GetNative, which returns null.
        /// </summary>
        public HwpAppViewProxy AppViewProxy
        {
            get { return viewHost.AppViewProxy; }
        }

        public bool IsFocusedEdittingView
        {
            get
            {
                return viewHost != null ? viewHost.IsFocuedNativeView : false;
            }
        }

        /// <summary>
        /// Returns null until InitViewHost creates the ruler hosts. HwpViewHost's constructor calls
        /// these getters, so the ruler hosts must be created before the view host.
        /// </summary>
        public HwpAppModule.HwpRulerCli GetHorzRuler()
        {
            if (horzRulerHost == null)
                return null;
            return horzRulerHost.RulerCli;
        }

        public HwpAppModule.HwpRulerCli GetVertRuler()
        {
            if (vertRulerHost == null)
                return null;
            return vertRulerHost.RulerCli;
        }
        // 한 뷰에서 재사용해야 하는 Scroll 관련 값 Storing
        public HwpEngineWrapper.ScrollInfo HorzScrollInfo { get; set; }
        public HwpEngineWrapper.ScrollInfo VertScrollInfo { get; set; }

        /// <summary>
        /// With isInitViewHost false the caller must run InitViewHost later. The scroll info
        /// objects are created after InitViewHost, so they are still null while it runs.
        /// </summary>
        public HwpAppView(HwpFrame frame, HwpAppDocProxy doc, bool isInitViewHost = true)
        {
            // EditView, HorzRuler, VertRuler and RulerTabButton are named elements from the
            // markup, and the row and column definitions that SetVisibleRuler resizes come from it
            // too.
            this.InitializeComponent();
            Frame = frame;
            AppDocProxy = doc;
            PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;

            if (isInitViewHost)
                InitViewHost();
            // 한 뷰에서 재사용해야 하는 Scroll 관련 값 Storing
            HorzScrollInfo = new HwpEngineWrapper.ScrollInfo();
            VertScrollInfo = new HwpEngineWrapper.ScrollInfo();
        }

        /// <summary>
        /// The tab button host comes first because the horizontal ruler host takes it, while the
        /// vertical one gets none. The view host comes after both rulers because its constructor
        /// reads them.
        /// </summary>
        public void InitViewHost()
        {
            tabButtonHost = new HwpRulerTabButtonHost(Frame.FrameWindow);
            horzRulerHost = new HwpRulerHost(Frame.FrameWindow, false, tabButtonHost);
            vertRulerHost = new HwpRulerHost(Frame.FrameWindow, true, null);

            viewHost = new HwpViewHost(this, Frame, AppDocProxy);
            EditView.Content = viewHost;
            HorzRuler.Content = horzRulerHost;
            VertRuler.Content = vertRulerHost;
            RulerTabButton.Content = tabButtonHost; /*  tab button */

            // Runs after viewHost exists, so the view flag check in SetVisibleRuler applies to the
            // frame's stored ruler settings.
            SetVisibleRuler(HwpDef.Orientation.Horizontal, Frame.IsVisibleRuler(HwpDef.Orientation.Horizontal));
            SetVisibleRuler(HwpDef.Orientation.Vertical, Frame.IsVisibleRuler(HwpDef.Orientation.Vertical));

            // viewHost_Loaded re-raises this as LoadedViewHost.
            viewHost.Loaded += viewHost_Loaded;
        }

        /// <summary>
        /// Dereferences viewHost, so it must run before Dispose releases the host.
        /// </summary>
        private void UnregisterEvent()
        {
            viewHost.Loaded -= viewHost_Loaded;
        }

        /// <summary>
        /// The tunnelling event runs for a left click on any child, including the rulers, before
        /// that child handles it. SetFocus(false) does nothing when the native view already has
        /// focus.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Left Click 으로 인한 포커스 상실시 즉시 회복
            if (viewHost != null)
                viewHost.SetFocus(false);
        }

        private void viewHost_Loaded(object sender, RoutedEventArgs e)
        {
            if (LoadedViewHost != null)
                LoadedViewHost(this, e);
        }

        /// <summary>
        /// Runs only the managed path; no finalizer is declared, so Dispose(false) is never called
        /// here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the view host, both ruler hosts and the tab button host, nulling each field so
        /// later forwarding calls do nothing. No base Dispose is called, since Grid is not
        /// disposable.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                if (viewHost != null)
                {
                    viewHost.Dispose();
                    viewHost = null;
                }

                if (horzRulerHost != null)
                {
                    horzRulerHost.Dispose();
                    horzRulerHost = null;
                }

                if (vertRulerHost != null)
                {
                    vertRulerHost.Dispose();
                    vertRulerHost = null;
                }

                if (tabButtonHost != null)
                {
                    tabButtonHost.Dispose();
                    tabButtonHost = null;
                }

                Frame = null;
                AppDocProxy = null;
            }

            disposed = true;
        }

        public HwpAppDocProxy GetDocument()
            => AppDocProxy;

        public HwpFrame GetFrame()
            => Frame;

        /// <summary>
        /// Returns null before InitViewHost or after Dispose. IsValid and the IHwpAppView.GetNative
        /// implementation go through here.
        /// </summary>
        public HwpAppViewProxy GetNative()
        {
            if (viewHost == null)
                return null;
            return viewHost.GetNativeView();
        }

        /// <summary>
        /// Explicit interface member mapped onto FrameworkElement.Cursor, so setting the cursor
        /// through the interface changes this grid's cursor.
        /// </summary>
        System.Windows.Input.Cursor IHwpAppView.Cursor
        {
            get
            {
                return Cursor;
            }
            set
            {
                Cursor = value;
            }
        }


        HwpAppModule.IHwpAppViewCli IHwpAppView.GetNative()
        {
            return GetNative();
        }

        public void OnHScroll(int command, int pos)
        {
            if (viewHost != null)
                viewHost.OnHScroll(command, pos);
        }

        public void OnVScroll(int command, int pos)
        {
            if (viewHost != null)
                viewHost.OnVScroll(command, pos);
        }

        public void OpenContextMenu()
        {
            if (viewHost != null)
                viewHost.OpenContextMenu();
        }

        public void RefreshScrollBar()
        {
            if (viewHost != null)
            {
                viewHost.RefreshScrollBar();
            }
        }

        /// <summary>
        /// Both rulers are hidden whatever the result; hiding never takes the early return in
        /// SetVisibleRuler.
        /// </summary>
        public bool ChangeMemoListView(HwpAppView newView)
        {
            bool ret = viewHost.ChangeMemoListView(newView);

            SetVisibleRuler(HwpDef.Orientation.Horizontal, false);
            SetVisibleRuler(HwpDef.Orientation.Vertical, false);

            return ret;
        }

        /// <summary>
        /// Only removes the host from EditView. The host itself stays in viewHost, and Dispose can
        /// still release it later.
        /// </summary>
        public void DetachViewHost()
        {
            EditView.Content = null;
        }

        public void FocusViewHost(bool force = false)
        {
            if (viewHost != null)
                viewHost.SetFocus(force);
        }

        /// <summary>
        /// Throws if viewHost is null. Returns zero when the proxy has no engine view yet;
        /// otherwise returns the engine view's own handle.
        /// </summary>
        public IntPtr GetWindowHandle()
        {
            HwpViewProxy viewProxy = viewHost.GetNativeView().GetHwpView();
            if (viewProxy == null)
                return IntPtr.Zero;

            return viewProxy.GetWindowHandle();
        }

        /// <summary>
        /// WPF IsVisible is also false when an ancestor is hidden or the view is not shown, not
        /// only when the ruler is collapsed.
        /// </summary>
        public bool IsRulerVisible(HwpDef.Orientation orient)
        {
            if (orient == HwpDef.Orientation.Horizontal)
                return HorzRuler.IsVisible;
            else
                return VertRuler.IsVisible;
        }

        /// <summary>
        /// Falls back to 0 when the view is not ready.
        /// </summary>
        public uint GetZoomType()
        {
            if (IsValid())
                return this.GetNative().GetHwpView().GetZoomType();

            return 0;
        }

        /// <summary>
        /// 개체 사용 가능 여부를 
        /// 내부적으로 사용중임
        /// </summary>
        public bool IsValid()
        {
            // Valid means both the proxy and its engine view exist.
            HwpAppViewProxy nativeView = GetNative();
            if (nativeView == null)
                return false;

            if (nativeView.GetHwpView() == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the members below, these two have no null checks, so they need an initialized
        /// view that has not been disposed.
        /// </summary>
        public bool IsMasterPageView()
        {
            return this.GetNative().IsMasterPageView();
        }

        public void OnIdle()
        {
            this.GetNative().UpdateRulerInfo();
        }


        /// <summary>
        /// Each AI edit button member acts only when the host, its proxy and the engine view all
        /// exist; the call itself goes to the single shared manager instance.
        /// </summary>
        public void CreateAIEditVieweButton()
        {
            if(viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.CreateButton();
            }
        }

        public void RemoveAIEditViewButton()
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.RemoveButton();
            }
        }

        public void UpdateAIEditViewButtonPosition()
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.UpdatePosition();
            }
        }

        public void SetAIEditViewButtonIsHideForSelectionCheck()
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.SetIsHideForSelectionCheck();
            }
        }

        /// <summary>
        /// Returns false when the view is not ready, the same value as a manager answer of false.
        /// </summary>
        public bool GetAIEditViewButtonIsHide()
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                return HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.GetIsHide();
            }

            return false;
        }

        public void SetAIEditViewButtonIsHide(bool isHide)
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.SetIsHide(isHide);
            }
        }

        public bool GetAIEditViewButtonHwpViewCreatedFlag()
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                return HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.GetHwpViewCreatedFlag();
            }

            return false;
        }

        public void SetAIEditViewButtonHwpViewCreatedFlag(bool flag)
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.SetHwpViewCreatedFlag(flag);
            }
        }

        public bool GetAIEditViewButtonHwpViewReleasedFlag()
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                return HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.GetHwpViewReleasedFlag();
            }

            return false;
        }

        public void SetAIEditViewButtonHwpViewReleasedFlag(bool flag)
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                HwpEngineWrapper.HwpAIEditViewButtonManagerCli.Instance.SetHwpViewReleasedFlag(flag);
            }
        }

        /// <summary>
        /// Asks the engine view to redraw directly, unlike the host's render hook, which only
        /// invalidates the window.
        /// </summary>
        public void Redraw()
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                hwpViewProxy.Redraw();
            }
        }

        /// <summary>
        /// SmartTag 의 Notify 를 건다.
        /// </summary>
        public void NotifySmartTag(HwpDef.HwpSmartTagNotify nNotifyType)
        {
            if (viewHost != null &&
                viewHost.GetNativeView() != null &&
                viewHost.GetNativeView().GetHwpView() != null)
            {
                HwpEngineWrapper.HwpViewProxy hwpViewProxy = viewHost.GetNativeView().GetHwpView();

                // The engine view and the notify type, cast to an unsigned value, go to the shared
                // smart tag manager.
                HwpEngineWrapper.HwpSmartTagManagerCli.Instance.Notify(hwpViewProxy, (uint)nNotifyType);
            }
        }

        /// <summary>
        /// Throws after Dispose, because it dereferences viewHost without a check.
        /// </summary>
        public bool IsEqual(IntPtr pNativeAppView)
            => this.viewHost.GetNativeView().IsEqual(pNativeAppView);

        public void SetVisibleRuler(HwpDef.Orientation orientation, bool visible)
        {
            // When bit 0x1000 is set in the native view flags, requests to show a ruler are
            // ignored, while requests to hide one still go through.
            if (viewHost != null && (viewHost.GetNativeView().GetViewFlag() & 0x1000u) != 0)
            {
                if (visible == true)
                {
                    return;
                }
            }

            if (orientation == HwpDef.Orientation.Horizontal)
            {
                if (visible == false)
                {
                    if (HorzRuler != null && RulerTabButton != null)
                    {
                        HorzRuler.Visibility = Visibility.Collapsed;
                        RulerTabButton.Visibility = Visibility.Collapsed;  //** tab button

                        // 가로,세로 ruler 안 보일 때 가로 ruler 이 남아 있는 경우
                        RowDefinitions[0].Height = new GridLength(0);
                    }
                }
                else
                {
                    if (HorzRuler != null && RulerTabButton != null)
                    {
                        HorzRuler.Visibility = Visibility.Visible;
                        RulerTabButton.Visibility = Visibility.Visible; //** tab button

                        // The row height is restored from the HorzRuler element's Height. An unset
                        // (NaN) Height would make GridLength throw.
                        RowDefinitions[0].Height = new GridLength(HorzRuler.Height);
                    }
                }
                // The host's Visible flag is updated even when the named elements are null.
                if (horzRulerHost != null)
                {
                    horzRulerHost.Visible = visible;
                }
            }
            else
            {
                if (visible == false)
                {
                    if (VertRuler != null)
                    {
                        VertRuler.Visibility = Visibility.Collapsed;
                        
                        // 가로,세로 ruler 안 보일 때 세로 ruler 이 남아 있는 경우
                        ColumnDefinitions[0].Width = new GridLength(0);
                    }
                }
                else
                {
                    if (VertRuler != null)
                    {
                        VertRuler.Visibility = Visibility.Visible;

                        // The column width is restored from VertRuler.Width, with the same NaN
                        // rule as the horizontal row.
                        ColumnDefinitions[0].Width = new GridLength(VertRuler.Width);
                    }
                }
                if (vertRulerHost != null)
                {
                    vertRulerHost.Visible = visible;
                }
            }
        }

        /// <summary>
        /// The frame's layout manager keeps the scroll state and uses this view to choose it; bar
        /// selects which scroll bar.
        /// </summary>
        public void GetScrollInfo(int bar, HwpEngineWrapper.ScrollInfo scInfo)
            => Frame.LayoutManager.GetScrollInfo(this, bar, scInfo);

        public void SetScrollInfo(int bar, HwpEngineWrapper.ScrollInfo scInfo)
            => Frame.LayoutManager.SetScrollInfo(this, bar, scInfo);

        /// <summary>
        /// Converts a Win32 virtual key to a WPF Key and builds a synthetic KeyEventArgs with
        /// timestamp 0 on this view's presentation source. Returns false when the view is not in a
        /// visual tree, and otherwise true when the frame's shortcut processor returns a result.
        /// </summary>
        public bool ProcessShortCut(int key)
        {
            var virtualKeys = System.Windows.Input.KeyInterop.KeyFromVirtualKey(key);

            var source = PresentationSource.FromVisual(this);
            if (source == null)
                return false;

            KeyEventArgs keyArgs =
                   new KeyEventArgs(
                   Keyboard.PrimaryDevice,
                   source,
                   0,
                   virtualKeys);

            // The context comes from the layout manager's active view, which need not be this
            // view.
            IHwpAppViewCli nativeView = Frame.LayoutManager.ActiveView.GetNative();
            int contextID = nativeView.GetContextID(-1, -1);
            // Page covers every other context. For example, a table cell context selects
            // TableCell, and any of the five drawing contexts selects DrawObject.
            ShortCutMode mode = ShortCutMode.Page;

            if (contextID == (int)Talretec.Controls.ENGINEDEF.LAYOUT_CONTEXT_TYPE.CONTEXT_TABLE_CELL)
                mode = ShortCutMode.TableCell;
            else if (contextID == (int)Talretec.Controls.ENGINEDEF.LAYOUT_CONTEXT_TYPE.CONTEXT_PICTURE)
                mode = ShortCutMode.Picture;
            else if (contextID == (int)Talretec.Controls.ENGINEDEF.LAYOUT_CONTEXT_TYPE.CONTEXT_DRAW_OBJECT_EDIT_BOX ||
                contextID == (int)Talretec.Controls.ENGINEDEF.LAYOUT_CONTEXT_TYPE.CONTEXT_DRAW_OBJECT_STEP_3D ||
                contextID == (int)Talretec.Controls.ENGINEDEF.LAYOUT_CONTEXT_TYPE.CONTEXT_DRAW_OBJECT_GENERAL ||
                contextID == (int)Talretec.Controls.ENGINEDEF.LAYOUT_CONTEXT_TYPE.CONTEXT_DRAW_OBJECT_DRAWTEXT_BOX ||
                contextID == (int)Talretec.Controls.ENGINEDEF.LAYOUT_CONTEXT_TYPE.CONTEXT_DRAWTEXT)
                mode = ShortCutMode.DrawObject;
            else if (contextID == (int)Talretec.Controls.ENGINEDEF.LAYOUT_CONTEXT_TYPE.CONTEXT_EMBEDDED_EQUATION)
                mode = ShortCutMode.Equation;

            return this.Frame.FrameWindow.ProcessShortCut(keyArgs, mode, true) != null ? true : false;
        }
    }
}

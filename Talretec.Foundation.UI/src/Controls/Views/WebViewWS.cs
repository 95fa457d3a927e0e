/*
 * Hosts a native browser, reached through TalretecWebBrowserProxy, inside a workspace item.
 * OnInitialized builds a Panel, border and grid tree, then hooks Loaded, visibility and parent
 * changes. Once the element is loaded, DrawBrowser creates a helper Window, hooks its message
 * procedure and asks the proxy to create the browser under that window's handle with Url. The
 * browser then reports back through window messages. A load-start message makes OnLoadStart add a
 * WebView widget into the grid, and other custom messages are passed on to the framework or the
 * add-in manager. Dispose tears all of this down: the widgets, then the proxy and its hook, the
 * helper window and the event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

using Newtonsoft.Json;

using Talretec.Base.Type;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Util;

namespace Talretec.Controls.Views
{
    public class WebViewWS : WorkspaceItem
    {
        #region Variable
        protected Grid content;
        protected Border border;
        protected Grid grid;
        /// <summary>
        /// Created in DrawBrowser and destroyed and nulled in Dispose.
        /// </summary>
        protected TalretecWebBrowserProxy browserProxy;
        /// <summary>
        /// Set only after createBrowser has run. This keeps DrawBrowser, which runs on every
        /// location and parent change, from creating a second browser.
        /// </summary>
        protected bool loadedBrowser;
        /// <summary>
        /// Created asynchronously in OnLoadStart and null until the first load-start message
        /// arrives.
        /// </summary>
        protected Talretec.Controls.Widgets.WebView webView;

        /// <summary>
        /// Handle of the helper window. The browser is created under it, and WindowProc receives
        /// its messages.
        /// </summary>
        IntPtr handle = IntPtr.Zero;
        Window window;
        Window parentWindow;

        /// <summary>
        /// Kept so that RemoveHook can be given the same delegate and so that the null check in
        /// DrawBrowser adds the hook only once.
        /// </summary>
        HwndSourceHook sourceHook;
        private bool disposed = false;

        /// <summary>
        /// Custom message numbers the browser sends to the helper window; WindowProc dispatches on
        /// them.
        /// </summary>
        const int WM_LOADSTART = 1126;
        const int WM_LOADERROR = 1128;
        const int WM_EXTERNAL_ADDIN = 1135;
        const int WM_HWPCTRLCOMMAND = 1138;
        const int WM_EXTERNAL = 1139;
        #endregion

        public virtual string Url { get; set; }

        #region Object Instace
        public WebViewWS(Engine engine, string url)
            : base(engine)
        {
            this.Initialized += OnInitialized;
            Url = url;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
                if (webView != null) webView.Dispose();
                if (grid != null) grid.Dispose();
                if (border != null) border.Dispose();
                if (browserProxy != null)
                {
                    // The hook is removed before destroyBrowser, so messages sent while the
                    // browser shuts down are no longer handled by WindowProc.
                    Engine.Framework.ExecuteCommand_HwpCtrl(browserProxy, new IntPtr(-1));
                    if (sourceHook != null && handle != IntPtr.Zero)
                    {
                        HwndSource source = HwndSource.FromHwnd(handle);
                        source.RemoveHook(sourceHook);
                        sourceHook = null;
                    }

                    browserProxy.destroyBrowser(browserProxy.browserObj);
                    browserProxy.Delete();
                    browserProxy.Dispose();
                    browserProxy = null;
                }
                Url = null;
                handle = IntPtr.Zero;


                if (window != null)
                {
                    window.Activated -= Window_Activated;
                    // The helper window is closed only after the browser that was parented to it
                    // has been destroyed.
                    window.Close();
                }
                window = null;

                if (parentWindow != null) parentWindow.DpiChanged -= ParentWindow_DpiChanged;
                parentWindow = null;
                this.Initialized -= OnInitialized;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        public override bool IsUsable()
        {
            return true;
        }

        /// <summary>
        /// The content check builds the tree only once. Content ends up pointing at the inner grid,
        /// which is where OnLoadStart later adds the WebView widget.
        /// </summary>
        public virtual void OnInitialized(object sender, EventArgs e)
        {
            // Root
            if (this.content == null)
            {
                this.Panel = Grid.Create(Engine);
                this.Panel.Width = AttrType.s_Fill;
                this.Panel.Height = AttrType.s_Fill;


                this.border = Talretec.Controls.Widgets.Border.Create(Engine);
                this.border.Width = AttrType.s_Fill;
                this.border.Height = AttrType.s_Fill;
                this.border.BorderVisibility = false;

                this.Panel.Add(this.border);

                grid = Grid.Create(Engine);
                grid.Width = AttrType.s_Fill;
                grid.Height = AttrType.s_Fill;

                border.SetContent(grid);
                this.content = grid;
            }

            // Runs before any proxy exists, since proxies are created only later in DrawBrowser.
            TalretecWebBrowserUtil.Init();

            GetNativeImpl().Loaded += WebViewWS_Loaded;
            VisibilityChanged += WebViewWS_VisibilityChanged;
            ParentChanged += WebViewWS_ParentChanged;
        }

        public override void OnItemDisposing()
        {
            if (webView != null)
                webView.HideWindow();
        }


        /// <summary>
        /// Only a floating workspace marks the WebView for update when its size changes.
        /// </summary>
        public override void NotifySizeChanged()
        {
            base.NotifySizeChanged();
            if (webView != null && this.Workspace != null && this.Workspace.Floating)
                webView.IsNeedUpdate = true;
        }

        /// <summary>
        /// Tells the page about visibility through a "VisibilityStatus" message with "true" or
        /// "false". The native browser window gets focus only when the item is shown and its
        /// workspace is docked rather than floating.
        /// </summary>
        private void WebViewWS_VisibilityChanged(object sender, EventArgs e)
        {

            if (browserProxy != null && loadedBrowser)
            {
                browserProxy.sendBrowserMessage(this.browserProxy.browserObj, "VisibilityStatus", VisibilityStatus == AttrType.Visibility.Show ? "true" : "false");

                if (VisibilityStatus == AttrType.Visibility.Show && this.Workspace != null && this.Workspace.Floating == false)
                    Native.NativeMethods.SetFocus(this.browserProxy.getBrowserHandle(this.browserProxy.browserObj));
            }
        }

        private void WebViewWS_ParentChanged(object sender, EventArgs e)
        {
            // The sender carries the new parent window handle as an IntPtr.
            SetParent((IntPtr)sender);
            DrawBrowser();
        }

        private void SetParent(IntPtr parenthwnd)
        {
            // Reparenting is skipped until the proxy is loaded and the WebView exists, and a zero
            // handle is ignored.
            if (browserProxy != null && browserProxy.IsLoaded() && parenthwnd != IntPtr.Zero && webView != null)
                webView.SetParent(parenthwnd);
        }

        /// <summary>
        /// Loaded can fire again when the element re-enters a tree. The old window's DpiChanged
        /// handler is removed first, so only the current window is subscribed. The browser is drawn
        /// here only if no proxy exists yet.
        /// </summary>
        private void WebViewWS_Loaded(object sender, EventArgs e)
        {
            if (parentWindow != null)
                parentWindow.DpiChanged -= ParentWindow_DpiChanged;

            this.parentWindow = Window.GetWindow(GetNativeImpl());

            if (parentWindow != null)
                parentWindow.DpiChanged += ParentWindow_DpiChanged;

            if (browserProxy == null)
                DrawBrowser();
        }

        private void ParentWindow_DpiChanged(object sender, DpiChangedEventArgs e)
        {
            if (webView != null)
                webView.IsNeedUpdate = true;
        }

        public override bool OnBeforeShowVisibilityStatus()
        {
            return IsUsable();
        }

        public override void NotifyLocationChanged()
        {
            base.NotifyLocationChanged();
            if (this.Workspace != null)
                DrawBrowser();
        }

        /// <summary>
        /// Returns early without a workspace and does nothing once loadedBrowser is true. If the
        /// proxy is not loaded yet, the window, proxy and hook are still created and kept, and
        /// loadedBrowser stays false. A later call, for example from NotifyLocationChanged, then
        /// retries only the createBrowser step.
        /// </summary>
        private void DrawBrowser()
        {
            if (this.Workspace == null) return;

            var modUrl = Url;
            if (loadedBrowser == false)
            {
                if (browserProxy == null)
                {
                    browserProxy = new TalretecWebBrowserProxy();
                }

                if (window == null && handle == IntPtr.Zero)
                {
                    window = new Window();
                    window.Activated += Window_Activated;
                    handle = new WindowInteropHelper(window).Handle;
                    // Handle reads zero until the window's HWND exists. EnsureHandle creates it
                    // without showing the window.
                    if (handle == IntPtr.Zero) handle = new WindowInteropHelper(window).EnsureHandle();
                }

                if (sourceHook == null && handle != IntPtr.Zero)
                {
                    sourceHook = WindowProc;
                    HwndSource source = HwndSource.FromHwnd(handle);
                    source.AddHook(sourceHook);
                }

                if (browserProxy != null && browserProxy.IsLoaded())
                {
                    // The browser is created with an empty, zero-size rectangle.
                    browserProxy.createBrowser(browserProxy.browserObj, handle, TalretecWebBrowserProxy.ToRECT(new Rect()), modUrl);
                    browserProxy.setNeedSystemUIPopup(browserProxy.browserObj, true);
                    browserProxy.setPopupAsOtherBrowser(browserProxy.browserObj, true);
                    // The devtools menu is shown only when the framework option "EnableDevtools"
                    // is set.
                    if (Engine.Framework.IsOption("EnableDevtools"))
                        browserProxy.showDevToolsMenu(browserProxy.browserObj, true);
                    this.loadedBrowser = true;
                }
            }
        }

        /// <summary>
        /// Activating the helper window hands activation back to the current frame.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (this.Engine != null && this.Engine.FrameSite.CurrentFrame != null)
            {
                this.Engine.FrameSite.CurrentFrame.Activate();
            }
        }

        /// <summary>
        /// Returns true only when the web check yields neither Fail nor OfflineMode. Fail also
        /// shows a network warning, while OfflineMode returns false without any message.
        /// </summary>
        protected bool CheckInternetConnection()
        {
            bool checkResult = false;

            var checkState = HelpUtil.CheckEnableWeb(this.Engine, this.Url, "IDS_InternetCheck", "IDS_AppName", true);

            if (checkState == EnableWebState.Fail)
            {
                string SSS = Engine.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED", false);

                Engine.Framework.WarningMessage(SSS, Engine.StringManager.AppName);
                checkResult = false;
            }
            else if (checkState == EnableWebState.OfflineMode)
            {
                checkResult = false;
			}
            else
			{
				checkResult = true;
			}

            return checkResult;
		}

        /// <summary>
        /// Every message is ignored while the item is not shown. The method returns zero and never
        /// sets handled, so each message still gets default processing.
        /// </summary>
        protected virtual IntPtr WindowProc(IntPtr hwnd, Int32 msg, IntPtr
        wParam, IntPtr lParam, ref bool handled)
        {
            if (Visibility != AttrType.Visibility.Show) return IntPtr.Zero;

            switch (msg)
            {
                case 0x0002: //WM_DESTROY
                    // Removes the hook so it is not called again for the destroyed window.
                    if (sourceHook != null)
                    {
                        HwndSource source = HwndSource.FromHwnd(handle);
                        source.RemoveHook(sourceHook);
                        sourceHook = null;
                    }
                    break;
                case 0x0006: //WM_ACTIVATE
                    break;
                case NativeConst.WM_SETFOCUS:
                    break;
                case 0x0008: //WM_KILLFOCUS
                    // In WM_KILLFOCUS, a zero wParam means focus left for no window. Popup views
                    // are then deactivated only when the current frame is not active.
                    if (wParam == IntPtr.Zero)
                    {
                        if (!this.Engine.FrameSite.CurrentFrame.IsActive)
                        {
                            this.Engine.FrameSite.CurrentFrame.DeactivatePopupView();
                        }
                    }
                    break;
                case WM_LOADSTART:
                    OnLoadStart();
                    break;
                case WM_LOADERROR:
                    Debug.OutputDebugString(Engine, "OfficeAIPopup::WM_LOADERROR: ");
                    break;
                case WM_HWPCTRLCOMMAND:
                    // The lParam from the browser is passed through unchanged.
                    Engine.Framework.ExecuteCommand_HwpCtrl(browserProxy, lParam);
                    break;
                case WM_EXTERNAL:
                    Engine.FrameSite.AddinManager.ExecuteFrame(lParam, browserProxy);
                    break;
                case WM_EXTERNAL_ADDIN:
                    // lParam points to a UTF-16 JSON string that is forwarded to the framework as
                    // "Execute". Unless its CallBackName is "None", the page gets "OK" back under
                    // that name. For example, {"CallBackName":"onDone"} leads to
                    // sendBrowserMessage(browserObj, "onDone", "OK").
                    string result = Marshal.PtrToStringUni(lParam);
                    Engine.Framework.ExecuteCommand_ExternalAddin("Execute", result);
                    var jsResult = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (jsResult["CallBackName"].ToString().Equals("None") == false)
                        SendMessage(jsResult["CallBackName"].ToString(), "OK");
                    break;
                default:
                    break;
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// The widget is created through BeginInvoke at Input priority, so it runs after the
        /// current message has been handled. The webView check keeps a later load-start message
        /// from adding another widget once one exists.
        /// </summary>
        private void OnLoadStart()
        {
            if (browserProxy != null && browserProxy.IsLoaded() && webView == null)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action (() =>
                {
                    this.webView = Talretec.Controls.Widgets.WebView.Create(this.Engine, this.Id, this.browserProxy);
                    this.content.Add(this.webView);
                    
                }), DispatcherPriority.Input);
            }
            else
            {
                Debug.OutputDebugString(Engine, "WebViewWS::SetWebView error");
            }
        }
        /// <summary>
        /// Does nothing once the proxy has been released.
        /// </summary>
        private void SendMessage(string callback, string msg)
        {
            if (browserProxy != null)
                browserProxy.sendBrowserMessage(browserProxy.browserObj, callback, msg);
        }
        #endregion

    }
}

/*
 * A dialog base that embeds a native browser, created through TalretecWebBrowserProxy, in a WPF
 * dialog window and listens to that window's messages. OnInitDialog creates the content grid.
 * OnDefaultMeasured installs the message hook and creates the browser on the window handle.
 * WindowProc then adds the WebView to the grid on WM_LOADCOMPLETE and forwards the page's custom
 * commands to Engine.Framework. OnClosing removes the hook and destroys the browser, and OnClosed
 * calls Dispose. Each step checks and nulls sourceHook and browserProxy, so later steps skip what
 * earlier ones released.
 */
using Talretec.Base.Type;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Talretec.Controls.Views
{
    public class WebViewDlg : Dialog
    {
        #region Window message
        protected const int WM_DESTROY = 0x0002;
        protected const int WM_KILLFOCUS = 0x0008;
        protected const int WM_KEYDOWN = 0x0100;
        protected const int WM_EXITSIZEMOVE = 0x0232;
        /// <summary>
        /// The decimal ids are custom messages handled in WindowProc and its overrides. Several of
        /// them carry a pointer to a UTF-16 string in lParam or wParam.
        /// </summary>
        protected const int WM_LOADCOMPLETE = 1126;
        protected const int WM_LOADERROR = 1128;
        protected const int WM_POST_AI_COMMAND = 1134;
        protected const int WM_ONCOMMAND = 1135;
        protected const int WM_DRAGENTER = 1137;
        protected const int WM_HWPCTRL_COMMAND = 1138;
        #endregion Window message

        /// <summary>
        /// Created on WM_LOADCOMPLETE, or earlier by OfficeAIPopup.ResizeView, and added to
        /// content.
        /// </summary>
        protected WebView webView;
        protected Grid content;
        private IntPtr handle = IntPtr.Zero;
        #region Member variable
        /// <summary>
        /// One proxy per dialog. It is created in OnDefaultMeasured and released and set to null in
        /// OnClosing or Dispose.
        /// </summary>
        protected TalretecWebBrowserProxy browserProxy;
        /// <summary>
        /// Kept so the same delegate can be removed later; null means no hook is installed.
        /// </summary>
        private HwndSourceHook sourceHook;
        /// <summary>
        /// Set once OnDefaultMeasured has run. OnClosing removes the hook and destroys the browser
        /// only after that.
        /// </summary>
        private bool dlgLoaded = false;
        protected bool loadedBrowser = false;
        protected Thickness dlgBorder;
        protected double dlgBorderWidth;
        protected double dlgBorderHeight;
        protected double titleBarBorderHeight;
        protected double titleBarHeight;
        private bool disposed = false;
        #endregion
        #region Property
        public string Url { get; set; }
        public bool isAutoClosed { get; set; }
        public bool isTransparency { get; set; }
        #endregion Property

        public WebViewDlg(Engine engine, string source, string uxxmlPath = "common_web_dlg.xml")
           : base(engine, uxxmlPath)
        {
            // Border totals come from the skin thickness. Example: Left 1 and Right 1 give a
            // dlgBorderWidth of 2, which subclasses add to page sizes.
            dlgBorder = (Thickness)Engine.SkinManager.Dic["_Dialog.Thickness"];
            dlgBorderWidth = dlgBorder.Left + dlgBorder.Right;
            dlgBorderHeight = dlgBorder.Top + dlgBorder.Bottom;
            Thickness titleBarBorder = (Thickness)Engine.SkinManager.Dic["_Dialog.TitleBar.Thickness"];
            titleBarBorderHeight = titleBarBorder.Top + titleBarBorder.Bottom;
            titleBarHeight = (double)Engine.SkinManager.Dic["_Dialog.TitleBar.Height"];
            Url = source;
            UsingWebView = true;
        }

        #region Base
        protected override void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                UnregisterEvent();
                
                if (webView != null)
                {
                    webView.Dispose();
                }
                if(content != null)
                {
                    content.Dispose();
                }
                // Teardown order is to notify the framework through ExecuteCommand_HwpCtrl,
                // destroy the browser, then delete and dispose the proxy. A proxy whose IsLoaded
                // is false is neither deleted nor set to null here.
                if (browserProxy != null && browserProxy.IsLoaded())
                {
                    if (browserProxy.isValidBrowser(browserProxy.browserObj))
                    {
                        Engine.Framework.ExecuteCommand_HwpCtrl(browserProxy, new IntPtr(-1));
                        browserProxy.destroyBrowser(browserProxy.browserObj);
                    }

                    browserProxy.Delete();
                    browserProxy.Dispose();
                    browserProxy = null;
                }
                handle = IntPtr.Zero;
                sourceHook = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            
        }

        /// <summary>
        /// 다이얼로그가 생성된 이후 처리
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // A transparent dialog loses its window chrome and starts fully transparent at Opacity
            // 0. Otherwise transparency is switched off if the window had it.
            if (isTransparency)
            {
                ((Window)GetNativeImpl()).WindowStyle = WindowStyle.None;
                ((Window)GetNativeImpl()).AllowsTransparency = true;
                GetNativeImpl().Opacity = 0;
            }
            else if (((Window)GetNativeImpl()).AllowsTransparency)
            {
                ((Window)GetNativeImpl()).AllowsTransparency = false;
            }

            // The grid is created only once and becomes the main panel, with the same -2 size that
            // OfficeAIPopup.ResizeView later restores.
            if (content == null)
            {
                content = Grid.Create(Engine);
                content.Width = -2d;
                content.Height = -2d;
                MainPanel = content;
            }
        }

        protected override void OnDefaultMeasured()
        {
            // The hook is installed once the window handle exists. From then on every message
            // reaches the virtual WindowProc, so subclasses see it through their overrides.
            if (sourceHook == null && GetHandle() != System.IntPtr.Zero)
            {
                sourceHook = new HwndSourceHook(WindowProc);
                HwndSource.FromHwnd(GetHandle()).AddHook(sourceHook);
            }

            // The browser is created once, as a child of this window's handle with a zero
            // rectangle and Url as its start page.
            if (browserProxy == null)
            {
                TalretecWebBrowserUtil.Init();
                browserProxy = new TalretecWebBrowserProxy();

                // If the native library did not load, the proxy object still exists but no browser
                // is created.
                if (browserProxy.IsLoaded())
                {
                    browserProxy.createBrowser(browserProxy.browserObj, this.GetHandle(), TalretecWebBrowserProxy.ToRECT(default(Rect)), Url);
                    browserProxy.setHandleEscapeKey(browserProxy.browserObj, true);
                    browserProxy.setHandleHelpKey(browserProxy.browserObj, true);

                    if (Engine.Framework.IsOption("EnableDevtools"))
                        browserProxy.showDevToolsMenu(browserProxy.browserObj, true);
                }
            }
            dlgLoaded = true;
        }

        /// <summary>
        /// 확인 버튼 처리
        /// </summary>
        protected override void OnOK()
        {
        }

        /// <summary>
        /// 다이얼로그 닫기 시, 처리
        /// </summary>
        protected override void OnClosing()
        {
            // Removing the hook and nulling sourceHook here means the WM_DESTROY branch and
            // Dispose find nothing left to remove.
            if (dlgLoaded)
            {
                if (sourceHook != null && GetHandle() != IntPtr.Zero)
                {
                    HwndSource.FromHwnd(GetHandle()).RemoveHook(sourceHook);
                    sourceHook = null;
                }

                if (browserProxy != null && browserProxy.IsLoaded())
                {
                    if (browserProxy.isValidBrowser(browserProxy.browserObj))
                    {
                        Engine.Framework.ExecuteCommand_HwpCtrl(browserProxy, new IntPtr(-1));
                        browserProxy.destroyBrowser(browserProxy.browserObj);
                    }
                }
            }

            // Runs even if OnDefaultMeasured never ran. It frees a loaded proxy and nulls it, so a
            // later Dispose skips the proxy.
            if (browserProxy != null && browserProxy.IsLoaded())
            {
                browserProxy.Delete();
                browserProxy.Dispose();
                browserProxy = null;
            }
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Every close ends in Dispose. Subclasses can keep their resources through their own
            // Dispose override, as OfficeAIPopup does when IsCacheable is set.
            Dispose();
        }

        protected virtual IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Zero is returned for every message and handled is never set here, so WPF keeps
            // processing each message.
            switch (msg)
            {
                case WM_DESTROY:
                    {
                        if (sourceHook != null)
                        {
                            HwndSource.FromHwnd(handle).RemoveHook(sourceHook);
                            sourceHook = null;
                        }
                    }
                    break;
                case WM_LOADCOMPLETE:
                    {
                        SetWebView();
                    }
                    break;
                case WM_LOADERROR:
                    {
                        Debug.OutputDebugString(this.Engine, "OfficeAIPopup::WM_LOADERROR: ");
                    }
                    break;
                // lParam holds a JSON string that goes to the external add-in unchanged. Example:
                // {"CallBackName":"cb1"} then sends "OK" to cb1, while "None" sends no reply. A
                // missing CallBackName key throws from the indexer.
                case WM_ONCOMMAND: //External API로 웹에서 문서제어 인 경우 처리
                    {
                        var strArgs = Marshal.PtrToStringUni(lParam);
                        this.Engine.Framework.ExecuteCommand_ExternalAddin("Execute", strArgs);
                        Dictionary<string, object> obj = JsonConvert.DeserializeObject<Dictionary<string, object>>(strArgs);
                        if (obj["CallBackName"].ToString().Equals("None")) return IntPtr.Zero;

                        SendMessage(obj["CallBackName"].ToString(), "OK");
                    }
                    break;
                case WM_HWPCTRL_COMMAND:
                    {
                        this.Engine.Framework.ExecuteCommand_HwpCtrl(browserProxy, lParam);
                    }
                    break;
                case WM_KILLFOCUS:
                    {
                        // wParam is the window gaining focus; zero means no window. In that case,
                        // if the current frame is not active, its popup views are deactivated.
                        if (wParam == IntPtr.Zero)
                        {
                            if (!this.Engine.FrameSite.CurrentFrame.IsActive)
                            {
                                this.Engine.FrameSite.CurrentFrame.DeactivatePopupView();
                            }
                        }
                    }
                    break;
            }
            return IntPtr.Zero;
        }
        #endregion Base
        #region Business Method
        protected void SetWebView()
        {
            // The WebView is created only once. A later call finds webView already set and only
            // logs.
            if (browserProxy != null && browserProxy.IsLoaded() && webView == null)
            {
                webView = WebView.Create(Engine, Id, browserProxy);
                content.Add(webView);
            }
            else
            {
                Debug.OutputDebugString(this.Engine, "WebViewDlg::SetWebView error");
            }
        }
        #endregion Business Method

        #region Method
        /// <summary>
        /// Used only for the WM_ONCOMMAND reply. It calls sendBrowserMessage, while the AI widgets'
        /// SendBrowserMessage uses postBrowserMessage.
        /// </summary>
        private void SendMessage(string callback, string msg)
        {
            browserProxy.sendBrowserMessage(browserProxy.browserObj, callback, msg);
        }
        #endregion Method

    }
}

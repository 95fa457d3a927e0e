/*
 * Embeds a native browser in a WPF Grid by handing the browser proxy the frame window's handle and
 * a pixel rectangle computed from this control's position in that window. The Loaded handler hooks
 * the window's message procedure and creates the browser; size and visual-parent changes then
 * resize, hide or show it, and Unloaded destroys it. The hook turns custom window messages into
 * calls to the single registered listener, packing string payloads into small JSON texts, and runs
 * add-in commands sent by the page. Most public methods forward to the proxy only while GetProxy
 * returns it.
 */
using Talretec.Foundation.Interface;
using Talretec.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Point = System.Windows.Point;
using static Talretec.Util.TalretecWebBrowserProxy;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class FrameWebView : Grid, ITalretecFrameWebView, Talretec.Foundation.InternalInterface.ITalretecFrameWebView
    {
        /// <summary>
        /// Supplies the current frame, whose native Window gives both the host handle and the
        /// coordinate origin; its Id tags every listener callback.
        /// </summary>
        private Engine Engine;
        /// <summary>
        /// Kept so the hook is added once and removed once; null means not attached, which the
        /// Loaded handler checks before adding.
        /// </summary>
        private HwndSourceHook sourceHook;
        /// <summary>
        /// Set to null in Dispose, after which GetProxy returns null and the forwarding methods
        /// return early.
        /// </summary>
        private TalretecWebBrowserProxy browserProxy;

        private const int WM_KEYDOWN = 0x0100;
        private const int VK_ESCAPE = 27;

        /// <summary>
        /// Holds a single listener: RegisterMessageListener replaces any previous one. Its payload
        /// is either an empty string, a raw string or a JSON object text, depending on the message.
        /// </summary>
        private Action<string, FrameWebViewEvent, string> WebExcuteCommand;

        /// <summary>
        /// Read only when Loaded fires and createBrowser runs; to navigate after that, use LoadUrl.
        /// </summary>
        public string StartPage { get; set; }   // 嵌入的网址

        /// <summary> 有参构造，出参：engine-平台类实例 </summary>
        /// <param name="engine"></param>
        public FrameWebView(Engine engine)
        {
            this.Engine = engine;

            TalretecWebBrowserUtil.Init();
            browserProxy = new TalretecWebBrowserProxy();

            // 用户控件加载事件，创建浏览器
            this.Loaded += (sender, e) => {
                // The hook is attached only if the frame window already has a handle;
                // createBrowser below runs whether or not this check passes.
                if (this.sourceHook == null && this.GetHandle() != IntPtr.Zero)
                {
                    this.sourceHook = new HwndSourceHook(WindowProc);
                    HwndSource.FromHwnd(this.GetHandle()).AddHook(this.sourceHook);
                }
                // The rectangle is in pixels relative to the frame window, so the browser sits
                // over this control's area. The option calls that follow run on the browser just
                // created.
                browserProxy.createBrowser(browserProxy.browserObj, GetHandle(), GetRectOfBrowserView(), StartPage);
                browserProxy.setNeedSystemUIPopup(browserProxy.browserObj, true);           // 允许系统弹窗（默认）
                browserProxy.setHandleEscapeKey(browserProxy.browserObj, true);
                browserProxy.setHandleHelpKey(browserProxy.browserObj, true);
                browserProxy.setPopupAsOtherBrowser(browserProxy.browserObj, true);     // 各种弹窗是否开启standalone window模式(另一个浏览器控件窗口)，默认true
                browserProxy.setBrowserNavigationDisabled(browserProxy.browserObj, true);   // 禁止右键默认菜单，禁用浏览器前进后退快捷键
            };

            // 用户控件卸载事件，清除容器内容
            this.Unloaded += (sender, e) => {
                // Only the native browser is destroyed; the proxy object is kept, so a later
                // Loaded calls createBrowser again on the same proxy.
                if (this.browserProxy != null)
                    this.browserProxy.destroyBrowser(browserProxy.browserObj);
            };
        }

        #region 释放字段信息

        /// <summary> 为此类创建自定义的Dispose方法 </summary>
        private bool disposed = false;

        /// <summary>
        /// Passes true so the proxy, the window hook and the listener are released; repeat calls do
        /// nothing because of the disposed flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary> Dispose方法实现
        /// <para>开发人员为其创建的类必须实现此方法，用于清理所有此类占用的非托管资源。</para> 
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    UnregisterEvent();              // 移除事件;
                    // Delete runs before Dispose, and the field is cleared so later calls through
                    // GetProxy become no-ops.
                    if (browserProxy != null && browserProxy.IsLoaded())
                    {
                        browserProxy.Delete();      // 清空浏览器容器内存
                        browserProxy.Dispose();
                        browserProxy = null;
                    }

                    // Skipped when WM_DESTROY has already removed the hook and cleared the field.
                    if (sourceHook != null)
                    {
                        HwndSource.FromHwnd(this.GetHandle()).RemoveHook(sourceHook);
                        this.sourceHook = null;
                    }

                    if (WebExcuteCommand != null)
                        WebExcuteCommand = null;
                }
            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
        }

        #endregion

        #region 进程方法实现（仅内部使用）

        /// <summary>
        /// The browser is placed on the frame window by handle rather than drawn by WPF, so
        /// detaching this control from its parent has to hide it explicitly, and reattaching shows
        /// it again.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            TalretecWebBrowserProxy browser = GetProxy();

            // Does nothing before the control has loaded or once the proxy is gone or not loaded.
            if (!this.IsLoaded || browser == null)
                return;

            if (this.Parent == null)
            {
                browserProxy.hideBrowser(browserProxy.browserObj);
                return;
            }
            else
            {
                browserProxy.unHideBrowser(browserProxy.browserObj);
            }
        }

        /// <summary>  重写RenderSize方法，resize宿主窗口，使内嵌的网页大小自适应 </summary>
        /// <param name="sizeInfo"></param>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            TalretecWebBrowserProxy browser = GetProxy();
            // Each size change after load recomputes the whole rectangle, so the browser follows
            // both the size and the position of this control.
            if (this.IsLoaded && browser != null)
            {
                browserProxy.resizeBrowser(browserProxy.browserObj, GetRectOfBrowserView());
            }
        }

        /// <summary> 获取浏览器控件相对父辈控件WPFeffectsWindow的位置 </summary>
        /// <returns>返回RECT结构体</returns>
        private TalretecWebBrowserProxy.RECT GetRectOfBrowserView()
        {
            var point = GetPointToAncestor();
            // Point and size are in device-independent units; CoordinateUtil converts them to
            // pixels before ToRECT builds the native structure.
            return TalretecWebBrowserProxy.ToRECT(CoordinateUtil.DipRectToPixelRect(new Rect(point.X, point.Y,
                    this.ActualWidth, this.ActualHeight)));
        }

        /// <summary> 获取用户控件到祖先控件(即WPFeffectsWindow)的坐标 </summary>
        /// <returns></returns>
        private Point GetPointToAncestor()
        {
            
            // Without a current frame whose native implementation is a Window, the origin falls
            // back to (0,0), the window's top-left corner.
            if(Engine == null || Engine.FrameSite == null || Engine.FrameSite.CurrentFrame == null)
                return new Point(0, 0);

            if (!(Engine.FrameSite.CurrentFrame.GetNativeImpl() is Window wd))
                return new Point(0, 0);
            // TransformToAncestor requires this control to be a visual descendant of that window;
            // WPF throws otherwise.
            return this.TransformToAncestor(wd).Transform(new Point(0, 0));
        }

        /// <summary> 获取WPFeffectsWindow的句柄值 </summary>
        /// <returns></returns>
        private IntPtr GetHandle()
        {
            // Returns IntPtr.Zero when there is no frame window, and also before that window's
            // handle exists, since WindowInteropHelper.Handle is zero until then.
            if (Engine == null || Engine.FrameSite == null || Engine.FrameSite.CurrentFrame == null)
                return IntPtr.Zero;

            if (!(Engine.FrameSite.CurrentFrame.GetNativeImpl() is Window wd))
                return IntPtr.Zero;
            return new WindowInteropHelper(Engine.FrameSite.CurrentFrame.GetNativeImpl() as Window).Handle;
        }

        /// <summary> 重写WindowProc，实现自定义回调方法
        /// <para>1、接收浏览器cef_life_span_handler_t生命周期的事件（弹窗，创建、销毁）消息。</para>
        /// <para>2、根据开始加载回调、加载结束回调，控制显示loading效果。</para>
        /// <para>3、接收browser进程资源加载回调，发送到JS文件，获取制动文件下载的进度。</para>
        /// <para>4、执行页面发来的插件命令，执行后返回消息到JS的回调函数CallBackName。</para>
        /// <para>5、窗口销毁时移除钩子，窗口移动或调整大小时隐藏浏览器，结束后重新显示。</para>
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // 索引标签嵌套语句太多会消耗很大的计算量，故把页面隐藏时发生的消息转移出去
            if (this.Visibility != Visibility.Visible)
                return IntPtr.Zero;

            // Every message returns IntPtr.Zero and handled is never set, so the window still
            // processes each one. The early return above also skips WM_DESTROY, leaving hook
            // removal to Dispose in that state.
            const int WM_DESTROY = 0x0002;
            const int WM_ENTERSIZEMOVE = 0x0231;
            const int WM_EXITSIZEMOVE = 0x0232;
            // Custom message numbers this hook treats as browser notifications; each handled one
            // maps to a FrameWebViewEvent passed to the listener with the current frame's Id.
            const int WM_POPUP_ON_BEFORE_CLOSE = 1125;
            const int WM_LOAD_END = 1126;
            const int WM_LOADING_STATE_CHANGE = 1127;
            const int WM_LOAD_ERROR = 1128;
            const int WM_DOWNLOAD = 1129;
            const int WM_LOAD_START = 1130;
            const int WM_POPUP_CREATED = 1131;
            const int WM_GET_TITLE = 1132;
            const int WM_POPUP_ADDRESSCHANGE = 1133;
            const int WM_OPEN_BLOCK = 1134;
            const int WM_SENDING_MSG = 1135;
            const int WM_LOAD_FAILED = 1136;
            const int DOWNLOAD_SUCCESS = 1;

            switch (msg)
            {
                case WM_POPUP_CREATED:
                    WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.AfterCreated, string.Empty);
                    break;
                case WM_POPUP_ON_BEFORE_CLOSE:
                    WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.BrowserClosed, string.Empty);
                    break;
                case WM_LOAD_START:
                    WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.LoadStart, string.Empty);
                    break;
                case WM_LOAD_END:
                    WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.LoadEnd, string.Empty);
                    break;
                case WM_LOADING_STATE_CHANGE:
                    WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.LoadingStateChange, string.Empty);
                    break;
                // wParam equal to DOWNLOAD_SUCCESS marks success and lParam points to a UTF-16
                // path. With wParam 1 and a null lParam the path is empty, AddJsonData skips that
                // key, and the payload is {"downloadState":"true"}.
                case WM_DOWNLOAD:
                    {
                        string jsonmsg = string.Empty;
                        AddJsonData(ref jsonmsg, "downloadState", ((int)wParam == DOWNLOAD_SUCCESS) ? "true" : "false");
                        AddJsonData(ref jsonmsg, "filePath", lParam == IntPtr.Zero ? "" : Marshal.PtrToStringUni(lParam));
                        WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.NotifyDownload, jsonmsg);
                    }
                    break;
                case WM_GET_TITLE:
                    {
                        // The title is read from wParam, unlike the download and error messages,
                        // which read their string from lParam.
                        string jsonmsg = string.Empty;
                        AddJsonData(ref jsonmsg, "title", wParam == IntPtr.Zero ? "" : Marshal.PtrToStringUni(wParam));
                        WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.TitleChanged, jsonmsg);
                    }
                    break;
                case WM_POPUP_ADDRESSCHANGE:
                    {
                        string jsonmsg = string.Empty;
                        AddJsonData(ref jsonmsg, "url", wParam == IntPtr.Zero ? "" : Marshal.PtrToStringUni(wParam));
                        WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.UrlChanged, jsonmsg);
                    }
                    break;
                // WM_OPEN_BLOCK and WM_LOAD_FAILED send the raw lParam string as the LoadError
                // payload, while WM_LOAD_ERROR sends JSON with errorCode and loadErrUrl, so a
                // LoadError listener receives both shapes.
                case WM_OPEN_BLOCK:
                    WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.LoadError, Marshal.PtrToStringUni(lParam));
                    break;
                case WM_LOAD_FAILED:
                    WebExcuteCommand?.Invoke(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.LoadError, Marshal.PtrToStringUni(lParam));
                    break;
                case WM_LOAD_ERROR:
                    {
                        if (WebExcuteCommand != null)
                        {
                            string jsonmsg = string.Empty;
                            // The code is wParam cast to int, written as decimal text; a value of
                            // -3 gives "errorCode":"-3".
                            AddJsonData(ref jsonmsg, "errorCode", ((int)wParam).ToString());
                            AddJsonData(ref jsonmsg, "loadErrUrl", Marshal.PtrToStringUni(lParam));
                            WebExcuteCommand(Engine.FrameSite.CurrentFrame.Id, FrameWebViewEvent.LoadError, jsonmsg);
                        }
                    }
                    break;
                // lParam holds JSON text from the page: it is handed whole to the external
                // add-in's Execute command, then parsed again to read CallBackName. Unless that
                // name is "None", "OK" is sent back to the page under that name once the add-in
                // call returns.
                case WM_SENDING_MSG:
                    {
                        var proxy = GetProxy();
                        if (proxy != null)
                        {
                            string source = Marshal.PtrToStringUni(lParam);
                            Engine.Framework.ExecuteCommand_ExternalAddin("Execute", source);

                            var jsonBack = JsonConvert.DeserializeObject<Dictionary<string, object>>(source);
                            if (!jsonBack["CallBackName"].ToString().Equals("None"))
                            {
                                GetProxy().sendBrowserMessage(GetProxy().browserObj, jsonBack["CallBackName"].ToString(), "OK"); ;
                            }
                        }
                    }
                    break;
                // Removing the hook here keeps it from outliving the window; Dispose then sees a
                // null field and skips removal.
                case WM_DESTROY:                // 窗口被销毁
                    if (this.sourceHook != null)
                    {
                        HwndSource.FromHwnd(this.GetHandle()).RemoveHook(this.sourceHook);
                        this.sourceHook = null;
                    }
                    break;
                case WM_KEYDOWN:                // 按键被按下
                    break;
                // The browser is hidden for the whole drag or resize and shown again on
                // WM_EXITSIZEMOVE; both calls do nothing while the proxy is not loaded.
                case WM_ENTERSIZEMOVE:          // 窗口开始移动或调整大小
                    this.Hide();
                    break;
                case WM_EXITSIZEMOVE:           // 窗口结束移动或调整大小
                    this.Show();
                    break;
                default:
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary> Json数据合并 </summary>
        /// <param name="stringJson"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private bool AddJsonData(ref string stringJson, string key, string value)
        {
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
                return false;
            if (string.IsNullOrEmpty(stringJson))
                stringJson += "{";
            if (stringJson[stringJson.Length - 1] == '}')
                stringJson = stringJson.Replace('}', ',');
            stringJson = stringJson + "\"" + key + "\"" + ":" + "\"" + value + "\"" + "}";
            return true;
        }

        /// <summary> 获取单例化的执行插件内嵌接口实类中的共享库的信息 </summary>
        /// <returns></returns>
        private TalretecWebBrowserProxy GetProxy()
        {
            // A null return is the signal every caller treats as "do nothing", so a created but
            // not yet loaded proxy is ignored like a missing one.
            if (this.browserProxy == null || !this.browserProxy.IsLoaded())
                return null;
            return this.browserProxy;
        }

        #endregion

        #region 浏览器对外接口的实现，仅以接口方式对外提供

        public void Hide()
        {
            if (browserProxy != null && browserProxy.IsLoaded())
                browserProxy.hideBrowser(browserProxy.browserObj);
        }

        public void Show()
        {
            if (browserProxy != null && browserProxy.IsLoaded())
                browserProxy.unHideBrowser(browserProxy.browserObj);
        }

        /// <summary> 浏览器加载指定网页 </summary>
        /// <param name="url"></param>
        public void LoadUrl(string url)
        {
            TalretecWebBrowserProxy browser = GetProxy();
            if (string.IsNullOrEmpty(url) || browser == null)
                return;
            browser.openURL(browser.browserObj, url);
        }

        /// <summary> 为元素注册事件方法 </summary>
        /// <param name="listener"></param>
        /// <summary>
        /// Internal add-ins listen with the internal event enum, which has the same values.
        /// </summary>
        void Talretec.Foundation.InternalInterface.ITalretecFrameWebView.RegisterMessageListener(Action<string, Talretec.Foundation.InternalInterface.FrameWebViewEvent, string> listener)
        {
            if (listener == null)
                return;
            // The cast goes through int, so each event maps by numeric value. The wrapper becomes
            // the single listener, so registering through either interface replaces the listener
            // set through the other.
            RegisterMessageListener((id, webEvent, message) => listener(id, (Talretec.Foundation.InternalInterface.FrameWebViewEvent)(int)webEvent, message));
        }

        public void RegisterMessageListener(Action<string, Foundation.Interface.FrameWebViewEvent, string> listener)
        {
            // A null listener is ignored, so it cannot be used to unregister; the current listener
            // stays.
            if (listener == null)
                return;
            if (WebExcuteCommand != null)
                WebExcuteCommand = null;
            WebExcuteCommand = listener;
        }

        /// <summary> 向JS向注册方法发送消息的方法 </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        public void SendMessageToBrowser(string title, string message)
        {
            var browser = GetProxy();
            // An empty message is dropped, but the title is passed on as given.
            if (browser == null || string.IsNullOrEmpty(message))
                return;
            browserProxy.sendBrowserMessage(browserProxy.browserObj, title, message);
        }

        /// <summary> 获取浏览器当前网址 </summary>
        public string GetUrl()
        {
            if (GetProxy() == null)
                return null;
            return browserProxy.getURL(browserProxy.browserObj);
        }

        /// <summary> 禁用浏览器前进、后退键 </summary>
        /// <param name="isEnabled"></param>
        public void SetBrowserNavigationEnabled(bool isEnabled)
        {
            TalretecWebBrowserProxy browser = GetProxy();
            if (browser == null)
                return;

            // Inverts the flag: isEnabled true disables nothing, false disables navigation.
            browser.setBrowserNavigationDisabled(browserProxy.browserObj, !isEnabled);
        }

        /// <summary> 设置Cookie </summary>
        /// <param name="url"></param>
        /// <param name="name"></param>
        /// <param name="locale"></param>
        /// <param name="domain"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool SetCookie(string url, string name, string locale, string domain, string path)
        {
            TalretecWebBrowserProxy browser = GetProxy();
            if (browser == null)
                return false;
            // Cookie calls do not take the browser object, but they still need a loaded proxy;
            // without one the result is false.
            return browser.setCookie(url, name, locale, domain, path);
        }

        /// <summary> 删除名称为name的Cookie(移除url曾经请求的name的Cookie) </summary>
        /// <param name="url"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool DeleteCookie(string url, string name)
        {
            TalretecWebBrowserProxy browser = GetProxy();
            // Returns false both when the proxy is unavailable and when the delete itself reports
            // failure.
            return browser != null && browser.deleteCookie(url, name);
        }

        /// <summary> 打开浏览器写台窗口，用于调试网页 </summary>
        public void ShowDevTools()
        {
            TalretecWebBrowserProxy browser = GetProxy();
            if (browser == null)
                return;

            browserProxy.showDevTools(browserProxy.browserObj);
        }

        /// <summary> 关闭浏览器写台窗口  </summary>
        public void CloseDevTools()
        {
            TalretecWebBrowserProxy browser = GetProxy();
            if (browser == null)
                return;

            browserProxy.closeDevTools(browserProxy.browserObj);
        }

        /// <summary> 设置浏览器userAgent </summary>
        /// <param name="userAgent"></param>
        public void SetUserAgent(string userAgent)
        {
            TalretecWebBrowserProxy browser = GetProxy();
            if (browser == null)
                return;

            browserProxy.setUserAgent(browserProxy.browserObj, userAgent);
        }

        /// <summary> 设置禁用浏览器的默认右键菜单 </summary>
        /// <param name="disabled"></param>
        public void SetDefaultContextMenuDisabled(bool disabled)
        {
            TalretecWebBrowserProxy browser = GetProxy();
            if (browser == null)
                return;

            browserProxy.setDefaultContextMenuDisabled(browserProxy.browserObj, disabled);
        }

        #endregion
    }
}

/*
 * Hosts a CEF browser, reached through TalretecWebBrowserProxy, inside a Border panel that serves
 * as the widget's native element. When that panel's Loaded event fires, InitBrowserProxy hooks the
 * window procedure of the current frame's window and creates the browser under that window,
 * loading the stored Url. The browser reports its progress as window messages, which WindowProc
 * turns into calls on the single registered Listener; the first LoadStart also puts a WebView into
 * the panel. Navigation, cookies, dev tools and script messages go to the proxy, and before it
 * exists they do nothing or return null or false.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Talretec.Base.Type;
using Talretec.Foundation.InternalInterface;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI.Addin;
using Talretec.Controls;
using Talretec.Util;

namespace Talretec.Controls.Widgets
{
    public class WebViewer : Widget, ITalretecWebViewer
    {
        #region Fields
        private WebViewHost hwndHost = null;
        private WebView webView = null;
        /// <summary>
        /// Null until the panel's first Loaded event. Most public members check it and do nothing
        /// while it is null.
        /// </summary>
        protected TalretecWebBrowserProxy browserProxy = null;
        private IntPtr handle = IntPtr.Zero;
        private Border mainPanel = null; //footer, border와 같은 WPF의 한 요소를 만든다.

        private HwndSourceHook sourceHook = null;
        private string initUrl = ""; // Url이 설정되기 전에 CEF가 초기화 되었을 때 대비
        /// <summary>
        /// A single callback that receives the current frame's Id, the event kind and a payload
        /// string. The payload is either empty or a JSON result built by AddinUtil.
        /// </summary>
        protected Action<string, WebViewerEvent, string> Listener = null;

        private bool disposed = false;
        #endregion

        #region ITalretecWebViewer Members
        public string Url
        {
            protected get { return this.initUrl; }
            set
            {
                // The value is always kept, because InitBrowserProxy passes it to createBrowser.
                // Navigation happens here only once the proxy has loaded.
                this.initUrl = value;
                // 브라우저가 초기화 된 상태라면 바로 URL 로딩, 초기화 안되어 있다면 CEF 초기화 할때 GetUrl 호출해서 처리
                if (this.browserProxy != null && this.browserProxy.IsLoaded())
                {
                    this.browserProxy.openURL(this.browserProxy.browserObj, value);
                }
            }
        }
        #endregion

        #region Constructors
        public WebViewer(Engine engine)
            : base(engine)
        {
        }

        // Engine에서 WebViewer를 만들기 때문에 Url을 확정 지을 수 있도록 따로 파라미터를 빼두었다.
        /// <summary>
        /// Widget을 생성 할때는 반드시 Create 함수를 이용해야 합니다.
        /// </summary>
        public static WebViewer Create(Engine engine, string url)
        {
            WebViewer newObject = new WebViewer(engine);
            // Url is set before Init, while no proxy exists, so it is only recorded here and used
            // later when the browser is created.
            newObject.Url = url;
            newObject.Init();

            return newObject;
        }

        /// <summary>
        /// Init 함수
        /// </summary>
        protected override void Init()
        {
            base.Init();
            // 높이, 넓이 의미없지만 기본값을 넣어둠
            this.Width = AttrType.s_Fill;
            this.Height = AttrType.s_Fill;
        }
        #endregion

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                // Removing the Loaded handler first means InitBrowserProxy can no longer be
                // reached through the panel once teardown has begun.
                this.UnregisterEvent();

                if (this.hwndHost != null)
                {
                    this.hwndHost.Dispose();
                    this.hwndHost = null;
                }

                if (this.webView != null)
                {
                    // The WebView built around the proxy is disposed before the browser itself is
                    // destroyed.
                    this.webView.Dispose();
                    this.webView = null;
                }

                if (this.mainPanel != null)
                {
                    this.mainPanel.Dispose();
                    this.mainPanel = null;
                }

                // The browser is destroyed only when the proxy is loaded and reports the browser
                // object as valid. The proxy is then deleted and disposed.
                if (this.browserProxy != null && this.browserProxy.IsLoaded())
                {
                    if (this.browserProxy.isValidBrowser(this.browserProxy.browserObj))
                        this.browserProxy.destroyBrowser(this.browserProxy.browserObj);
                    this.browserProxy.Delete();
                    this.browserProxy.Dispose();
                    this.browserProxy = null;
                }

                // The hook is removed from the window that GetHandle returns now, the same lookup
                // used when the hook was added.
                if (this.sourceHook != null && this.GetHandle() != IntPtr.Zero)
                {
                    HwndSource source = HwndSource.FromHwnd(this.GetHandle());
                    source.RemoveHook(this.sourceHook);
                    this.sourceHook = null;
                }

                if (this.Listener != null)
                    this.Listener = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// 등록한 이벤트를 해제한다.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.mainPanel != null && this.mainPanel.GetNativeImpl() != null)
                this.mainPanel.GetNativeImpl().Loaded -= new RoutedEventHandler(WebViewer_Loaded);
        }

        /// <summary>
        /// 특정 위치에 위치한 ITalretecView를 반환합니다.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (id != this.Id)
                return null;
            return this;
        }

        /// <summary>
        /// core control 객체를 반환합니다. UIElement 이어야 합니다.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            // Asking for the native element creates the panel, and that is where the Loaded
            // subscription is made. Browser setup therefore waits until this element is loaded.
            return this.GetPanel().GetNativeImpl();
        }
        #endregion
        #region Methods
        public string GetUrl()
        {
            // Returns null before setup. Afterwards the proxy is asked for the browser's own
            // address rather than the stored Url.
            if (this.browserProxy == null)
                return null;

            return this.browserProxy.getURL(this.browserProxy.browserObj);
        }

        /// <summary>
        /// CEF에 Url을 로딩합니다.
        /// </summary>
        public virtual void LoadUrl(string url)
        {
            // The stored Url is not updated here, so browser creation still uses the earlier
            // value.
            if (this.browserProxy == null)
                return;

            this.browserProxy.openURL(this.browserProxy.browserObj, url);
        }

        /// <summary>
        ///  CEF 브라우저에서 지정한 쿠키를 설정
        /// </summary>
        public bool SetCookie(string url, string name, string locale, string domain, string path)
        {
            // Cookie calls go to the proxy without the browser object, and they return false
            // before setup.
            if (this.browserProxy == null)
                return false;

            return this.browserProxy.setCookie(url, name, locale, domain, path);
        }

        /// <summary>
        /// CEF 브라우저에서 쿠키 삭제
        /// </summary>
        public bool DeleteCookie(string url, string name)
        {
            if (this.browserProxy == null)
                return false;

            return this.browserProxy.deleteCookie(url, name);
        }

        /// <summary>
        /// CEF 브라우저에서 개발자 도구를 화면에 표시합니다
        /// </summary>
        public void ShowDevTools()
        {
            if (this.browserProxy == null)
                return;
            this.browserProxy.showDevTools(this.browserProxy.browserObj);
        }

        /// <summary>
        /// CEF에서 개발자 도구를 닫습니다.
        /// </summary>
        public void CloseDevTools()
        {
            if (this.browserProxy == null)
                return;
            this.browserProxy.closeDevTools(this.browserProxy.browserObj);
        }

        /// <summary>
        /// CEF 브라우저에서 발생하는 이벤트 메세지를 받을 리스너 등록
        /// </summary>
        public void RegisterMessageListener(Action<string, WebViewerEvent, string> listener)
        {
            // A null listener is ignored and the current one is kept. Any other listener replaces
            // it, since only one is held.
            if (listener == null)
                return;

            if(this.Listener != null)
            {
                this.Listener = null;
            }
            this.Listener = listener;
        }

        /// <summary>
        /// CEF 브라우저에정의된 함수 이름과 메세지를 전송합니다
        /// </summary>
        public virtual void SendMessageToBrowser(string callback, string message)
        {
            if (this.browserProxy == null)
                return;

            this.browserProxy.sendBrowserMessage(this.browserProxy.browserObj, callback, message);
        }

        /// <summary>
        /// 라이브러리 처리를 위한 Panel을 반환 CEF의 View를 담당
        /// </summary>
        private Border GetPanel()
        {
            if (this.mainPanel == null)
            {
                // The Loaded subscription is made only when the panel is created, so it is
                // attached a single time however often GetPanel is called.
                this.mainPanel = Border.Create(this.Engine);
                this.mainPanel.BorderVisibility = true;

                if (this.mainPanel.GetNativeImpl() != null)
                    this.mainPanel.GetNativeImpl().Loaded += new RoutedEventHandler(WebViewer_Loaded);
            }

            return this.mainPanel;
        }

        /// <summary>
        /// panel loaded event 주로 CEF를 초기화 할때 이거 사용하기
        /// </summary>
        private void WebViewer_Loaded(object sender, RoutedEventArgs e)
        {
            // CEF 초기화
            this.InitBrowserProxy();
        }

        /// <summary>
        /// CEF 초기화
        /// </summary>
        private void InitBrowserProxy()
        {
            // The hook is added once, and only when the frame window has a handle. Loaded can fire
            // again when the panel reenters the visual tree, so a later call can add the hook if
            // the handle was zero before.
            if (this.sourceHook == null && this.GetHandle() != IntPtr.Zero)
            {
                this.sourceHook = new HwndSourceHook(this.WindowProc);
                HwndSource source = HwndSource.FromHwnd(this.GetHandle());
                source.AddHook(this.sourceHook);
            }

            if(this.browserProxy == null)
            {
                TalretecWebBrowserUtil.Init();
                // The proxy is created only once; the utility Init call comes first.
                this.browserProxy = new TalretecWebBrowserProxy();

                if (this.browserProxy.IsLoaded() == true)
                {
                    // The browser starts with an empty rectangle under the frame window's handle
                    // and loads the Url stored so far. The escape and help keys are then handed to
                    // it.
                    this.browserProxy.createBrowser(this.browserProxy.browserObj, this.GetHandle(),
                        TalretecWebBrowserProxy.ToRECT(new Rect()), this.Url);
                    this.browserProxy.setHandleEscapeKey(this.browserProxy.browserObj, true);
                    this.browserProxy.setHandleHelpKey(this.browserProxy.browserObj, true);

                    // The dev tools menu is enabled when either the EnableDevtools option or the
                    // DevMode option is set.
                    if (this.Engine.Framework.IsOption("EnableDevtools") == true ||
                        this.Engine.Framework.IsOption("DevMode") == true)
                    {
                        this.browserProxy.showDevToolsMenu(this.browserProxy.browserObj, true);
                    }
                }
            }
        }

        /// <summary>
        /// CEF의 핸들을 반환<br/>
        /// IntPtr : Marshaling된 unsigned 포인터
        /// </summary>
        private IntPtr GetHandle()
        {
            // Returns IntPtr.Zero when any link from Engine to the current frame is missing, or
            // when the frame's native element is not a Window. WindowInteropHelper also yields
            // zero for a window whose handle has not been created yet.
            if (this.Engine == null || this.Engine.FrameSite == null || this.Engine.FrameSite.CurrentFrame == null ||
                !(this.Engine.FrameSite.CurrentFrame.GetNativeImpl() is Window))
            {
                return IntPtr.Zero;
            }

            return new System.Windows.Interop.WindowInteropHelper(this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as Window).Handle;
        }

        /// <summary>
        /// CEF 처리를 위한 WndProc ref handled : 이벤트 처리에 대한 성공, 실패를 래퍼런스로 넘긴다.
        /// </summary>
        protected virtual IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The hook sees every message of the frame window, so message ids are compared against
            // WebViewerEvent values. Returning IntPtr.Zero without setting handled lets other
            // hooks and the window process the message too.
            switch (msg)
            {
                case (int)WebViewerEvent.AfterCreated:
                    if (this.Listener != null)
                        this.Listener(this.Engine.FrameSite.CurrentFrame.Id, WebViewerEvent.AfterCreated, string.Empty);
                    break;

                case (int)WebViewerEvent.LoadStart:
                    this.OnLoadStart();

                    if (this.Listener != null)
                        this.Listener(this.Engine.FrameSite.CurrentFrame.Id, WebViewerEvent.LoadStart, string.Empty);
                    break;

                case (int)WebViewerEvent.LoadEnd:
                    if (this.Listener != null)
                        this.Listener(this.Engine.FrameSite.CurrentFrame.Id, WebViewerEvent.LoadEnd, string.Empty);
                    break;

                case (int)WebViewerEvent.LoadError:
                   // The error code from wParam goes in the second field of the JSON result, and
                   // the UTF-16 text at lParam goes in the third. The listener receives the
                   // frame's Id, not this widget's.
                   if (this.Listener != null)
                        this.Listener(this.Engine.FrameSite.CurrentFrame.Id, WebViewerEvent.LoadError, AddinUtil.MakeJsonResult("", wParam.ToInt32().ToString(), Marshal.PtrToStringUni(lParam)));
                    break;

                case (int)WebViewerEvent.BrowserClosed:
                  if (this.Listener != null)
                        this.Listener(this.Engine.FrameSite.CurrentFrame.Id, WebViewerEvent.BrowserClosed, string.Empty);
                    break;

                case (int)WebViewerEvent.InitBrowser:
                    if (this.Listener != null)
                        this.Listener(this.Engine.FrameSite.CurrentFrame.Id, WebViewerEvent.InitBrowser, string.Empty);
                    break;

                case (int)WebViewerEvent.UrlChanged:
                    // For a URL change, the new address is read as a UTF-16 string from wParam
                    // into the first field.
                    if (this.Listener != null)
                        this.Listener(this.Engine.FrameSite.CurrentFrame.Id, WebViewerEvent.UrlChanged, AddinUtil.MakeJsonResult(Marshal.PtrToStringUni(wParam), "", ""));
                    break;

                case 0x0008:
                    // For message 0x0008 with a zero wParam, the frame's popup views are
                    // deactivated when the frame itself is not active.
                    if (wParam == System.IntPtr.Zero  && this.Engine.FrameSite.CurrentFrame.IsActive == false)
                    {
                        this.Engine.FrameSite.CurrentFrame.DeactivatePopupView();
                    }
                    break;
            }

            return IntPtr.Zero;
        }
        #region browserProxy Event
        private void OnLoadStart()
        {
            // Runs on every LoadStart but builds the WebView only the first time after the proxy
            // has loaded, then sets it as the panel's content.
            if (this.browserProxy != null && this.browserProxy.IsLoaded() == true && this.webView == null)
            {
                this.webView = WebView.Create(this.Engine, this.Id, this.browserProxy);
                this.GetPanel().SetContent(this.webView);
            }
        }
        #endregion
        #endregion
    }
}

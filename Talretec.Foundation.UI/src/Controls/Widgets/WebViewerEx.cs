/*
 * Extends WebViewer with a second message callback and a few changes in behavior. WindowProc
 * passes three extra message kinds to OnMessage, with wParam and lParam packed as JSON, then
 * always lets the base class handle the message as well. LoadUrl keeps the stored Url current, and
 * SendMessageToBrowser and ReloadBrowser reuse that value.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Talretec.Foundation.InternalInterface;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI.Addin;
using Talretec.Controls;
using Newtonsoft.Json;

namespace Talretec.Controls.Widgets
{
     public class WebViewerEx : WebViewer, ITalretecWebViewerEx
    {
        /// <summary>
        /// Tracks disposal for this class; the base class keeps its own flag.
        /// </summary>
        private bool disposed = false;

        #region Constructors
        public WebViewerEx(Engine engine)
            : base(engine)
        {
        }

        // Engine에서 WebViewer를 만들기 때문에 Url을 확정 지을 수 있도록 따로 파라미터를 빼두었다.
        /// <summary>
        /// Widget을 생성 할때는 반드시 Create 함수를 이용해야 합니다.
        /// </summary>
        public static WebViewerEx Create(Engine engine, string url)
        {
            WebViewerEx newObject = new WebViewerEx(engine);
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
            this.Width = AttrType.s_Fill;
            this.Height = AttrType.s_Fill;
        }

        /// <summary>
        /// ~ 소멸자는 Dispose 로 전경됨
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.UnregisterEvent();
            }

            // The callback is cleared whether or not disposal was requested explicitly.
            if (OnMessage != null)
            {
                OnMessage = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// 등록한 이벤트를 해제한다.
        /// </summary>
        private void UnregisterEvent()
        {
        }
        #endregion

        #region overrides

        public override void LoadUrl(string url)
        {
            // Storing the address first keeps Url in step for SendMessageToBrowser and
            // ReloadBrowser.
            Url = url;
            base.LoadUrl(url);
        }

        /// <summary>
        /// CEF에 호출하려는 함수 이름과 메세지를 전송합니다
        /// </summary>
        public override void SendMessageToBrowser(string callback, string message)
        {
            if (this.browserProxy == null)
                return;

            // Unlike the base class, messages are posted together with the stored Url.
            this.browserProxy.postBrowserMessage(this.browserProxy.browserObj, callback, message,Url);
        }

        protected override IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Built for every message. Json.NET writes it as an object with Item1 and Item2, so
            // wParam 3 and lParam 7 become {"Item1":3,"Item2":7}.
            Tuple<Int64, Int64> Item = new Tuple<long, long>(wParam.ToInt64(),lParam.ToInt64()); 
            switch (msg)
            {
                case (int)WebViewerEventEx.NotifyDownload:
                case (int)WebViewerEventEx.ExecuteCommand:
                case (int)WebViewerEventEx.DragEnter:
                    if (OnMessage != null)
                    {
                        OnMessage(this.Engine.FrameSite.CurrentFrame.Id, msg, AddinUtil.MakeJsonResult(JsonConvert.SerializeObject(Item),"",""));                    
                    }
                    break;
            }

            // The base handler still runs for every message, including the three forwarded above.
            return base.WindowProc(hwnd, msg, wParam, lParam, ref handled);
        }

        /// <summary>
        /// 브라우저를 로딩합니다.
        /// </summary>
        public void ReloadBrowser()
        {
            if (null == this.browserProxy)
            {
                // Without a proxy, only a debug line is written.
                Talretec.Base.Type.Debug.OutputDebugString(
                    this.Engine,
                    "AssistantWS::browserProxy null");
                return;
            }


            // The stored Url is opened before the reload.
            this.browserProxy.openURL(this.browserProxy.browserObj, this.Url);
            this.browserProxy.reloadBrowser(this.browserProxy.browserObj);
        }
        #endregion
        /// <summary>
        /// Receives the current frame's Id, the raw message id and the JSON payload.
        /// </summary>
        protected Action<string, int, string> OnMessage = null;

        public void RegisterOnMessage(Action<string, int, string> onMessage)
        {
            if (onMessage == null)
                return;

            // A null callback is ignored and the current one is kept. Any other callback replaces
            // it.
            if(this.OnMessage != null)
            {
                this.OnMessage = null;
            }
            this.OnMessage = onMessage;
        }

    }
}

/*
 * Hosts an AI web page in a dialog and passes messages both ways. Outgoing messages go to the
 * browser through browserProxy. Incoming WM_POST_AI_COMMAND window messages carry JSON, which is
 * parsed and handed to Engine.OfficeAIManager. Messages sent before the page posts its first
 * command are queued in messageWaitingList, because waitSendMessage stays true until WindowProc
 * sees that message. The queue is flushed on the dispatcher only while isInitAIMessage is set, and
 * ReloadBrowser clears that flag.
 */
namespace Talretec.Controls.Views
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Interop;
    using Talretec.Base.Type;
    using Talretec.Controls.Manager;
    using Talretec.Controls.Native;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class OfficeAIDlg : WebViewDlg, IOfficeAIWidget
    {
        #region membervar
        //메시지 대기 바로 처리 하기위한 플레그
        private bool waitSendMessage = true;
        /// <summary>
        /// Gate checked by SendWaitingMessage. ReloadBrowser resets it to false, so the queue is
        /// held after a reload.
        /// </summary>
        private bool isInitAIMessage = false;
        /// <summary>
        /// Created lazily by SendMessage. It stores title and message pairs only, so the url
        /// argument of a queued call is not kept. It is set to null once flushed.
        /// </summary>
        private List<KeyValuePair<string, string>> messageWaitingList;

        #endregion membervar

        public OfficeAIDlg(Engine engine, string source)
			: base(engine, source, "common_web_dlg.xml")
		{
        }

        #region Base

        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            // Dispose can be reached more than once, for example through WebViewDlg.OnClosed after
            // an explicit call, so a second call does nothing.
            if (disposed) return;

            if (disposing)
            {
                UnregisterEvent();
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
        }
        #endregion Base

        #region Method
        /// <summary>
        /// 브라우저에 메시지 전송
        /// </summary>
        /// <param name="title"></param>
        /// <param name="msg"></param>
        public void SendMessage(string title, string msg, string url = null)
        {
            // The queue flush is dispatched at Background priority, so the direct message below is
            // posted before any queued ones.
            if (browserProxy != null && !waitSendMessage)
            {
                SendWaitingMessage();
                SendBrowserMessage(title, msg, url);
            }
            else
            {
                // Example: two calls made before the first command leave two pairs in the list, in
                // call order.
                if (messageWaitingList == null) messageWaitingList = new List<KeyValuePair<string, string>>();
                messageWaitingList.Add(new KeyValuePair<string, string>(title, msg));
            }
        }


        /// <summary>
        /// WebView 리로드
        /// </summary>
        public void ReloadBrowser()
        {
            isInitAIMessage = false;
            if (browserProxy == null) return;
            // Only the page reloads; the proxy and its browser object stay the same.
            browserProxy.reloadBrowser(browserProxy.browserObj);
        }

        /// <summary>
        /// dialog type 반환
        /// </summary>
        /// <returns></returns>
        public AIWidgetType GetWidgetType()
        {
            return AIWidgetType.Dialog;
        }

        /// <summary>
        /// 웹에 상태값 설정
        /// </summary>
        /// <param name="status"></param>
        public void SetStatus(string status)
        {
            //Not use dlg
        }

        /// <summary>
        /// URL 오픈
        /// </summary>
        /// <param name="url"></param>
        public void OpenURL(string url)
        {
            if(browserProxy != null)
            {
                browserProxy.openURL(browserProxy.browserObj, url);
            }
        }


        protected override IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Base handling runs first (load complete, external commands, focus), then the AI
            // command case is added. The base return value is discarded and zero is returned.
            base.WindowProc(hwnd, msg, wParam, lParam, ref handled);

            switch (msg)
            {
                case WM_POST_AI_COMMAND:
                    {
                        // The first AI command marks the page as ready, so later SendMessage calls
                        // go straight to the browser.
                        waitSendMessage = false;
                        // lParam points to a UTF-16 string, which is copied into a managed string
                        // before dispatch.
                        OnExecuteCommand(Marshal.PtrToStringUni(lParam));
                    }
                    break;
            }
            return IntPtr.Zero;
        }
        private void SendWaitingMessage()
        {
            if (!isInitAIMessage) return;
            // The flush runs later on the UI dispatcher, so browserProxy and the list are checked
            // again inside, because OnClosing may have released the proxy by then.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (browserProxy != null)
                {
                    if (messageWaitingList != null)
                    {
                        foreach(var msg in messageWaitingList)
                        {
                            // Each queued message is sent with the dialog's Url, since the list
                            // stores no url of its own.
                            SendBrowserMessage(msg.Key, msg.Value, Url);
                        }
                    }
                    // The list is dropped only when a proxy exists. Without one, the queue stays
                    // for a later flush.
                    messageWaitingList = null;
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void OnBrowserClosed()
        {
            /* 현재 사용처 없음 */
        }

        /// <summary>
        /// 브라우저로 부터 명령 수신
        /// </summary>
        /// <param name="args"></param>
        public void OnExecuteCommand(string args)
        {
            try
            {
                // Expects a JSON object with a type key. A missing key makes the dictionary
                // indexer throw KeyNotFoundException, and malformed or null JSON also throws; both
                // cases go to the catch block.
                var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(args);
                var o = obj["type"];
                // A JSON null value under type skips the dispatch entirely.
                if (o != null)
                {
                    string msg = o.ToString();

                    InitAIMessage(msg);
                    // The manager gets the type, the raw JSON and this widget as the target for
                    // replies.
                    this.Engine.OfficeAIManager.GetMessage(msg, args, this);
                }
            }
            catch (Exception)
            {
                // Any input whose parsing or dispatch throws is handed unchanged to the framework
                // as a plain command string.
                if (this.Engine != null)
                {
                    this.Engine.Framework.ExecuteCommand(args, "");
                }
            }
        }
        #endregion Method

        //파라미터로 넘겨줄 JObject
        public JObject MessageObject { get; set; }

        
        #region private method
        private void SendBrowserMessage(string title, string msg, string url = null)
        {
            if (this.browserProxy == null) return;
            this.browserProxy.postBrowserMessage(browserProxy.browserObj, title, msg, url);
        }

        private void InitAIMessage(string command)
        {

        }
       
        #endregion

    }
}

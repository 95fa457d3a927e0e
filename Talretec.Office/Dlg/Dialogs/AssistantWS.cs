using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI.Addin;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The assistant (chat bot) workspace: a web page docked in the frame that talks with the
    /// app's assistant manager. The page is the assistant manager's; without a valid manager the
    /// workspace stays empty.
    /// </summary>
    public class AssistantWS : WorkspaceItem, IOfficeAIWidget
    {
        /// <summary>
        /// AIUpdateFlag bit: the page has not been told about the current document yet.
        /// </summary>
        public const int UpdateFlagDocument = 0x01;

        private const int WM_EXECUTE_COMMAND = 1134;
        private const int WM_DRAG_ENTER = 1137;

        private WebViewerEx viewer;
        private FrameWindow frameWindowRef;
        private bool isPageLoaded;
        private readonly List<KeyValuePair<string, string>> waitingMessages = new List<KeyValuePair<string, string>>();
        private bool disposed;

        public AssistantWS(Engine engine)
            : base(engine)
        {
            AIUpdateFlag = UpdateFlagDocument;
            IsInitWS = false;
        }

        /// <summary>
        /// The frame the workspace was opened in.
        /// </summary>
        public FrameWindow FrameWindowRef
        {
            get { return frameWindowRef; }
        }

        /// <summary>
        /// Pending updates for the page (UpdateFlag* bits).
        /// </summary>
        public int AIUpdateFlag { get; set; }

        /// <summary>
        /// True once the page reported that it finished its start (FinishInit).
        /// </summary>
        public bool IsInitWS { get; private set; }

        /// <summary>
        /// The state the assistant manager set last.
        /// </summary>
        public string Status { get; private set; }

        /// <summary>
        /// The page address: the assistant manager's when it is valid, otherwise null.
        /// </summary>
        public string GetAssistantUrl()
        {
            if (Engine.OfficeAIManager != null && Engine.OfficeAIManager.IsValid() && string.IsNullOrEmpty(Engine.OfficeAIManager.Url) == false)
            {
                return Engine.OfficeAIManager.Url;
            }
            return null;
        }

        public override void OpenWorkspaceItem(Workspace workspace = null)
        {
            if (Engine.FrameSite != null && Engine.FrameSite.CurrentFrame != null)
            {
                frameWindowRef = Engine.FrameSite.CurrentFrame;
            }

            if (viewer == null)
            {
                string url = GetAssistantUrl();
                if (string.IsNullOrEmpty(url) == false)
                {
                    viewer = WebViewerEx.Create(Engine, url);
                    viewer.RegisterMessageListener(OnViewerEvent);
                    viewer.RegisterOnMessage(OnViewerMessage);
                    Add(viewer);
                }
            }

            base.OpenWorkspaceItem(workspace);
        }

        public override bool IsUsable()
        {
            return base.IsUsable() && string.IsNullOrEmpty(GetAssistantUrl()) == false;
        }

        #region IOfficeAIWidget

        /// <summary>
        /// Messages sent before the page has loaded wait and go out, in order, once it has.
        /// </summary>
        public void SendMessage(string title, string msg, string url = null)
        {
            if (viewer == null || isPageLoaded == false)
            {
                waitingMessages.Add(new KeyValuePair<string, string>(title, msg));
                return;
            }
            viewer.SendMessageToBrowser(title, msg);
        }

        public void ReloadBrowser()
        {
            if (viewer == null)
            {
                return;
            }
            BeginPageLoad();
            viewer.ReloadBrowser();
        }

        public void SetStatus(string status)
        {
            Status = status;
        }

        public void OpenURL(string url)
        {
            if (viewer == null || string.IsNullOrEmpty(url))
            {
                return;
            }
            BeginPageLoad();
            viewer.LoadUrl(url);
        }

        public AIWidgetType GetWidgetType()
        {
            return AIWidgetType.Webview;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                waitingMessages.Clear();
                viewer = null;
                frameWindowRef = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// A new page has to start again and be told about the document.
        /// </summary>
        private void BeginPageLoad()
        {
            isPageLoaded = false;
            IsInitWS = false;
            AIUpdateFlag |= UpdateFlagDocument;
        }

        private void OnViewerEvent(string frameId, WebViewerEvent viewerEvent, string json)
        {
            switch (viewerEvent)
            {
                case WebViewerEvent.LoadStart:
                    BeginPageLoad();
                    break;
                case WebViewerEvent.LoadEnd:
                    isPageLoaded = true;
                    SendWaitingMessages();
                    break;
            }
        }

        private void SendWaitingMessages()
        {
            List<KeyValuePair<string, string>> messages = new List<KeyValuePair<string, string>>(waitingMessages);
            waitingMessages.Clear();
            foreach (KeyValuePair<string, string> message in messages)
            {
                SendMessage(message.Key, message.Value);
            }
        }

        /// <summary>
        /// The page's commands: wParam and lParam come as the JSON result; lParam points to the
        /// UTF-16 text, which is valid only during this call.
        /// </summary>
        private void OnViewerMessage(string frameId, int msg, string json)
        {
            long wParam;
            long lParam;
            if (ReadParams(json, out wParam, out lParam) == false)
            {
                return;
            }

            switch (msg)
            {
                case WM_EXECUTE_COMMAND:
                    OnExecuteCommand(Marshal.PtrToStringUni(new IntPtr(lParam)));
                    break;
                case WM_DRAG_ENTER:
                    OnDragEnterFiles(Marshal.PtrToStringUni(new IntPtr(wParam)));
                    break;
            }
        }

        private static bool ReadParams(string json, out long wParam, out long lParam)
        {
            wParam = 0;
            lParam = 0;
            if (string.IsNullOrEmpty(json))
            {
                return false;
            }

            try
            {
                JObject result = JObject.Parse(json);
                string data = (string)result[AddinJsonKey.Result];
                if (string.IsNullOrEmpty(data))
                {
                    return false;
                }
                JObject pair = JObject.Parse(data);
                wParam = (long)pair["Item1"];
                lParam = (long)pair["Item2"];
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// A JSON command with a "type" goes to the assistant manager; anything else to the
        /// framework's command handling.
        /// </summary>
        private void OnExecuteCommand(string args)
        {
            if (string.IsNullOrEmpty(args))
            {
                return;
            }

            string type = null;
            try
            {
                JObject command = JObject.Parse(args);
                JToken token = command["type"];
                type = token != null ? token.ToString() : null;
            }
            catch (JsonException)
            {
                type = null;
            }

            if (string.IsNullOrEmpty(type))
            {
                Engine.Framework.ExecuteCommand(args, string.Empty);
                return;
            }

            if (type == "FinishInit")
            {
                IsInitWS = true;
                AIUpdateFlag &= ~UpdateFlagDocument;
            }
            Engine.OfficeAIManager.GetMessage(type, args, this);
        }

        private void OnDragEnterFiles(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || Engine.OfficeAIManager == null)
            {
                return;
            }
            string[] filePaths = filePath.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
            Engine.OfficeAIManager.OnDragEnter(filePaths, this);
        }
    }
}

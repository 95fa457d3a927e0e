/*
 * Hosts the AI assistant page in a small popup owned by the current document frame. The popup
 * sizes itself from what the page asks for and hides on Escape, on outside clicks, or on a
 * finished status. Show re-attaches the popup to the current frame and hooks the frame's mouse and
 * window messages. Those clicks call CloseByStatus, which asks OfficeAIManager for the page's chat
 * and preview status and records the trigger in eventStatus. When a matching status type then
 * arrives through WM_POST_AI_COMMAND, InitAIMessage hides the popup unless the answer is writing
 * or sending. Outgoing messages are queued until the page posts its first command.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Talretec.Base.Type;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;


namespace Talretec.Controls.Views
{
    public class OfficeAIPopup : WebViewDlg, IOfficeAIWidget
    {
        #region membervar
        /// <summary>
        /// Standard Win32 message ids. FrameWindowRef_WindowMessageProc uses them to spot mouse
        /// presses in the frame's child windows, which the frame receives as WM_PARENTNOTIFY.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0x0210;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;
        /// <summary>
        /// Width of the drag strip beside the page while the title bar is hidden. ResizeView adds
        /// it to the requested width.
        /// </summary>
        private double dragHandleWidth;
        /// <summary>
        /// Result of the last OnCheck. Show applies the initial 1x1 size only when the checks
        /// passed.
        /// </summary>
        private bool isCheck = false;
        private bool isInitAIMessage = false;
        private List<KeyValuePair<string, string>> messageWaitingList;
        /// <summary>
        /// Initial and minimum popup size. At 1x1 the window is nearly invisible until the page
        /// asks for a real size through ResizeView.
        /// </summary>
        private System.Windows.Size assistantAI = new System.Windows.Size(1, 1);
        /// <summary>
        /// Last size computed by ResizeView; zero means the page has not sized the popup since
        /// OnInitDialog. WM_EXITSIZEMOVE restores it, and CloseByStatus treats the all-zero case
        /// specially.
        /// </summary>
        private System.Windows.Size tempSize = new System.Windows.Size(0, 0);
        /// <summary>
        /// Frame whose events are currently hooked. It is replaced in SetOwner on each Show and
        /// cleared in Dispose after its handlers are removed.
        /// </summary>
        protected FrameWindow frameWindowRef;
        /// <summary>
        /// Which outside event started the current close request. None means no request is pending,
        /// and status replies are then ignored.
        /// </summary>
        private eventStyle eventStatus = eventStyle.None;
        public FrameWindow FrameWindowRef { get { return frameWindowRef; } }
        /// <summary>
        /// Set to true only by ResizeView or Move, that is, once the page has given a size or a
        /// position.
        /// </summary>
        public bool IsWebViewLoaded { get; set; }
        #endregion membervar

        /// <summary>
        /// Dialog ids compared with Id. CloseByStatus hides an AIPromptPopup at once if it was
        /// never sized.
        /// </summary>
        public static readonly string AIPopup = "AIPopup";
        public static readonly string AIPromptPopup = "AIPromptPopup";
        /// <summary>
        /// Same role as in OfficeAIDlg: messages are queued until the first WM_POST_AI_COMMAND
        /// clears this flag.
        /// </summary>
        private bool waitSendMessage = true;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="source"></param>
        public OfficeAIPopup(Engine engine, string source)
            : base(engine, source, "common_ai_editview_dlg.xml")
        {
            // The 1x1 minimum lets the popup shrink to its placeholder size before the page
            // reports its content size.
            MinWidth = assistantAI.Width;
            MinHeight = assistantAI.Height;
            IsResizable = false;
            DialogStyleType = DialogStyleType.AIPopup;

            this.Caption = engine.StringManager.GetString("IDS_Assistant", false);
            // Replaces the generic title bar height set by WebViewDlg with the AI dialog's own
            // skin value. The unboxing cast throws if the skin entry is not a double.
            this.titleBarHeight = (double)Engine.SkinManager.Dic["_AIDialog.TitleBar.Height"];
            this.dragHandleWidth = (double)Engine.SkinManager.Dic["_AIDialog.DragHandle.Width"];

            this.IsWebViewLoaded = false;
            // Escape hides the popup both here, on the WPF window, and through WM_KEYDOWN in
            // WindowProc.
            GetNativeImpl().PreviewKeyDown += OfficeAIPopup_KeyDown;
            IsVisibleTitleBar = false;
        }

        private void OfficeAIPopup_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Hide();
            }
        }
        #region Base

        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            // A cacheable popup is kept for reuse. Dispose then does nothing at all: the browser,
            // the frame hooks and the queue stay alive and base.Dispose is not called.
            if (IsCacheable) return;
            if (disposed) return;

            if (disposing)
            {
                // Handlers are removed while frameWindowRef is still set; the field is cleared
                // only afterwards.
                UnregisterEvent();
                if (messageWaitingList != null)
                {
                    messageWaitingList.Clear();
                    messageWaitingList = null;
                }
                this.frameWindowRef = null;

            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (frameWindowRef != null)
            {
                frameWindowRef.WindowMessageProc -= FrameWindowRef_WindowMessageProc;
                frameWindowRef.PreviewMouseDown -= FrameWindowRef_PreviewMouseDown;
            }
        }

        /// <summary>
        /// 다이얼로그 생성시 체크 처리
        /// </summary>
        /// <returns></returns>
        protected override bool OnCheck()
        {
            //인터넷 환경 체크
            EnableWebState state = HelpUtil.CheckEnableWeb(this.Engine, Url, "IDS_InternetCheck", "IDS_AppName", true);
            // An offline state fails with a warning and NoCheck fails silently. Any other state
            // continues to the manager checks.
            if (state == EnableWebState.Fail)
            {
                string txt = this.Engine.StringManager.GetString("IDS_NETWORK_ERROR_OFFLINE", false);
                this.Engine.Framework.WarningMessage(txt, this.Engine.StringManager.AppName);
                return false;
            }
            else if (state == EnableWebState.NoCheck)
            {
                return false;
            }


            if (!this.Engine.OfficeAIManager.IsValid())
            {
                return false;
            }

            //AI 사용권한 체크
            bool isUserAuth = this.Engine.OfficeAIManager.GetIsUserAuth();
            // A user without AI rights stops here, before the base checks run, so isCheck keeps
            // whatever value it had.
            if(!isUserAuth)
            {
                return isUserAuth;
            }
            

            // The base result is stored only when every earlier check passed. It later decides
            // whether Show applies the initial size.
            isCheck = base.OnCheck();
            return isCheck;
        }

        /// <summary>
        /// 다이얼로그 생성
        /// </summary>
        protected override void OnInitDialog()
        {
            IsVisibleTitleBar = false;
            base.OnInitDialog();

            // Clears the remembered page size, so a freshly initialised dialog counts as unsized
            // for WM_EXITSIZEMOVE and CloseByStatus.
            tempSize.Width = 0;
            tempSize.Height = 0;

            if (content != null)
            {
                // With developer tools enabled, the content starts at 50x50 and the popup becomes
                // resizable. Otherwise the content is 1x1 until the page sizes it through
                // ResizeView.
                if (this.Engine.Framework.IsOption("EnableDevtools"))
                {
                    IsResizable = true;
                    content.Width = 50;
                    content.Height = 50;
                }
                else
                {
                    content.Width = 1;
                    content.Height = 1;
                }
            }

            // Loads Url into the browser created in OnDefaultMeasured. If the proxy does not exist
            // yet, nothing is loaded here.
            LoadUrl(Url);
        }

        /// <summary>
        /// 다이얼로그 닫을때 처리
        /// </summary>
        protected override void OnCancel()
        {
            // Cancelling only hides the popup, so the dialog is not closed and its browser page
            // remains.
            Hide();
        }
        #endregion Base

        #region Method
        /// <summary>
        /// 화면 숨김 시, 처리
        /// </summary>
        public override void Hide()
        {
            // Hiding is queued on the dispatcher, so a caller, even one inside WindowProc, returns
            // before the window hides. If the dialog is closing by then, nothing happens.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (!this.isClosing)
                {
                    // IsShow is cleared first. WindowProc, SendMessage, Resize, ResizeView, Move
                    // and CloseByStatus all check it and stop acting once the popup is hidden.
                    IsShow = false;
                    if (this.Engine != null)
                    {
                        Keyboard.Focus(GetNativeImpl());
                        base.Hide();
                    }
                }
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            var impl = GetNativeImpl() as DialogImpl;
            if (impl != null)
            {
                impl.CloseButtonToolTip = this.Engine.StringManager.GetString("IDS_AIPopup_Esc_Desc", false);
            }
        }

        /// <summary>
        /// 화면 표시 시, 처리
        /// </summary>
        public override void Show()
        {
            //다이얼로그 Parent 재설정
            SetOwner();

            //WebView 리로드
            if (IsShow) ReloadBrowser();


            // The progress indicator stays on until WindowProc receives WM_LOADCOMPLETE.
            IsVisibleProgress = true;
            base.Show();

            SetFocusBrowser();

            // While IsShow is set, an empty status hides the title bar and shows the close button,
            // returning the popup to its compact layout.
            ChangeUIByStatus("");
            // When the checks passed, the popup goes back to 1x1 and is kept on screen by
            // ResetDlgPos. The page then enlarges it through ResizeView.
            if (isCheck)
            {
                Resize(assistantAI.Width, assistantAI.Height);
            }
        }

        /// <summary>
        /// Left empty, so the owner is set only by SetOwner during Show.
        /// </summary>
        public override void UpdateOwner() { }

        /// <summary>
        /// dlg를 최상단으로 올림
        /// </summary>
        public override void BringToTop(bool onlyModeless = false)
        {
            // Requests limited to modeless dialogs are ignored. Otherwise the popup is raised only
            // while it is owned by the current frame's window.
            if (onlyModeless) return;

            if (this.Engine.FrameSite.CurrentFrame != null && Owner == this.Engine.FrameSite.CurrentFrame.GetNativeImpl())
            {
                base.BringToTop(false);
            }
        }

        /// <summary>
        /// 브라우저에 메시지 전송
        /// </summary>
        /// <param name="title"></param>
        /// <param name="msg"></param>
        public void SendMessage(string title, string msg, string url = null)
        {
            // Messages to a hidden popup are dropped, not queued.
            if (!IsShow) return;

            if (browserProxy != null && !waitSendMessage)
            {
                SendWaitingMessage();
                SendBrowserMessage(title, msg, url);
            }
            else
            {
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
            browserProxy.reloadBrowser(browserProxy.browserObj);
        }

        /// <summary>
        /// 위무 위치 상수 반환
        /// </summary>
        /// <returns></returns>
        public AIWidgetType GetWidgetType()
        {
            return AIWidgetType.EditPopup;
        }

        /// <summary>
        /// 웹에 상태값 설정
        /// </summary>
        /// <param name="status"></param>
        public void SetStatus(string status)
        {
            ChangeUIByStatus(status);
        }

        /// <summary>
        /// URL 오픈
        /// </summary>
        /// <param name="url"></param>
        public void OpenURL(string url)
        {
            if (browserProxy != null)
            {
                browserProxy.openURL(browserProxy.browserObj, url);
            }
        }

        /// <summary>
        /// WebView에 컨텐츠 로드
        /// </summary>
        /// <param name="url"></param>
        public void LoadUrl(string url)
        {
            if (browserProxy != null)
            {
                browserProxy.loadURL(browserProxy.browserObj, url);
            }
        }

        /// <summary>
        /// WindowMessageHook
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        protected override IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // While the popup is hidden, every message skips all handling, including the base
            // WM_DESTROY and WM_LOADCOMPLETE cases, and zero is returned.
            if (!IsShow) return IntPtr.Zero;

            base.WindowProc(hwnd, msg, wParam, lParam, ref handled);

            switch (msg)
            {
                // Load complete ends the progress indicator; the base call above has already
                // created the WebView.
                case WM_LOADCOMPLETE:
                    {
                        IsVisibleProgress = false;
                    }
                    break;
                case WM_EXITSIZEMOVE:
                    {
                        // After the user moves the popup, the size last set by ResizeView is put
                        // back. A zero field leaves that dimension as it is.
                        if (tempSize.Width != 0)
                            Width = tempSize.Width;

                        if (tempSize.Height != 0)
                            Height = tempSize.Height;
                    }
                    break;
                case WM_POST_AI_COMMAND:
                    {
                        // Unlike OfficeAIDlg, the first command here also sets isInitAIMessage.
                        // Any queued messages are therefore scheduled for sending before the
                        // command is handled.
                        waitSendMessage = false;
                        isInitAIMessage = true;
                        SendWaitingMessage();
                        OnExecuteCommand(Marshal.PtrToStringUni(lParam));
                    }
                    break;
                case WM_DRAGENTER:
                    {
                        // wParam carries the dropped paths as one string, parsed in
                        // OnDragEnterFiles.
                        OnDragEnterFiles(wParam);
                    }
                    break;
                case WM_KEYDOWN:
                    {
                        // Key code 27 is Escape; other keys pass through without action.
                        if ((int)wParam == 27) //ESC
                        {
                            Hide();
                        }
                    }
                    break;
            }
            return IntPtr.Zero;
        }

        private void SendWaitingMessage()
        {
            if (!isInitAIMessage) return;
            // Runs at Background priority on the dispatcher. The proxy and the list are checked
            // again inside, because the popup may have been disposed by then.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (browserProxy != null)
                {
                    if (messageWaitingList != null)
                    {
                        foreach (var msg in messageWaitingList)
                        {
                            // Each queued message is sent with the popup's Url, since the list
                            // stores no url of its own.
                            SendBrowserMessage(msg.Key, msg.Value, Url);
                        }
                    }
                    // The list is dropped only when a proxy exists; otherwise it stays for a later
                    // flush.
                    messageWaitingList = null;
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void OnBrowserClosed()
        {
            //AI팝업 webView닫기 요청 시 처리 없음(해당없음으로 판단)
        }

        /// <summary>
        /// 브라우저로 부터명령 수신
        /// </summary>
        /// <param name="args"></param>
        public void OnExecuteCommand(string args)
        {
            // Commands are ignored unless Visibility is Show, so a hidden popup does not react to
            // the page.
            if (Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show) return;

            try {
                // A missing type key, malformed JSON or a null result throws and goes to the catch
                // block, which passes the raw string to the framework.
                var obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(args);

                var o = obj["type"];
                if (o != null)
                {
                    string msg = o.ToString();

                    // Status replies are handled first, so the popup may already be scheduled to
                    // hide when the manager also receives the message.
                    InitAIMessage(msg, args);

                    this.Engine.OfficeAIManager.GetMessage(msg, args, this);
                }
            }
            catch(Exception ex)
            {
                Debug.OutputDebugString(this.Engine, "OfficeAIPopup::OnExecuteCommand: " + ex.Message);

                if (this.Engine != null)
                {
                    this.Engine.Framework.ExecuteCommand(args, "");
                }
            }
        }

        private void SendBrowserMessage(string title, string msg, string url = null)
        {
            if (this.browserProxy == null)
            {
                Debug.OutputDebugString(this.Engine, "OfficeAIPopup::browserProxy null");
                return;
            }
            this.browserProxy.postBrowserMessage(browserProxy.browserObj, title, msg, url);
        }

        private void InitAIMessage(string command, string args)
        {
            switch (command)
            {
                // Reply to RequestSimpleChatStatus, ignored unless CloseByStatus recorded a
                // trigger. Example: a frame click sets FrameClick; if the manager returns writing,
                // the popup stays open and eventStatus goes back to None, so the second reply for
                // the same click is ignored.
                case "ResponseSimpleChatStatus":
                    {
                        if (eventStatus.Equals(eventStyle.None)) return;
                        var consent = this.Engine.OfficeAIManager.ResponseSimpleChatStatus(args, this);

                        if (consent != "writing" && consent != "sending")
                        {
                            Hide();
                        }
                        eventStatus = eventStyle.None;
                    }
                    break;

                // Same rule for the prompt-preview reply. Whichever of the two replies arrives
                // first after a click decides, and the other finds None.
                case "ResponsePromptPreviewStatus":
                    {
                        if (!eventStatus.Equals(eventStyle.None))
                        {
                            var consent = this.Engine.OfficeAIManager.ResponsePromptPreviewStatus(args, this);

                            if (consent != "writing" && consent != "sending")
                            {
                                Hide();
                            }
                            eventStatus = eventStyle.None;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 파일 업로드시 처리
        /// </summary>
        /// <param name="wParam"></param>
        public void OnDragEnterFiles(IntPtr wParam)
        {
            //파일 업로드 
            string filePath = Marshal.PtrToStringUni(wParam);

            // Paths arrive as one string separated by '?', and empty pieces are removed. Example:
            // "a.txt?b.txt?" gives two paths.
            if (!string.IsNullOrEmpty(filePath) && this.Engine.OfficeAIManager != null)
            {
                string[] filePaths = filePath.Split(new char[] { '?' }, System.StringSplitOptions.RemoveEmptyEntries);
                this.Engine.OfficeAIManager.OnDragEnter(filePaths, this);
            }
        }

        /// <summary>
        /// 다이얼로그 생성 시 Owner 세팅
        /// </summary>
        private void SetOwner()
        {
            // Detaches from the previous frame first, so repeated Show calls or document switches
            // do not stack subscriptions.
            if (frameWindowRef != null)
            {
                frameWindowRef.WindowMessageProc -= FrameWindowRef_WindowMessageProc;
                frameWindowRef.PreviewMouseDown -= FrameWindowRef_PreviewMouseDown;
            }


            // With no current frame, the old frame stays referenced but unhooked, and Owner keeps
            // its previous value.
            if (this.Engine.FrameSite.CurrentFrame != null)
            {
                frameWindowRef = this.Engine.FrameSite.CurrentFrame;
                frameWindowRef.WindowMessageProc += FrameWindowRef_WindowMessageProc;
                frameWindowRef.PreviewMouseDown += FrameWindowRef_PreviewMouseDown;
                // Owner becomes null if the frame's native implementation is not a WPF Window.
                Owner = frameWindowRef.GetNativeImpl() as Window;
            }
        }

        private void SetFocusBrowser()
        {
            // Focus is queued on the dispatcher, so it runs after Show has been processed. It
            // targets the native browser window handle, not the WPF window.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => 
            {
                if (browserProxy == null) return;
                NativeMethods.SetFocus(browserProxy.getBrowserHandle(browserProxy.browserObj));
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }

        #endregion Method
        #region EventListener

        /// <summary>
        /// Frame이 클릭되었을 때 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrameWindowRef_PreviewMouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse press on the frame starts a FrameClick close request.
            CloseByStatus(eventStyle.FrameClick);
        }

        /// <summary>
        /// 문서 윈도우에서 발생된 이벤트 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrameWindowRef_WindowMessageProc(object sender, WindowMessageEventArgs e)
        {
            int msg = e.Msg;
            switch (msg)
            {
                // WM_PARENTNOTIFY reaches the frame when its child windows are clicked. The whole
                // wParam is compared with the three button-down ids, and a match starts a
                // DocumentClick close request.
                case WM_PARENTNOTIFY:
                    int wParam = e.WParam.ToInt32();
                    switch (wParam)
                    {
                        case WM_LBUTTONDOWN:
                        case WM_RBUTTONDOWN:
                        case WM_MBUTTONDOWN:
                        {
                            CloseByStatus(eventStyle.DocumentClick);
                        }
                        break;
                    }
                    break;
            }
        }
        #endregion EventListener

        #region Resizing
        /// <summary>
        /// 위젯 크기 조정
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void Resize(double width, double height)
        {
            if (IsShow == false) return;

            if (!double.IsNaN(width))
            {
                this.Width = width;
            }
            if (!double.IsNaN(height))
            {
                this.Height = height;
            }

            // Keeps the popup placed within the monitors after the size change.
            ResetDlgPos();
        }

        /// <summary>
        /// 위젯 크기 조정
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void ResizeView(double width, double height)
        {
            if (IsShow == false)
            {
                Debug.OutputDebugString(this.Engine, "OfficeAIPopup::ResizeView: IsShow = " + IsShow);
                return;
            }

            // A page that sizes itself before WM_LOADCOMPLETE still gets its WebView created here.
            if (webView == null) SetWebView();
            IsWebViewLoaded = true;

            // Example: page width 300, drag handle 12 and left plus right border 2 give Width 314.
            // With the title bar shown, the handle is left out and Width is 302.
            if (!double.IsNaN(width))
            {
                if (IsVisibleTitleBar)
                {
                    Width = width + dlgBorderWidth;
                }
                else
                {
                    Width = width + dragHandleWidth + dlgBorderWidth;
                }
            }
            // Title bar height is added only when the bar is shown. Example: page height 200,
            // borders 2 and title bar 30 give 232, or 202 without the bar.
            if (!double.IsNaN(height))
            {
                if (IsVisibleTitleBar)
                {
                    Height = height + dlgBorderHeight + titleBarHeight;
                }
                else
                {
                    Height = height + dlgBorderHeight;
                }
            }

            // Remembered so WM_EXITSIZEMOVE can restore it and CloseByStatus knows the page has
            // sized the popup.
            tempSize.Width = Width;
            tempSize.Height = Height;

            // Uses the same -2 content size WebViewDlg gives its grid on creation, replacing the
            // 1x1 or 50x50 set in OnInitDialog.
            content.Width = -2d;
            content.Height = -2d;
            this.webView.IsNeedUpdate = true;
            ResetDlgPos();
        }

        /// <summary>
        /// 위젯 위치 이동
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void Move(double x, double y)
        {
            if (IsShow == false) return;
            IsWebViewLoaded = true;
            Left = x;
            Top = y;
        }

        public void ResetDlgPos()
        {
            // Only the position of the adjusted rectangle is applied; Width and Height stay as
            // they are.
            Rect dlgRect = new Rect(Left, Top, Width, Height);
            dlgRect = CoordinateUtil.AdjustMonitorsReset(dlgRect);

            this.Top = dlgRect.Top;
            this.Left = dlgRect.Left;
        }
        #endregion Resizing

        #region Status
        /// <summary>
        /// Source of a close request, held in eventStatus; None means no request is pending.
        /// </summary>
        public enum eventStyle
        {
            None,
            FrameClick,
            DocumentClick,
            KeyDown
        }

        public void CloseByStatus(eventStyle eventStyle)
        {
            if (IsShow)
            {
                // An AIPromptPopup that the page never sized is hidden at once, without asking the
                // page for its status.
                if (Id.Equals(AIPromptPopup) && tempSize.Width == 0 && tempSize.Height == 0)
                {
                    Hide();
                    return;
                }

                // The popup is not hidden here; the decision waits for the status replies handled
                // in InitAIMessage.
                this.Engine.OfficeAIManager.RequestPromptPreviewStatus(this);
                this.Engine.OfficeAIManager.RequestSimpleChatStatus(this);
                eventStatus = eventStyle;
            }
        }

        public void ChangeUIByStatus(string status)
        {
            if (IsShow)
            {
                // The menu and empty statuses use the compact layout without a title bar. Any
                // other status, outputHandle included, shows the title bar.
                if(status == "menu" || status == "")
                {
                    IsVisibleTitleBar = false;
                }
                else
                {
                    IsVisibleTitleBar = true;
                }

                // The close button is hidden only for outputHandle.
                if(status == "outputHandle")
                {
                    SetCloseButtonVisible(false);
                }
                else
                {
                    SetCloseButtonVisible(true);
                }
            }
        }
        #endregion Status
    }
}

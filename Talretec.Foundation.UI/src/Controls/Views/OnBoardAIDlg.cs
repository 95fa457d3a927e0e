/*
 * Shows an onboarding web page in a fixed-size dialog centred on the current frame's working area.
 * The dialog watches the page's URL changes to store a don't-show-again choice, launch an AI
 * workspace command, or close. OnCheck reports whether to show it, based on network availability
 * and the stored choice. Window messages reach WindowProc, which hands URL changes from the web
 * viewer to OnUrlChanged. Every close goes through CloseDialog, which posts OnCancel to the
 * dispatcher.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Manager;
using System.Runtime.InteropServices;

namespace Talretec.Controls.Views
{
    public class OnBoardAIDlg : WebViewDlg
    {
        #region Constructor
        /// <summary>
        /// With no OfficeAIManager the base gets a null URL and the constructor returns early,
        /// leaving size, position and style at their defaults.
        /// </summary>
        public OnBoardAIDlg(Engine engine) : base(engine, engine.OfficeAIManager != null ? engine.OfficeAIManager.OnBoardUrl : null, "common_web_dlg.xml")
		{
            if (engine.OfficeAIManager == null)
            {
                return;
            }

			IsVisibleProgress = true;
			
#region SetAppInfo		
            Width = 616;
            // The title bar and border heights are added on top, so 801 is left for the page
            // itself.
            Height = 801 + titleBarBorderHeight + titleBarHeight;
            // Kept without the theme query so later navigation URLs can be matched against the
            // base address.
            onBoardUrl = engine.OfficeAIManager.OnBoardUrl;
            // Appends the manager's theme as a query value; for example, base U with theme dark
            // gives U?theme=dark.
            Url = string.Format("{0}?theme={1}"
                                    , engine.OfficeAIManager.OnBoardUrl
                                    , engine.OfficeAIManager.Theme);
            isTransparency = false;
            IsBottomLayout = true;
            IsResizable = false;
            DialogStyleType = DialogStyleType.OnBoard;
            DialogSerializeStyle = DialogSerializeStyle.None;

            System.Windows.Rect frameRect = new System.Windows.Rect();
            // Centres on the open frame if there is one. Otherwise it uses the frame position
            // saved for this app and version; if none is saved, the rectangle stays empty.
            if (engine.FrameSite != null && engine.FrameSite.CurrentFrame != null)
            {
                FrameWindow frame = engine.FrameSite.CurrentFrame;
                frameRect = new System.Windows.Rect(new System.Windows.Point(frame.Left, frame.Top), new System.Windows.Size(frame.Width, frame.Height));
            }
            else
            {
                System.Windows.Size frameSize = new System.Windows.Size();
                System.Windows.Point framePosition = new System.Windows.Point();
                if (RecentManager.GetFramePositionInfo(engine.PathManager.AppName, Engine.PathManager.VersionName, ref framePosition, ref frameSize))
                {
                    frameRect = new System.Windows.Rect(framePosition, frameSize);
                }
            }

            System.Windows.Rect workingRect = CoordinateUtil.GetWorkingRect(frameRect);
            // Example: a working area at left 0 with width 1920 and Width 616 gives Left (1920 -
            // 616) / 2 = 652.
            Left = workingRect.Left + (workingRect.Width - Width) / 2;
            // Top is clamped at 0, so a dialog taller than the working area does not start at a
            // negative position.
            Top = Math.Max(workingRect.Top + (workingRect.Height - Height) / 2, 0);
            ((System.Windows.Window)GetNativeImpl()).WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
#endregion
		}

        /// <summary>
        /// Uses its own disposed flag, separate from the base's, so this override's cleanup and
        /// base call run once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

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

        #endregion //Constructor

        #region WebViewDlg
        /// <summary>
        /// Returns false when no network is available; otherwise true unless the don't-show-again
        /// flag is stored for this app name.
        /// </summary>
        protected override bool OnCheck()
        {
         if (false == System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
				return false;
			else
			{
				return (Engine.RecentManager.GetOnBoardDontShowAgain(Engine.PathManager.AppName) == false);
			}
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
        }

        protected override void OnDefaultMeasured()
        {
#region SetAppInfo		
            // Replaces the constructor's size with 484 by 640 plus the border and title bar sizes
            // before the base measurement runs.
            Width = 484 + dlgBorderWidth;
            Height = 640 + dlgBorderHeight + titleBarBorderHeight + titleBarHeight;
			base.OnDefaultMeasured();
#endregion
		}

        public override void Show()
        {
            base.Show();
        }
        #endregion //WebViewDlg
        #region WndProc
        /// <summary>
        /// native window message를 처리한다.
        /// </summary>
        protected override System.IntPtr WindowProc(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled)
        {
            // The base handler runs first for every message; this override then returns
            // IntPtr.Zero whatever the base returned.
            base.WindowProc(hwnd, msg, wParam, lParam, ref handled);

            switch (msg)
            {
                case HMessage.WM_KEYFIRST:
                    // For the WM_KEYFIRST message, key code 0x1B in wParam closes the dialog.
                    if ((int)wParam == 0x1B)
                        CloseDialog();
                    break;
                case (int)WebViewerEvent.UrlChanged:
                    // For the viewer's UrlChanged message, wParam points to a null-terminated
                    // UTF-16 string holding the new URL.
                    OnUrlChanged(Marshal.PtrToStringUni(wParam));
                    break;
            }
 
            return IntPtr.Zero;
        }

        private void OnUrlChanged(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                Uri onboardUrl = new Uri(url);
                string noshow = "";
                string app = "";

                // Uri.Query includes the leading '?', which the Replace strips. For example,
                // ?noshow=true&app=hwp yields noshow "true" and app "hwp"; a repeated key keeps
                // its last value.
                foreach (string param in onboardUrl.Query.Split('&'))
                {
                    string[] kv = param.Replace("?", "").Split('=');

                    if (kv[0] == "noshow")
                        noshow = kv[1];
                    
                    if (kv[0] == "app")
                        app = kv[1];
                }
				// Only the exact text "true" stores true; any other non-empty noshow value stores
				// false.
				if (!string.IsNullOrEmpty(noshow))
                {
                    Engine.RecentManager.AddOnBoardDontShowAgain(Engine.PathManager.AppName,
                                            (noshow.Equals("true") ? true : false));
                    
                }

                // The prefix match against the base URL kept at construction is case-insensitive,
                // but the app comparisons below are case-sensitive.
                if (url.StartsWith(string.Format("{0}/workspace", onBoardUrl), StringComparison.OrdinalIgnoreCase))
                {
                    // If app equals this application's lowercased name, the frame's launcher is
                    // closed and the assistant command runs here. Other known app names run their
                    // own open command. Every workspace URL then closes the dialog, even for an
                    // unknown app.
                    if (app.Equals(Engine.PathManager.AppName.ToLower()))
                    {
                        //AI 시작 스타트메뉴 닫기
                        if (Engine.FrameSite != null && Engine.FrameSite.CurrentFrame != null)
                            Engine.FrameSite.CurrentFrame.Launcher.Close();

                        //AI 시작
                        Engine.ActorManager.Run(Engine.OfficeAIManager.AIAssistantWSCommandName, null);

                    }
                    else if (app.Equals("hwp"))
                    {
                        Engine.ActorManager.Run(@"HWPOpenAIWS");
                    }
                    else if (app.Equals("hcell"))
                    {
                        Engine.ActorManager.Run(@"HCellOpenAIWS");
                    }
                    else if (app.Equals("hword"))
                    {
                        Engine.ActorManager.Run(@"HWordOpenAIWS");
                    }
                    else if (app.Equals("melvanor"))
                    {
                        Engine.ActorManager.Run(@"MelvaNorOpenAIWS");
                    }

                    CloseDialog();
                }
                else if (url.StartsWith(string.Format("{0}/close", onBoardUrl), StringComparison.OrdinalIgnoreCase))
                {
                    CloseDialog();
                }
            }
            return;
        }

        private void CloseDialog()
        {
            // BeginInvoke queues the call instead of running it, so OnCancel never runs inside
            // WindowProc or the URL handler that asked for the close.
            GetNativeImpl().Dispatcher.BeginInvoke(new Action(() =>
            {
                OnCancel();
            }), System.Windows.Threading.DispatcherPriority.Send, null);
        }
        #endregion //WndProc

        #region member variables
        private string onBoardUrl;
        private bool disposed = false;
        #endregion
    }

}

/*
 * Runs one OAuth authorization round trip for a chosen service and exposes the result to COM
 * callers. SetService picks the service-specific request object. SetClient then passes it the
 * callback client. RunAuthorization finds a free redirect URI, binds an HttpListener to it and
 * opens the provider's authorization URL in a browser. It then waits for the redirect until a
 * token appears, the five-minute timer stops or Abort is called. Incoming requests go to the
 * request object's HttpListenerCallback, and the token, provider and MessageCode are read back
 * afterwards through the getters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Timers;
using Microsoft.Win32;

namespace Talretec.OAuth
{
	/// <summary>
	/// The ProgId and GUID fix the COM identity that clients use to create this object, and
	/// ComSourceInterfaces names ITalretecOAuth as its COM event source interface.
	/// </summary>
	[ComSourceInterfaces(typeof(ITalretecOAuth))]
	[ProgId("Talretec.OAuth.Main")]
	[ComVisible(true)]

	[Guid("6FA4929C-5512-45A8-98A3-AD475B7975E7")]

	public sealed class OAuthMain : ITalretecOAuth, IDisposable
	{
		#region CTOR

		/// <summary>
		/// ITalretecOAuth를 구현하는 OAuthMain 생성자
		/// </summary>		
		public OAuthMain()
		{
			this.oauthRequest = null;
            this.setAbort = false;
            timer = null;
		}

		/// <summary>
		/// The finalizer only closes the listener and drops the request object; it runs whether or
		/// not Dispose was called.
		/// </summary>
		~OAuthMain()
        {
            if (this.httpListener != null)
            {
                this.httpListener.Close();
                this.httpListener = null;
            }
            this.oauthRequest = null;
        }

        #endregion CTOR

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. The timer, listener and request
        /// object are released only on the disposing path, that is, from Dispose().
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.oauthRequest = null;

                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }

                if (httpListener != null)
                {
                    this.httpListener.Close();
                    this.httpListener = null;
                }
            }

            this.disposed = true;
        }
        #endregion             

        #region Fields

        // 서비스별 인증 요청 객체
        private IOAuthRequest oauthRequest;

        /// <summary>
        /// Starts as None; RunAuthorization overwrites it on every path that gets past the early
        /// checks, and GetErrorCode reads it.
        /// </summary>
        private MessageCode messageCode = MessageCode.None;

        /// <summary>
        /// Set by Abort, reset at the start of each RunAuthorization, and polled by both the outer
        /// wait loop and the inner loop in ListenWebResponse between waits.
        /// </summary>
        private bool setAbort;

        /// <summary>
        /// Created fresh for each RunAuthorization; its Enabled flag is the shared timeout signal,
        /// cleared by timer_Elapsed and polled by the wait loops.
        /// </summary>
        private System.Timers.Timer timer;

        // 서버응답을 받기 위한 임시 웹서버 개체
        private HttpListener httpListener;

        /// <summary>
        /// One wait on the pending request lasts 10 000 ms, and ListenWebResponse repeats it up to
        /// 30 times, so a single call waits at most 300 s, the same as the timer interval.
        /// </summary>
        private const int WAIT_RESPONSE_TIMEOUT = 10000;
        private const int WAIT_RESPONSE_REPEAT = 30;

        #endregion Fields

        #region IDisposable Members

        // Internal flag: true if Dispose() has been called.
        private bool disposed;
        #endregion IDisposable Members

        #region Extends Methods
        private void UnregisterEvent()
        {
        }

        /// <summary>
        /// 인증 서비스를 설정하는 메소드 - RunAuthorization을 호출하기 전에 반드시 호출되어야 한다.
        /// </summary>
        /// <param name="serviceName">서비스 이름 - Google, TFC, Dropbox, Yandex, TalretecSpace</param>
        public void SetService(string serviceName)
        {
            // The previous request object is dropped first, so an unrecognized name leaves no
            // service set and RunAuthorization later returns false at its null check.
            this.oauthRequest = null;

            if (serviceName.CompareTo("Google") == 0)
            {// Google.
                this.oauthRequest = new GoogleOAuthRequest();
            }
            else if (serviceName.CompareTo("TFC") == 0)
            {// TFC.
                this.oauthRequest = new TFCOAuthRequest();
            }
            else if (serviceName.CompareTo("Dropbox") == 0)
            {// Dropbox.
                this.oauthRequest = new DropboxOAuthRequest();
            }
            else if (serviceName.CompareTo("Yandex") == 0)
            {// Yandex.
                this.oauthRequest = new YandexOAuthRequest();
            }
            else if (serviceName.CompareTo("TalretecSpace") == 0)
            {// TalretecSpace.
                this.oauthRequest = new TalretecSpaceOAuthRequest();
            }
        }

        /// <summary>
        /// 콜백 객체를 설정하는 메소드
        /// </summary>
        /// <param name="client">인증 결과를 받을 클라이언트 객체</param>
        public void SetClient(ITalretecOAuthClient client)
        {
            // Ignored when no service is set, so this must come after a successful SetService.
            if (this.oauthRequest != null)
                this.oauthRequest.SetClient(client);
        }

        /// <summary>
        /// 클라이언트 인증을 시작하는 메소드
        /// </summary>
        /// <returns>성공 : true, 실패 : false</returns>
        public bool RunAuthorization()
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Start");

            if (oauthRequest == null)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Null oauthRequest");
                return false;
            }

            // The first redirect URI is kept unless the probe rejects it. The second and third are
            // tried in order, and if all three fail the first is still used and the binding below
            // decides.
            string redirectURI = oauthRequest.GetRedirectURI();

            // Cleared here so that an Abort from an earlier run does not end this one immediately.
            setAbort = false;
         
            if(!CheckhttpListener(redirectURI))
            {
                if(CheckhttpListener(oauthRequest.GetRedirectURI2()))
                {
                    redirectURI = oauthRequest.GetRedirectURI2();
                }
                else if(CheckhttpListener(oauthRequest.GetRedirectURI3()))
                {
                    redirectURI = oauthRequest.GetRedirectURI3();
                }
            }

            // An empty result ends the run before any listener or browser is started, and
            // messageCode is left unchanged.
            string requestURI = oauthRequest.GetRequestURI(redirectURI);
            Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Get requestURI : " + requestURI);

            if (String.IsNullOrEmpty(requestURI))
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Null requestURI");
                return false;
            }

            // An existing listener is reused and, if still listening, stopped before the new
            // prefix is added and it is restarted.
            if (httpListener == null)
            {
                httpListener = new HttpListener();
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Create httpListener");
            }
            else if(httpListener.IsListening == true)
            {
                httpListener.Stop();
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Stop httpListener");
            }

            try
            {
                httpListener.Prefixes.Add(redirectURI);
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Add httpListener Prefixes : " + redirectURI);

                httpListener.Start();
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Start httpListener");

            }
            catch (HttpListenerException ex)
            {
                // On access denied the URL reservation is reset through netsh, but this call still
                // returns false; only a later call can bind with the new reservation.
                if (ex.ErrorCode == 5)
                {//HttpListenerException ErrorCode : 5 : Access denied
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] HttpListenerException : " + ex.ToString());
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] HttpListenerException ErrorCode : " + ex.ErrorCode);

                    try
                    {
                        RunNetsh(redirectURI);
                    }
                    catch (Exception)
                    {
                        messageCode = MessageCode.Error_HttpListener_AccessDenied;
                        MessageBox.Show("Talretec.OAuth.dll" + "\n" + "HttpListener Exception : " + ex.Message + ex.ErrorCode);
                    }
                }
                else
                {
                    messageCode = MessageCode.Error_HttpListener_Exception;
                    MessageBox.Show("Talretec.OAuth.dll" + "\n" + "HttpListener HttpListenerException : " + ex.Message + ex.ErrorCode);
                }
                // The listener is dropped on every failure path so that the next run creates a
                // fresh one.
                httpListener = null;
                return false;
            }
            catch (Exception ex)
            {
                messageCode = MessageCode.Error_UnknownException;
                MessageBox.Show("Talretec.OAuth.dll" + "\n" + "HttpListener Error_UnknownException" + ex.Message + messageCode);
                httpListener = null;
                return false;
            }

            try
            {
                // The URL is handed straight to Process.Start first; if that throws, StartBrowser
                // tries a browser found in the registry and then a shell launch.
                Process.Start(requestURI);
            }
            catch (Exception ex)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Exception : " + ex.ToString());
                StartBrowser(requestURI);
            }

            DateTime startTime = DateTime.Now;           

            bool bResult = false;
            timer = new System.Timers.Timer();
            Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Create httpListener Timer");
            // 300000 ms is five minutes; timer_Elapsed stops the timer on a thread-pool thread,
            // which clears Enabled and ends both wait loops.
            timer.Interval = 300000;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Start();
            Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Start httpListener Timer");

            // Each pass waits for one incoming request. A request that does not leave an access
            // token on the request object leads to another pass, until the timer stops or Abort is
            // called.
            while (timer.Enabled && !setAbort)
            {                                               
                ListenWebResponse(httpListener);

                if (!String.IsNullOrEmpty(oauthRequest.GetAccessToken()))
                {
                    bResult = true;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Get AccessToken");
                    break;
                }                
            }

            if (bResult)
            {
                this.messageCode = MessageCode.OK;
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] MessageCode.OK");
            }
            else
            {
                // Starts as a generic error and is narrowed to Abort or Error_TimeOut below; a
                // loop that ended for any other reason keeps this code.
                this.messageCode = MessageCode.Error_UnknownException;
                if (setAbort)
                {
                    this.messageCode = MessageCode.Abort;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] MessageCode.Abort");
                }
                else
                {
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] MessageCode.Error");

                    // The end time is truncated to whole seconds as well, so both sides of the
                    // comparison have no sub-second part.
                    DateTime endTime = DateTime.Now;
                    endTime = endTime.AddTicks(-(endTime.Ticks % TimeSpan.TicksPerSecond));
                    // The deadline is the start time plus the timer interval, with its sub-second
                    // part dropped too. Example: a start at 10:00:00.400 gives a deadline of 10:05:00.
                    startTime = startTime.AddMilliseconds(timer.Interval);
                    startTime = startTime.AddTicks(-(startTime.Ticks % TimeSpan.TicksPerSecond));

                    // Example: a start at 10:00:00.400 and an end at 10:05:00.700 give 10:05:00 >=
                    // 10:05:00, which is a timeout; an end at 10:04:59.900 gives 10:04:59 and
                    // keeps the generic error.
                    if (endTime >= startTime)
                    {// timeout
                        this.messageCode = MessageCode.Error_TimeOut;
                        Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] MessageCode.Error_TimeOut");
                    }
                }
            }

            // The timer is closed and nulled here, so the timer checks in ListenWebResponse and
            // timer_Elapsed see null after the run.
            timer.Stop();
            Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Stop httpListener Timer");
            timer.Close();
            Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Close httpListener Timer");
            timer = null;

            if (httpListener != null)
            {
                httpListener.Close();
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] Close httpListener");
                httpListener = null;
            }

            Util.WriteLog("[Talretec.OAuth.OAuthMain-RunAuthorization] End");

            // setAbort is checked again here, so an Abort that arrives after the loop has ended
            // also makes the call return false, whatever messageCode says.
            if (setAbort == true)
                return false;

            return bResult;
        }

        /// <summary>
        /// Launches the URL with the first browser registered under the App Paths keys that
        /// GetAvailableBrowserPath checks. If none is found, the file is missing or the launch
        /// throws, it falls back to StartDefaultBrowser. The outcome is only logged, never
        /// returned.
        /// </summary>
        private void StartBrowser(string requestURI)
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] Start");
            string browserPath = GetAvailableBrowserPath();

            bool res = true;
            if (!String.IsNullOrEmpty(browserPath) && System.IO.File.Exists(browserPath))
            {
                try
                {
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] Trying to launch - 1 : " + requestURI);
                    Process.Start(browserPath, requestURI);
                }
                catch (System.ObjectDisposedException ex)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] ObjectDisposedException : " + ex.ToString());
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] ObjectDisposedException ObjectName : " + ex.ObjectName);
                }
                catch (System.InvalidOperationException ex)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] InvalidOperationException : " + ex.ToString());
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] Win32Exception : " + ex.ToString());
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] Win32Exception ErrorCode : " + ex.ErrorCode);
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] Win32Exception NativeErrorCode : " + ex.NativeErrorCode);
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] FileNotFoundException : " + ex.ToString());
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] FileNotFoundException FileName : " + ex.FileName);
                }
                catch (System.Exception ex)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] Exception : " + ex.ToString());
                }

                if (res == false)
                {
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] 브라우저를 실행할 수 없습니다. CMD를 통해 기본 브라우저를 관리자 권한으로 실행 시도합니다.");
                    res = StartDefaultBrowser(requestURI);
                }
            }
            else
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] 브라우저를 찾을 수 없습니다. CMD를 통해 기본 브라우저를 관리자 권한으로 실행 시도합니다.");
                res = StartDefaultBrowser(requestURI);
            }

            if (res)
                Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] 브라우저 실행 성공");
            else
                Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] 브라우저 실행 실패");

            Util.WriteLog("[Talretec.OAuth.OAuthMain-StartBrowser] End");
        }

        /// <summary>
        /// Tries an elevated "cmd /c start" first and, if that throws, an elevated shell-execute of
        /// the URL itself. Any double quote in the URL becomes %22 so it cannot end the quoted
        /// argument early. The empty "" is the window-title argument that start expects before a
        /// quoted target.
        /// </summary>
        private bool StartDefaultBrowser(string requestURI)
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] Start");
            bool res = true;

            try
            {
                ProcessStartInfo info = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = "/c start \"\" \"" + requestURI.Replace("\"", "%22") + "\"",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    UseShellExecute = true,
                    Verb = "runas"
                };

                Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] Trying to launch - 2 : " + requestURI);
                Process.Start(info);
            }
            catch (System.Exception ex)
            {
                // res stays false from here, even when the second launch below succeeds.
                res = false;
                Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] Exception : " + ex.ToString());
                Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] CMD를 통해 기본 브라우저 실행 실패, 기본 브라우저를 관리자 권한으로 실행합니다.");

                try
                {
                    ProcessStartInfo info = new ProcessStartInfo
                    {
                        FileName = requestURI,
                        UseShellExecute = true,
                        Verb = "runas"
                    };

                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] Trying to launch - 3 : " + requestURI);
                    Process.Start(info);
                }
                catch (System.ObjectDisposedException ex1)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] ObjectDisposedException : " + ex1.ToString());
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] ObjectDisposedException ObjectName : " + ex1.ObjectName);
                }
                catch (System.InvalidOperationException ex1)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] InvalidOperationException : " + ex1.ToString());
                }
                catch (System.ComponentModel.Win32Exception ex1)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] Win32Exception : " + ex1.ToString());
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] Win32Exception ErrorCode : " + ex1.ErrorCode);
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] Win32Exception NativeErrorCode : " + ex1.NativeErrorCode);
                }
                catch (System.IO.FileNotFoundException ex1)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] FileNotFoundException : " + ex1.ToString());
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] FileNotFoundException FileName : " + ex1.FileName);
                }
                catch (System.Exception ex1)
                {
                    res = false;
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] Exception : " + ex1.ToString());
                }                
            }
            Util.WriteLog("[Talretec.OAuth.OAuthMain-StartDefaultBrowser] End");
            return res;
        }

        /// <summary>
        /// Checks four App Paths keys under HKLM in a fixed order and returns the first non-empty
        /// default value; it returns null when none is registered.
        /// </summary>
        private string GetAvailableBrowserPath()
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-GetAvailableBrowserPath] Start");
            List<string> registryPaths = new List<string>();
            registryPaths.Add(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe");
            registryPaths.Add(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\msedge.exe");
            registryPaths.Add(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\whale.exe");
            registryPaths.Add(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\firefox.exe");

            string val = null;

            foreach (string path in registryPaths)
            {
                val = GetBrowserPathFromRegistry(path);

                if (!String.IsNullOrEmpty(val))
                {
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-GetAvailableBrowserPath] Get Available BrowserPath : " + val);
                    break;
                }
            }

            if (String.IsNullOrEmpty(val))
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-GetAvailableBrowserPath] Null BrowserPath");
            }

            Util.WriteLog("[Talretec.OAuth.OAuthMain-GetAvailableBrowserPath] End");
            return val;
        }


        /// <summary>
        /// Reads the unnamed default value of the key; a missing key or a value that is not a
        /// string gives null.
        /// </summary>
        private string GetBrowserPathFromRegistry(string registryPath)
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-GetBrowserPathFromRegistry] Start");
            Util.WriteLog("[Talretec.OAuth.OAuthMain-GetBrowserPathFromRegistry] registryPath : " + registryPath);
            string val = null;

            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath))
            {
                if (key != null)
                    val = key.GetValue(null) as string;
            }

            if (!String.IsNullOrEmpty(val))
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-GetBrowserPathFromRegistry] Get BrowserPath From Registry : " + val);
            }

            Util.WriteLog("[Talretec.OAuth.OAuthMain-GetBrowserPathFromRegistry] End");
            return val;
        }


        /// <summary>
        /// Returns true only when nothing on the machine appears to use the URI's port and a
        /// throwaway HttpListener can bind the URI. It returns false for a null or empty URI, a
        /// port in use, or a bind that fails with anything other than access denied.
        /// </summary>
        public bool CheckhttpListener(string redirectURI)
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Start");
            if (String.IsNullOrEmpty(redirectURI))
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Null redirectURI");
                return false;
            }

            // Port 80 is used when the URI cannot be parsed; the netstat scan and the bind test
            // still run.
            int port = 80;
            int prcount = 0;

            try
            {
                Uri uri = new Uri(redirectURI);
                port = uri.Port;
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Get Port : " + port);
            }
            catch (UriFormatException e)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] UriFormatException : " + e.ToString());
            }

            try
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Create netstat Process");
                ProcessStartInfo startInfo = new ProcessStartInfo("netstat", "-ano")
                {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Start netstat");
                using (Process process = Process.Start(startInfo))
                {
                    string[] lines = process.StandardOutput.ReadToEnd().Split('\n');

                    foreach (string line in lines)
                    {
                        // With "netstat -ano", TCP rows have five columns: protocol, local
                        // address, foreign address, state and PID. UDP rows have no state and only
                        // four, so the length check skips them, and parts[4] is the owning PID.
                        if (line.Contains(String.Format(":{0}", port)))
                        {
                            string[] parts = Regex.Split(line.Trim(), @"\s+");
                            int pid;

                            if (parts.Length >= 5 && Int32.TryParse(parts[4], out pid))
                            {
                                try
                                {
                                    Process proc = Process.GetProcessById(pid);
                                    Util.WriteLog(String.Format("[Talretec.OAuth.OAuthMain-CheckhttpListener] {0} - PID {1} ({2})", parts[1], pid, proc.ProcessName));
                                    // Only rows whose PID maps to a live process are counted; a
                                    // PID that cannot be resolved is logged and skipped.
                                    prcount++;
                                }
                                catch
                                {
                                    Util.WriteLog(String.Format("[Talretec.OAuth.OAuthMain-CheckhttpListener] PID {0} (프로세스 이름 확인 실패)", pid));
                                    continue;
                                }
                            }
                        }
                    }
                }
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] End netstat");
            }
            catch (Exception e)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Exception : " + e.ToString());
            }

            if (0 < prcount)
            {
                Util.WriteLog(String.Format("[Talretec.OAuth.OAuthMain-CheckhttpListener] Get {0} Process", prcount));
                return false;
            }

            // The test listener is started and torn down right away; it only proves that the
            // prefix can be bound now.
            HttpListener httpListenerCheck = new HttpListener();
            Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Create httpListenerCheck");
            httpListenerCheck.Prefixes.Add(redirectURI);
            Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Add httpListenerCheck Prefixes : " + redirectURI);

            try
            {
                httpListenerCheck.Start();
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Start httpListenerCheck");
                httpListenerCheck.Stop();
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Stop httpListenerCheck");
                httpListenerCheck.Abort();
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Abort httpListenerCheck");
                httpListenerCheck.Close();
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Close httpListenerCheck");
            }
            catch (HttpListenerException ex)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] HttpListenerException : " + ex.ToString());
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] HttpListenerException ErrorCode : " + ex.ErrorCode);

                // After netsh resets the reservation, control falls through to return true without
                // a second bind attempt.
                if (ex.ErrorCode == 5)
                {//HttpListenerException ErrorCode : 5 : Access denied
                    try
                    {
                        RunNetsh(redirectURI);
                    }
                    catch (Exception e)
                    {
                        Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Exception : " + e.ToString());
                        return false;
                    }
                }
                else if (ex.ErrorCode == 183)//AlreadyExists
                {
                    httpListenerCheck.Stop();
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Stop httpListenerCheck ErrorCode : " + ex.ErrorCode);
                    httpListenerCheck.Abort();
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Abort httpListenerCheck ErrorCode : " + ex.ErrorCode);
                    httpListenerCheck.Close();
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] Close httpListenerCheck ErrorCode : " + ex.ErrorCode);
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                // Mono reports an address already in use this way instead of HttpListenerException.
                Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] SocketException : " + ex.ToString());
                httpListenerCheck.Close();
                return false;
            }

            Util.WriteLog("[Talretec.OAuth.OAuthMain-CheckhttpListener] End");
            return true;
        }

        /// <summary>
        /// Only sets the flag; the run notices it after the current 10-second wait ends, then
        /// cleans up and returns false with MessageCode.Abort.
        /// </summary>
        public void Abort()
        {
            setAbort = true;
        }

        public string GetProvider()
        {
            // Returns an empty string, not null, when no service is set; GetAccessToken does the
            // same.
            if (this.oauthRequest == null)
                return "";

            return oauthRequest.GetProvider();
        }

        public string GetAccessToken()
        {
            if (this.oauthRequest == null)
                return "";
            
            return this.oauthRequest.GetAccessToken();
        }

        public ITalretecOAuthGoogleProperty GetGoogleProperty()
        {
            if (this.oauthRequest != null)
            {
                // The cast is done only when the provider string is exactly "Google"; any other
                // provider, or no service, gives null.
                if (oauthRequest.GetProvider().CompareTo("Google") == 0)
                {
                    return (ITalretecOAuthGoogleProperty)oauthRequest;
                }
            }
            
            return null;
        }

        public MessageCode GetErrorCode()
        {
            return this.messageCode;
        }              

        /// <summary>
        /// Stopping the timer is the whole timeout mechanism: RunAuthorization and
        /// ListenWebResponse watch timer.Enabled rather than handling this event themselves.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-timer_Elapsed] Start");
            if (timer != null)
            {
                timer.Stop();
                Util.WriteLog("[Talretec.OAuth.OAuthMain-timer_Elapsed] Stop httpListener Timer");
            }                    
            Util.WriteLog("[Talretec.OAuth.OAuthMain-timer_Elapsed] End");
        }

        /// <summary>
        /// Deletes any existing URL reservation before adding one for the current user, so the add
        /// does not hit a reservation that already exists for that URL. Both netsh calls run
        /// elevated and are awaited, and any exception is logged and swallowed here.
        /// </summary>
        private void RunNetsh(string redirectURI)
        {            
            Util.WriteLog("[Talretec.OAuth.OAuthMain-RunNetsh] Start");            
            try
            {
                DeleteUrlAcl(redirectURI);
                AddUrlAcl(redirectURI);
            }
            catch (Exception e)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-RunNetsh] Exception : " + e.ToString());
            }            
            Util.WriteLog("[Talretec.OAuth.OAuthMain-RunNetsh] End");
        }

        private void AddUrlAcl(string redirectURI)
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-AddUrlAcl] Start");
            string arg = String.Format("http add urlacl url={0} user=\"{1}\\{2}\" listen=yes", redirectURI, Environment.UserDomainName, Environment.UserName);
            Util.WriteLog("[Talretec.OAuth.OAuthMain-AddUrlAcl] args : " + arg);

            ProcessStartInfo psi = new ProcessStartInfo("netsh", arg);
            psi.Verb = "runas";
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.UseShellExecute = true;

            Util.WriteLog("[Talretec.OAuth.OAuthMain-AddUrlAcl] Trying to launch netsh");
            Process.Start(psi).WaitForExit();
            Util.WriteLog("[Talretec.OAuth.OAuthMain-AddUrlAcl] End");            
        }

        private void DeleteUrlAcl(string redirectURI)
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-DeleteUrlAcl] Start");            
            string arg = String.Format("http delete urlacl url={0}", redirectURI);
            Util.WriteLog("[Talretec.OAuth.OAuthMain-DeleteUrlAcl] args : " + arg);

            ProcessStartInfo psi = new ProcessStartInfo("netsh", arg);
            psi.Verb = "runas";
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.UseShellExecute = true;

            Util.WriteLog("[Talretec.OAuth.OAuthMain-DeleteUrlAcl] Trying to launch netsh");
            // WaitForExit blocks until netsh exits, so the add in RunNetsh starts only after the
            // delete has finished.
            Process.Start(psi).WaitForExit();            
            Util.WriteLog("[Talretec.OAuth.OAuthMain-DeleteUrlAcl] End");
        }

        /// <summary>
        /// Starts one asynchronous GetContext with no callback and polls its wait handle. It stops
        /// early when the timer has stopped or Abort is set, and hands the completed result to the
        /// request object's HttpListenerCallback. Every exception is logged and swallowed so that
        /// the caller's loop keeps running.
        /// </summary>
        private void ListenWebResponse(HttpListener httpListener)
        {
            Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] Start");
            try
            {
                IAsyncResult contextResult =
                    httpListener.BeginGetContext(null, httpListener);
                if (contextResult == null)
                {
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] contextResult null");
                }

                bool ok = false;
                int repeatCount = 0;

                for (repeatCount = 0; repeatCount < WAIT_RESPONSE_REPEAT && setAbort == false; ++repeatCount)
                {
                    Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] waiting... repeatCount : " + repeatCount);
                    ok = contextResult.AsyncWaitHandle.WaitOne(WAIT_RESPONSE_TIMEOUT);
                    if (ok)
                    {
                        Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] Response Break");
                        break;
                    }
                    // Checked after each 10-second wait, so a timer expiry is seen within about 10
                    // s.
                    if (timer != null && timer.Enabled == false)
                    {
                        Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] Response Timeout");
                        return;
                    } 
                }
                                
                // ok is false when all 30 waits ran out or Abort ended the loop, and then the
                // pending result is not passed on.
                if (ok)
                    this.oauthRequest.HttpListenerCallback(contextResult);
            }
            catch (System.Net.HttpListenerException ex)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] HttpListenerException : " + ex.ToString());
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] HttpListenerException ErrorCode : " + ex.ErrorCode);
            }
            catch (System.ObjectDisposedException ex)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] ObjectDisposedException : " + ex.ToString());
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] ObjectDisposedException ObjectName : " + ex.ObjectName);
            }
            catch (System.InvalidOperationException ex)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] InvalidOperationException : " + ex.ToString());
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] ArgumentOutOfRangeException : " + ex.ToString());
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] ArgumentOutOfRangeException ParamName : " + ex.ParamName);
            }
            catch (System.Threading.AbandonedMutexException ex)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] AbandonedMutexException : " + ex.ToString());
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] AbandonedMutexException Mutex : " + ex.Mutex);
            }
            catch (System.Exception ex)
            {
                Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] Exception : " + ex.ToString());
            }
            Util.WriteLog("[Talretec.OAuth.OAuthMain-ListenWebResponse] End");
        }  
        #endregion Extends

        #region (New) extends methods 

        /// <summary>
        /// These three members need a prior SetService with a recognized name; otherwise
        /// oauthRequest is null and the call throws NullReferenceException.
        /// </summary>
        public void AddScopes(string scope)
        {
            this.oauthRequest.AddScopes(scope);
        }

        public void DeleteScopes(string scope)
        {
            this.oauthRequest.DeleteScopes(scope);
        }

        public ITokenInfo GetToken()
        {
            return this.oauthRequest.GetToken();
        }
        
        #endregion
	}
}

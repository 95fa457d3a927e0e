using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// 주소 변환, 웹요청 생성, 부모 창 핸들
    /// </summary>
    [ComVisible(false)]
    static class Util
    {
        // A "Server" value here (e.g. http://127.0.0.1:18790) takes the place of the scheme, host
        // and port of the REST addresses; the paths and queries stay.
        private const string RegistryPath_YandexDisk = @"SOFTWARE\TALRETEC\Shared\YandexDisk";
        private const string RegistryName_Server = "Server";
        private const string ApiURL = @"https://cloud-api.yandex.net/";

        static Util()
        {
            WebRequest.RegisterPrefix(ApiURL, new ServerRequestCreator());
        }

        /// <summary>
        /// True for an address of the disk's web client (Define.RootURL and below).
        /// </summary>
        public static bool IsYandexUrl(string url)
        {
            return !string.IsNullOrEmpty(url) && url.StartsWith(Define.RootURL, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Turns a web client address (or a path) into the disk path: "…/client/disk/a%20b/" gives "/a b".
        /// </summary>
        public static string ConvertYandiskPath(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }

            string path = IsYandexUrl(url) ? url.Substring(Define.RootURL.Length) : url;
            path = Uri.UnescapeDataString(path).TrimEnd('/');
            if (path.StartsWith(Define.RootPath) == false)
            {
                path = Define.RootPath + path;
            }
            return path;
        }

        /// <summary>
        /// Proxy 설정에 따른 웹요청 객체를 반환합니다: a request with the token's OAuth header, or
        /// null without an access token.
        /// </summary>
        public static HttpWebRequest CreateHttpWebRequest(string method, string url, Token token)
        {
            if (token == null || string.IsNullOrEmpty(token.AccessToken))
            {
                return null;
            }

            var http = (HttpWebRequest)WebRequest.Create(url);
            http.ProtocolVersion = HttpVersion.Version11;
            http.Method = method;
            http.ContentType = "application/x-www-form-urlencoded";
            http.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            http.Headers.Add(String.Format("Authorization: OAuth {0}", token.AccessToken));
            if (method != "GET")
            {
                // The calls send no body; saying so keeps servers that need a length from refusing.
                http.ContentLength = 0;
            }
            return http;
        }

        /// <summary>
        /// The foreground window, to own the transfer dialog; null where there is none or no
        /// user32 (Mono).
        /// </summary>
        public static IWin32Window GetWin32Handle()
        {
            try
            {
                IntPtr hwnd = GetForegroundWindow();
                if (hwnd != IntPtr.Zero)
                {
                    return new Win32Window(hwnd);
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return null;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        private class Win32Window : IWin32Window
        {
            public Win32Window(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }

        private class ServerRequestCreator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath_YandexDisk))
                {
                    string server = key == null ? null : key.GetValue(RegistryName_Server) as string;
                    if (string.IsNullOrEmpty(server))
                    {
                        return WebRequest.CreateDefault(uri);
                    }
                    return WebRequest.CreateDefault(new Uri(server.TrimEnd('/') + uri.PathAndQuery));
                }
            }
        }
    }
}

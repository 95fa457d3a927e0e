/*
 * Defines a disposable embedded web viewer that loads URLs, manages cookies and developer tools,
 * and sends messages to the page; events come back through a registered listener.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecWebViewer : ITalretecWidget, ITalretecView, IDisposable
    {
        string GetUrl();
        void LoadUrl(string url);
        bool SetCookie(string url, string name, string locale, string domain, string path);
        bool DeleteCookie(string url, string name);
        void ShowDevTools();
        void CloseDevTools();
        void SendMessageToBrowser(string title, string message);
        void RegisterMessageListener(Action<string, WebViewerEvent, string> listener);
    }

    public enum WebViewerEvent
    {
        AfterCreated = 1100 + 25,
        /// <summary>
        /// Values count up from the previous member: LoadStart 1126, LoadEnd 1127, LoadError 1128.
        /// </summary>
        LoadStart,
        LoadEnd,
        LoadError,

        BrowserClosed = 1100 + 30,

        InitBrowser,

        UrlChanged = 1100 + 33,
    }
}

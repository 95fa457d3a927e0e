/*
 * Contract for an embedded browser view that loads pages, sets and deletes cookies, toggles dev
 * tools and the context menu, and reports events to a registered listener along with a numbered
 * event code.
 */
using System;
using System.Windows.Interop;

namespace Talretec.Foundation.InternalInterface
{
	public enum FrameWebViewEvent
	{
		/// <summary>
		/// Base is 1124, and each following code increases by one, up to 1136.
		/// </summary>
		Base = 1124,
		AfterCreated = 1125,
		LoadStart = 1126,
		LoadEnd = 1127,
		LoadError = 1128,
		NotifyDownload = 1129,
		BrowserClosed = 1130,
		InitBrowser = 1131,
		TitleChanged = 1132,
		UrlChanged = 1133,
		ExecuteCommand = 1134,
		LoadingStateChange = 1135,
		External_Addin = 1136,
	}

	public interface ITalretecFrameWebView : IDisposable
	{
		void LoadUrl(string url);

		void RegisterMessageListener(Action<string, FrameWebViewEvent, string> listener);

		void SendMessageToBrowser(string title, string message);

		string GetUrl();

		bool SetCookie(string url, string name, string locale, string domain, string path);

		bool DeleteCookie(string url, string name);

		void ShowDevTools();

		void CloseDevTools();

		void SetUserAgent(string userAgent);

		void SetDefaultContextMenuDisabled(bool disabled);
	}
}

/*
 * Extends the web viewer contract with a raw message callback and a forced page reload.
 */
using Talretec.Foundation.Interface;
using System;
using System.Windows.Interop;

namespace Talretec.Foundation.InternalInterface
{
	// 内部接口
	public enum WebViewerEventEx
	{
		/// <summary>
		/// Values match NotifyDownload and ExecuteCommand in FrameWebViewEvent.
		/// </summary>
		NotifyDownload = 1129,
		ExecuteCommand = 1134,

		DragEnter = 1137
	}

	public interface ITalretecWebViewerEx : ITalretecWebViewer
	{
		/// <summary>
		/// 监听消息响应的消息
		/// </summary>
		void RegisterOnMessage(Action<string, int, string> onMessage);

		/// <summary>
		/// 强制刷新页面
		/// </summary>
		void ReloadBrowser();
	}
}

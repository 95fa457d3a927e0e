/*
 * Internal extension of the frame engine contract. It exposes the current frame, file and session
 * state, and runs a service mode bound to a web view, with a closed event. It routes JSON data to
 * the app or to a named frame, and creates menu, data and image objects for the UI.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Talretec.Foundation.Interface;

namespace Talretec.Foundation.InternalInterface
{
	public interface ITalretecInternalFrameEngine : ITalretecFrameEngine
	{
		/// <summary>
		/// Current editor opened frame id
		/// </summary>
		string CurrentFrameId { get; }

		/// <summary>
		/// Current editor opened file name
		/// </summary>
		string CurrentFileName { get; }

		/// <summary>
		/// AnyShare OTT
		/// </summary>
		string OTT { get; }

		/// <summary>
		/// AnyShare AccountSid
		/// </summary>
		string AccountSid { get; }

		/// <summary>
		/// Assistant session is valid
		/// </summary>
		bool IsSessionValid { get; }


		// 服务模块
		bool RunServiceMode(string serviceToolBoxId, ITalretecFrameWebView view);
		void CloseServiceMode();
		event EventHandler ServiceModeClosed;
		// 服务模块 End

		ITalretecFrameWebView CreateFrameWebView();
		void UpdateToolBox(string toolBoxId);

		bool CheckEnableWeb(string url);
		ITalretecCommand GetCommand(string commandName);

		/// <summary>
		/// Execute command
		/// </summary>
		bool ExecuteCommand(ITalretecCommand command);

		object GetSkinDicObject(string key);

		string SendDataToApp(string jsonData);
		/// <summary>
		/// Overload that names a target frame; the one-argument form takes no frame id.
		/// </summary>
		string SendDataToApp(string jsonData, string targetFrameId);
		string InvokeMethod(string jsonData);
		ITalretecMenuItem CreateMenuItem();

		IList<string> GetShortcuts(string commandName);
		ITalretecDialog GetDialog(string id);
		ITalretecContextMenu GetContextMenu(string id);
		ITalretecDataSource CreateDataSource();
		/// <summary>
		/// Every parameter defaults to null, so calling CreateData() with no arguments is valid.
		/// </summary>
		ITalretecData CreateData(string caption = null, ITalretecImage image = null, object tag = null);
		/// <summary>
		/// Same as CreateData, with a checked state that defaults to false.
		/// </summary>
		ITalretecCheckableData CreateCheckableData(bool isChecked = false, string caption = null, ITalretecImage image = null, object tag = null);
		ITalretecImage CreateImage(BitmapSource source);
		ITalretecImage GetImageByPath(string path);
		ITalretecImage GetImageByName(string name);

		event EventHandler UpdateUI;
		event EventHandler DocumentAfterSave;
		event EventHandler DocumentAfterOpen;

		/// <summary>
		/// Reaches the IAuthentication contract through the assistant's Authentication property.
		/// </summary>
		ITalretecAssistant Assistant { get; }
	}
}

/*
 * Connects the host application to a web-based assistant shown either in a workspace pane or in a
 * popup. It builds the assistant's base URL and the help and onboarding URLs from it, and lazily
 * caches user, culture, version and login values. Messages from the page enter through GetMessage
 * and are dispatched by type in ExecuteCommand. Replies are built as a type/message dictionary,
 * serialized to JSON and sent to the given widget, or else to the workspace pane. Validity,
 * installation, login, session and the base URL come from virtual members that return empty or
 * false here, so a subclass supplies them. Engine is set before OnInit runs and is cleared by
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Threading;
using Talretec.Base.Type;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Util;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Talretec.Controls.Manager
{
	public class AIManager : IDisposable
	{
		private string userGuid = null;
		private string cultureName = null;
		private string url = null;
		private string helpUrl;
		private string onBoardUrl;
		bool disposedValue;
		private string locale;
		public readonly string AIAssistantWSCommandName = "AIAssistantWS";
		public string App = "assistanthshow"; // officialAI를 구분하기 위한 정보(hwp, hgb, hwpx, hpw, hwd, htmlservice 별로 다르게 넘겨준다.)
		public string Version = "";
		public string ApimKey = "";


		public string UserGuid
		{
			get
			{
				if (string.IsNullOrEmpty(userGuid))
				{
					// The hyphens are stripped and the result is cut to its first 16 characters,
					// so a 32-character hex GUID keeps only its first half. An empty result is not
					// cached, and the next read asks the engine again.
					userGuid = Engine.RecentManager.UserGuid.Replace("-", string.Empty);
					if (!string.IsNullOrEmpty(userGuid)) 
					{
						if (16 < userGuid.Length) {
							userGuid = userGuid.Substring(0, 16);
						}
					}
				}

				return userGuid;
			}
		}

		public string SessionId
		{
			get
			{
				return GetSessionId();
			}
		}

		public string Theme
		{
			get {
				// After Dispose, Engine is null, so an empty theme is returned instead of failing.
				if (Engine == null) return "";

				return SkinManager.ConvertToThemeType(Engine.PathManager.SkinName).ToString();
			}
		}


		public string CultureName
		{
			get
			{
				if (string.IsNullOrEmpty(cultureName))
				{
					// The culture is lowercased once and reused, so HelpUrl and OnBoardUrl get
					// lowercase path segments such as "ko-kr".
					cultureName = Engine.PathManager.CultureName.ToLower();
				}

				return cultureName;
			}
		}

		public IOfficeAIWidget AIWidget
		{
			get
			{
				// An activated popup takes priority over the workspace pane, so messages follow
				// the popup while it is active.
				if (Engine.WebViewPopupManager != null && Engine.WebViewPopupManager.GetActivatedPopup() != null)
				{
					return Engine.WebViewPopupManager.GetActivatedPopup();
				}
				return OfficeAIWorkspace;
			}
		}
		public IOfficeAIWidget OfficeAIWorkspace
		{
			get
			{
				if (Engine != null)
				{
					WorkspaceItem aiWorkspace;
					// Engine.OfficeAIManager.IsValid() chooses which pane id is looked up. Null is
					// returned when there is no Engine, when the pane is not found, or when the
					// pane does not implement IOfficeAIWidget.
					if (Engine.OfficeAIManager.IsValid())
					{
						aiWorkspace = Engine.FrameSite.CurrentFrame.WorkspaceManager.Find("IDC_AIAssistant", false) as WorkspaceItem;
					}
					else
					{
						aiWorkspace = Engine.FrameSite.CurrentFrame.WorkspaceManager.Find("IDC_ChatBot", false) as WorkspaceItem;
					}
					if (aiWorkspace != null && aiWorkspace is IOfficeAIWidget)
					{
						return aiWorkspace as IOfficeAIWidget;
					}
				}
				return null;
			}
		}

		public virtual string GetAssistantUrl()
		{
			return null;
		}

		public string Url
		{
			get
			{
				// A null from GetAssistantUrl leaves url null, so the lookup is tried again on
				// every read until it yields a value. Only one trailing slash is trimmed.
				if (string.IsNullOrEmpty(url))
				{
					url = RemoveTrailingSlash(GetAssistantUrl());
				}
				return url;
			}
			set
			{
				// Setting Url does not clear helpUrl or onBoardUrl. These keep the base they were
				// first built from.
				url = value;

				OfficeAIWorkspace?.ReloadBrowser();
			}
		}
		public string HelpUrl
		{
			get
			{
				if (string.IsNullOrEmpty(helpUrl))
				{
					// For a Url of "base" and the culture "ko-kr", this gives
					// "base/help/ko-kr/assistant_web.html".
					helpUrl = string.Format("{0}/help/{1}/assistant_web.html", Url, CultureName);
				}
				return helpUrl;
			}
		}

		public string OnBoardUrl
		{
			get
			{
				if (string.IsNullOrEmpty(onBoardUrl))
				{
					onBoardUrl = string.Format("{0}/onboard/{1}/index.html", Url, CultureName);
				}
				return onBoardUrl;
			}
		}


		public bool AppChatStart { get; set; }

		public Engine Engine { get; private set; }


		protected virtual void Dispose(bool disposing)
		{
			// Only the first call has an effect. It drops the Engine reference, and after that the
			// members that check Engine return early.
			if (!disposedValue)
			{
				if (disposing)
				{
					Engine = null;
				}
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			this.Dispose(disposing: true);
		}

		public AIManager(Engine engine)
		{
			// Engine is assigned before OnInit, so overrides of OnInit can already use it.
			Engine = engine;

			AppChatStart = false;

			OnInit();
		}

		public bool IsEnabled()
		{
			// Network availability is checked first, so IsValid and its overrides are not
			// consulted while offline.
			if (!NetworkInterface.GetIsNetworkAvailable())
			{
				return false;
			}
			if (!IsValid())
			{
				return false;
			}
			return true;
		}

		public virtual bool IsValid()
		{
			// Both UsingAssistant and IsInstalledAssistant must return true. The base versions of
			// both return false.
			if (!UsingAssistant())
			{
				return false;
			}
			return IsInstalledAssistant();
		}

		public virtual bool UsingAssistant()
		{
			return false;
		}


		public string GetVersion()
		{
			// The public Version field serves as the cache, and an empty string means "not read
			// yet". ResponseInit reads the field directly, so it sends whatever GetVersion or a
			// caller has stored there.
			if (Version != "")
			{
				return Version;
			}

			Version = Engine.Framework.GetOptionString("ChatBotVersion");
			if (Version == "")
			{
				// "1.5.0" is used when the "ChatBotVersion" option is empty.
				Version = "1.5.0";
			}
			return Version;
		}

		public string GetLocale()
		{
			// A culture set through SetLocale wins. Otherwise the framework culture is read again
			// on each call, not cached.
			if (!string.IsNullOrEmpty(locale))
			{
				return locale;
			}
			return Engine.Framework.GetCulture();
		}

		public void SetLocale(string culture)
		{
			locale = culture;
		}

		public void ReloadBrowser()
		{
			if (OfficeAIWorkspace != null)
			{
				OfficeAIWorkspace.ReloadBrowser();
			}
		}

		public void ChangeDocument()
		{
			if (OfficeAIWorkspace != null)
			{
				OnDocumentChange("", OfficeAIWorkspace);
			}
		}

		public void DocumentClosing()
		{
			if (OfficeAIWorkspace != null)
			{
				OnDocumentClosing(OfficeAIWorkspace);
			}
		}

		public void OpenURL(string url)
		{
			OfficeAIWorkspace?.OpenURL(url);
		}


		public virtual bool IsSkipAuth()
		{
			return false;
		}

		public virtual bool IsInstalledAssistant()
		{
			return false;
		}

		// 로그인 되어 있는지 확인
		bool isUserAuth = false;
		public bool GetIsUserAuth()
		{
			if (isUserAuth == true)
			{
				return true;
			}
			else
			{
				// Only a true result is cached. A false result is rechecked through
				// CheckAuthentication on every call, until Logout clears the flag.
				isUserAuth = CheckAuthentication();
				if (isUserAuth == true)
					return true;
				else
				{

					return false;
				}
			}
		}

		public virtual bool CheckAuthentication()
		{
			return false;
		}

		public virtual string GetSessionId()
		{
			return "";
		}

		public virtual bool HasValidAuth()
		{
			return false;
		}

		public virtual void Logout()
		{
			isUserAuth = false;
		}

		private string RemoveTrailingSlash(string input)
		{
			if (input != null && input.EndsWith("/"))
			{
				// Only one slash is removed, so "a//" becomes "a/".
				return input.Substring(0, input.Length - 1);
			}
			return input;
		}

		public virtual void OnInit()
		{
		}


		//Web->Client
		public virtual void GetMessage(string type, string args, IOfficeAIWidget widget)
		{
			// Every message from the page passes through here into ExecuteCommand, so a subclass
			// can add message types by overriding either one.
			ExecuteCommand(type, args, widget);
		}

		//Client->Web
		//Dictionary Type의 Message처리
		public void SendMessage(string type, Dictionary<string, object> argDic, IOfficeAIWidget widget = null)
		{
			// A null dictionary sends nothing. Otherwise the whole envelope is serialized and
			// passed to the JSON overload.
			if (argDic == null)
				return;

			var json = JsonConvert.SerializeObject(argDic);
			SendMessage(type, json, widget);

		}
		//Json Type의 Message처리
		public virtual void SendMessage(string type, string json, IOfficeAIWidget widget = null)
		{
			if (string.IsNullOrEmpty(json))
				return;

			// An explicit widget wins. Without one the workspace pane is used, and if that is also
			// absent the message is dropped without notice. The current Url goes with every
			// message.
			if (widget != null)
			{
				widget.SendMessage(type, json, this.Url);
			}
			else
			{
				if (OfficeAIWorkspace != null)
					OfficeAIWorkspace.SendMessage(type, json, this.Url);
			}
		}


		public virtual void ExecuteCommand(string type, string args, IOfficeAIWidget widget)
		{
			// Types not listed here fall through to default and are ignored.
			switch (type)
			{
				case "RequestInit":
					ResponseInit(args, widget);
					break;
				case "FinishInit":
					FinishInit(args, widget);
					break;
				case "CancelSimpleChat":
					CancelSimpleChat(args, widget);
					break;
				case "OnChangeLLMModel":
					OnChangeLLMModel(args);
					break;
				case "OnSimpleChatSize":
					OnSimpleChatSize(args, widget);
					break;
				case "OnSimpleChatStatus":
					OnSimpleChatStatus(args, widget);
					break;
				case "MoveToGuide":
					MoveToGuide();
					break;
				default:
					break;
			}
		}

		public virtual void ResponseInit(string args, IOfficeAIWidget widget)
		{
			Dictionary<string, object> msgObject = new Dictionary<string, object>();
			// Outgoing messages share the shape {"type": T, "message": payload}, and the same T is
			// also passed as the first SendMessage argument.
			msgObject.Add("type", "ResponseInit");

			Dictionary<string, object> argDic = new Dictionary<string, object>();
			argDic.Add("grantType", "user");
			argDic.Add("user", UserGuid);
			argDic.Add("app", App);
			argDic.Add("version", Version);
			argDic.Add("appChatStart", AppChatStart);
			argDic.Add("theme", Theme);
			argDic.Add("locale", GetLocale());
			msgObject.Add("message", argDic);
			SendMessage("ResponseInit", msgObject, widget);
		}

		public virtual void OnDocumentChange(string args, IOfficeAIWidget widget)
		{
			Dictionary<string, object> msgObject = new Dictionary<string, object>();
			msgObject.Add("type", "OnDocumentChange");
			msgObject.Add("message", "");
			SendMessage("OnDocumentChange", msgObject, widget);
		}

		public virtual void OnDocumentClosing(IOfficeAIWidget widget)
		{

		}

		public virtual void FinishInit(string args, IOfficeAIWidget widget)
		{
		}

		#region 고객지원

		/// <summary>
		/// The kind of user appended to App in the assistant's init message; empty for an ordinary user.
		/// </summary>
		public string UserType { get; set; } = string.Empty;

		/// <summary>
		/// The assistant's commands that every app answers alike (its support links); true when
		/// name was one of them and has been handled.
		/// </summary>
		protected virtual bool CheckCommonCommand(string name)
		{
			// False means the name is not a common command, so the caller can go on to its own
			// handling.
			switch (name)
			{
				case "MoveToGuide":
					MoveToGuide();
					return true;
				case "MoveToSubscription":
					MoveToSubscription();
					return true;
				case "MoveToSettings":
					MoveToSettings();
					return true;
				default:
					return false;
			}
		}

		public virtual void MoveToGuide()
		{
			if (Engine == null) return;

			var workspace = Engine.FrameSite.CurrentFrame.WorkspaceManager.Find("IDC_AIHelp", false) as WorkspaceItem;

			// The help pane is shown only if OnBeforeShowVisibilityStatus allows it.
			if (workspace != null && workspace.OnBeforeShowVisibilityStatus())
			{
				workspace.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Show;
			}

		}

		public virtual void MoveToSubscription()
		{
			if (Engine == null) return;
		}


		public virtual void MoveToSettings()
		{
			if (Engine == null) return;
			// This opens Url plus "/userPreferences" in the workspace pane, for example
			// "base/userPreferences".
			OfficeAIWorkspace?.OpenURL(Url + "/userPreferences");
		}

		#endregion


		#region AIAssistant Event
		// OnDragEnter 처리
		public void OnDragEnter(string[] paths, IOfficeAIWidget widget = null)
		{
			if (paths == null)
			{
				return;
			}

			Dictionary<string, object> msgObject = new Dictionary<string, object>();
			msgObject.Add("type", "OnDragEnter");

			Dictionary<string, object> argDic = new Dictionary<string, object>();
			List<object> files = new List<object>();
			foreach (string path in paths)
			{
				JObject file = new JObject();
				file["path"] = path;
				// A path that is not an existing file, such as a folder or a removed file, is
				// reported with size 0.
				file["size"] = File.Exists(path) ? new FileInfo(path).Length : 0;
				files.Add(file);
			}
			argDic.Add("files", files);
			msgObject.Add("message", argDic);
			SendMessage("OnDragEnter", msgObject, widget);
		}

		public void OnDocumentDownload(string path, IOfficeAIWidget widget = null)
		{
			Dictionary<string, object> msgObject = new Dictionary<string, object>();
			msgObject.Add("type", "OnDocumentDownload");

			Dictionary<string, object> argDic = new Dictionary<string, object>();
			argDic.Add("path", path);
			msgObject.Add("message", argDic);
			SendMessage("OnDocumentDownload", msgObject, widget);
		}
		#endregion

		#region 다이얼로그

		public virtual Dialog GetDialog(string key)
		{
			// Only "OnBoardAIDlg" is known here. Any other key gives null.
			switch (key)
			{
				case "OnBoardAIDlg":
					return new OnBoardAIDlg(Engine);
			}
			return null;
		}

		public virtual void ShowDialog(string key)
		{
			Dialog dlg = GetDialog(key);
			// The dialog is created on the calling thread, but ShowDialog runs later through the
			// application dispatcher. A null dialog makes the queued action do nothing.
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				if (dlg != null)
					dlg.ShowDialog();
			}));
		}

		#endregion

		#region 팝업창

		public virtual OfficeAIPopup CreatePopup(string id)
		{
			if (id == "EditViewAIPopup")
			{
				// This is the only id that creates a popup. Its page is Url plus
				// "/simpleChat?version=" plus GetVersion(), for example
				// "base/simpleChat?version=1.5.0".
				return Engine.WebViewPopupManager.Create(id, Url + "/simpleChat?version=" + GetVersion());
			}
			return null;
		}

		public virtual string GetUrl(string id)
		{
			if (id == "EditViewAIPopup")
			{
				return Url + "/simpleChat?version=" + GetVersion();
			}
			// Any id other than "EditViewAIPopup" gets the bare base URL.
			return Url;
		}

		public virtual Point GetPopupPoint(IOfficeAIWidget widget = null)
		{
			return new Point(0, 0);
		}

		public virtual Rect GetFrameViewRect(IOfficeAIWidget widget = null)
		{
			return new Rect(0, 0, 0, 0);
		}

		public virtual void CancelSimpleChat(string args, IOfficeAIWidget widget)
		{
			// The widget is cast with "as", so a widget that is not an OfficeAIPopup reaches Hide
			// as null.
			Engine.WebViewPopupManager.Hide(widget as OfficeAIPopup);
		}

		public virtual void OnChangeLLMModel(string args)
		{
			// When no popup is open the widget is null, so SendMessage falls back to the workspace
			// pane.
			IOfficeAIWidget widget = Engine?.WebViewPopupManager?.GetOpenedPopup();
			SendMessage("OnChangeLLMModel", args, widget);
		}

		public virtual void OnSimpleChatSize(string args, IOfficeAIWidget widget)
		{
			OfficeAIPopup popup = widget as OfficeAIPopup;
			if (popup == null)
			{
				Debug.OutputDebugString(Engine, "OfficeAIManager::OnSimpleChatSize popup == null");
				return;
			}
			// The expected shape is {"message": {"width": W, "height": H}}. A missing key leaves
			// that size at 0. The popup is made visible before it is resized.
			JObject json = JsonConvert.DeserializeObject(args) as JObject;
			double width = 0;
			double height = 0;
			if (json.ContainsKey("message"))
			{
				JObject message = json["message"] as JObject;
				if (message != null)
				{
					if (message.ContainsKey("width"))
					{
						width = double.Parse(message["width"].ToString());
					}
					if (message.ContainsKey("height"))
					{
						height = double.Parse(message["height"].ToString());
					}
				}
			}
			popup.Visibility = AttrType.Visibility.Show;
			Engine.WebViewPopupManager.ResizeView(popup, width, height);
		}

		public virtual void RequestSimpleChatStatus(IOfficeAIWidget widget)
		{
			Dictionary<string, object> msgObject = new Dictionary<string, object>();
			msgObject.Add("type", "RequestSimpleChatStatus");
			msgObject.Add("message", "");
			SendMessage("RequestSimpleChatStatus", msgObject, widget);
		}

		public virtual string ResponseSimpleChatStatus(string args, IOfficeAIWidget widget)
		{
			// This returns message.status as text, or an empty string when that key is absent.
			JObject json = JsonConvert.DeserializeObject(args) as JObject;
			var result = string.Empty;
			if (json.ContainsKey("message"))
			{
				JObject message = json["message"] as JObject;
				if (message != null)
				{
					if (message.ContainsKey("status"))
					{
						result = message["status"].ToString();
					}
				}
			}
			return result;
		}

		public virtual void RequestPromptPreviewStatus(IOfficeAIWidget widget)
		{
			Dictionary<string, object> msgObject = new Dictionary<string, object>();
			msgObject.Add("type", "RequestPromptPreviewStatus");
			msgObject.Add("message", "");
			SendMessage("RequestPromptPreviewStatus", msgObject, widget);
		}

		public virtual string ResponsePromptPreviewStatus(string args, IOfficeAIWidget widget)
		{
			JObject json = JsonConvert.DeserializeObject(args) as JObject;
			var result = string.Empty;
			if (json.ContainsKey("message"))
			{
				JObject message = json["message"] as JObject;
				if (message != null)
				{
					if (message.ContainsKey("status"))
					{
						result = message["status"].ToString();
					}
				}
			}
			return result;
		}

		public virtual void OnSimpleChatStatus(string args, IOfficeAIWidget widget)
		{
			// Status updates are applied only to popups. Messages from the workspace pane are
			// ignored here.
			if (!(widget is OfficeAIPopup))
				return;

			JObject json = JsonConvert.DeserializeObject(args) as JObject;
			String result = "";
			if (json.ContainsKey("message"))
			{
				JObject message = json["message"] as JObject;
				if (message != null)
				{
					if (message.ContainsKey("status"))
					{
						result = message["status"].ToString();
					}
				}
			}
			widget.SetStatus(result);
		}

		#endregion

		#region 사용성
		//사용성 AI 어시스턴트 로그
		public virtual void AddUsabilityAssistantLog(string type, string args, IOfficeAIWidget widget)
		{

		}

		#endregion
	}
}

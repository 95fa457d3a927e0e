/*
 * Connects the viewer's command surface to the HWP engine and to an embedded web browser control.
 * Web pages send UTF-16 JSON requests through ExecuteCommand_HwpCtrl, which passes them to the
 * current HwpViewerFrame and posts the JSON reply back to a browser callback named in the request.
 * External add-ins run engine actions by name with a JSON parameter set. Run, GetDefault, Modify
 * and Execute share one path: look up the HwpCommand for an action id, get an actor from the
 * ActorManager, initialise it with that command, then call the actor's matching handler.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Collections.Generic;
using Talretec.Foundation;
using System;
using Hwp.Updater;
using Hwp.Dlg;

namespace Hwp
{	
	/// <summary>
	/// Extends HwpDlgOfficeFramework, overriding OnVerifyOption and OnCreateDlg for one key each
	/// and passing every other key to the base class.
	/// </summary>
	internal class HwpOfficeFramework : HwpDlgOfficeFramework
	{
        /// <summary>
        /// Most entries map a command name to itself, but a few map to a different target, e.g.
        /// NetfficeOpen resolves to OpenDlg and CancelSearchPen to ReleaseMouseHandler.
        /// </summary>
        static readonly Dictionary<string, string> CommandMap = new Dictionary<string, string>
        {
			{"New", "New"},
			{"NetfficeOpen", "OpenDlg"},
            {"NetfficeSaveAs", "SaveNetfficeDlg"},
			{"NetfficeSave", "NetfficeSave"},
			{"UserFeedbackDlg", "UserFeedbackDlg"},
			{"LogInNetffice", "LogInNetffice"},
            {"StartSmartSearchPen", "StartSmartSearchPen"},
            {"InsertText", "InsertSmartSearchedText"},
            {"CancelSearchPen", "ReleaseMouseHandler"},
            {"NewTab", "NewTab"},
            {"TemplateDlg", "TemplateDlg" },
            {"OpenDlg", "OpenDlg" },
			{"Save", "Save" },
            {"SaveAsDlg", "SaveAsDlg" },
			{"CompatibleDocDlg", "CompatibleDocDlg" },
			{"DocInfoDlg", "DocInfoDlg" },
			{"PrintDlg", "PrintDlg" },
			{"SetupPaperDlg", "SetupPaperDlg" },

			{"PasteSpecialDlg", "PasteSpecialDlg" },
			{"CopyPropertyDlg", "CopyPropertyDlg" },
			{"FindDlg", "FindDlg" },
			{"FindReplaceDlg", "FindReplaceDlg" },
			{"GotoDlg", "GotoDlg" },
			{"AutoTextDlg", "AutoTextDlg" },
			{"InsertSymbolDlg", "InsertSymbolDlg" },
			{"ConvertHanjaDlg", "ConvertHanjaDlg" },
			{"RegisterHanjaWordDlg", "RegisterHanjaWordDlg" },
			{"HanjaBusuDlg", "HanjaBusuDlg" },
			{"HanjaMeanDlg", "HanjaMeanDlg" },
			{"DateTimeFormatDlg", "DateTimeFormatDlg" },
			{"InsertPictureDlg", "InsertPictureDlg" },
			{"EquationEditorDlg", "EquationEditorDlg" },
			{"BookmarkDlg", "BookmarkDlg" },
			{"HyperlinkDlg", "HyperlinkDlg" },
			{"InsertCrossReferenceDlg", "InsertCrossReferenceDlg"},
			{"InsertFieldTemplateDlg", "InsertFieldTemplateDlg"},
			{"FileInsertionDlg", "FileInsertionDlg"},
			{"InsertOLEDlg", "InsertOLEDlg"},
			{"FontDlg", "FontDlg" },
			{"ParaDlg", "ParaDlg" },
			{"ParaNumberBulletDlg", "ParaNumberBulletDlg" },
			{"FormatStyleDlg", "FormatStyleDlg" },
			{"MultiLevelDlg", "MultiLevelDlg" },
			{"HeaderFooterDlg", "HeaderFooterDlg" },
			{"PageNumPosDlg", "PageNumPosDlg" },
			{"HidePageDlg", "HidePageDlg" },
			{"SectionDlg", "SectionDlg" },
			{"SpellingDlg", "SpellingDlg" },
			{"DicDlg", "DicDlg" },
			{"HanjaDictionaryDlg", "HanjaDictionaryDlg" },
			{"ThesaurusDlg", "ThesaurusDlg" },
			{"QuickCorrectContextDlg", "QuickCorrectContextDlg" },
			{"HIMKeyboardDlg", "HIMKeyboardDlg" },
			{"HIMKeyboardViewOptionDlg", "HIMKeyboardViewOptionDlg" },
			{"MacroDefineDlg", "MacroDefineDlg" },
			{"MacroRunnerDlg", "MacroRunnerDlg" },
			{"IndexMarkDlg", "IndexMarkDlg" },
			{"MailMergeFieldDlg", "MailMergeFieldDlg" },
			{"MailMergeGenerateDlg", "MailMergeGenerateDlg" },
			{"PlayPresentation", "PlayPresentation" },
			{"InsertTableDlg", "InsertTableDlg" },
			{"HelpDlg", "HelpDlg" },
			{"MetaTagDlg_Modify", "MetaTagDlg_Modify" },
			{"Metatag_WS_Modify", "Metatag_WS_Modify" },
			{ "Metatag_WS_Delete", "Metatag_WS_Delete" },
			{"MetaTagDlg_delete", "MetaTagDlg_delete" },
			{"MetaTagDlg_Modify_DOC", "MetaTagDlg_Modify_DOC" },
			{"MetaTagDlg_delete_DOC", "MetaTagDlg_delete_DOC" },
			{"InsertMultiFileDlg", "InsertMultiFileDlg"},
		};

		/// <summary>
		/// Maps insert command names to other target names, e.g. InsertMemo to Memo and Footnotes
		/// to FootNotes.
		/// </summary>
		static readonly Dictionary<string, string> insertCommandMap = new Dictionary<string, string>
		{
			{"Footnotes", "FootNotes"},
			{"Endnotes", "EndNotes" },
			{"InsertMemo", "Memo" },
		};
		const int MAX_SMARTSEARCHTEXT_LENGTH = 300;
        public override void ExecuteCommand(string commandName, string commandArgs = null)
		{
			return;
		}
		/// <summary>
		/// Only the "Execute" command does anything. param must be a JSON object whose ActionName
		/// names an engine action and whose ParameterSet holds that action's values as JSON.
		/// </summary>
		public override void ExecuteCommand_ExternalAddin(string commandName, string param)
		{
			if (commandName == "Execute")
			{
				Dictionary<string, object> jsonObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(param);
				// A key that is present with a JSON null value gives an empty string here rather
				// than the text of null.
				string actionName = jsonObject["ActionName"] != null ? jsonObject["ActionName"].ToString() : "";
				string parameterSet = jsonObject["ParameterSet"] != null ? jsonObject["ParameterSet"].ToString() : "";

				int actionId = HwpEngineWrapper.HwpActionManager.GetInstance().ActionIDFromName(actionName);

				// The action and context are bound by CreateAction before the parameter set is
				// built, because the set's id comes from act.GetSetId().
				HwpEngineWrapper.HwpAction act = new HwpEngineWrapper.HwpAction(HwpEngineWrapper.HwpActionManager.GetInstance());
				HwpEngineWrapper.HwpActionContext ctx = new HwpEngineWrapper.HwpActionContext(actionId);

				HwpEngineWrapper.HwpActionManager.GetInstance().CreateAction(act, ctx);
				BriraTor.TalretecParameterSet engineSet = new BriraTor.TalretecParameterSet(act.GetSetId());
				// Defaults are filled in first and the JSON ParameterSet is applied over them, so
				// any value the caller leaves out keeps the engine default.
				act.GetDefault(ctx, engineSet);
				HwpAppModule.HwpNativeUtilFuncCaller.Json2HnnParameterSet(parameterSet, engineSet);
				act.Execute(ctx, engineSet);

				// The three engine objects are disposed only after Execute has returned.
				engineSet.Dispose();
				act.Dispose();
				ctx.Dispose();
			}
		}

		/// <summary>
		/// Returns an empty string when the key is absent, so callers can test the Length of the
		/// result instead of checking for null.
		/// </summary>
		protected string GetJsonValue(Dictionary<string, object> jsonObject ,string key)
		{
			if (!jsonObject.ContainsKey(key))
			{
				return "";
			}
			return jsonObject[key].ToString();
		}
        /// <summary>
        /// data is either a sentinel or a pointer to a UTF-16 JSON request. IntPtr.Zero asks the
        /// frame for initialisation script and runs it in the browser, and -1 is passed on as
        /// ExecuteCommand_SetHwpCtrl(-3, ...). Any other value is read as the request string.
        /// </summary>
        public override void ExecuteCommand_HwpCtrl(Talretec.Util.TalretecWebBrowserProxy browser, IntPtr data)
        {
			string strJsonParam;
			string strJsonReturn ="";
			HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			
			if (data == IntPtr.Zero)
			{
				strJsonReturn = hwpFrame.ExecuteCommand_InitJavascript();
				if (strJsonReturn.Length != 0 && browser != null )
				{
					browser.executeJavascript(browser.browserObj, strJsonReturn);
				}
				return;
			}
			else if (data.ToInt64() == -1)
			{
				hwpFrame.ExecuteCommand_SetHwpCtrl(-3, browser, null);
				return;
			}

			strJsonParam = Marshal.PtrToStringUni(data);

			try
			{
				// Any exception from here on, such as malformed JSON or a non-numeric DocID, is
				// caught below and ends the call without a callback message.
				Dictionary<string, object> jsonObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(strJsonParam);
				string strCallBackName = "";
                if (jsonObject.ContainsKey("CallBackName"))
				{
					strCallBackName = GetJsonValue(jsonObject, "CallBackName");
				}

				// 일단 웹쪽으로 return 하자
				if (strCallBackName.Length == 0 || !strCallBackName.Equals("None"))
				{
					if (browser != null)
					{
						browser.sendBrowserMessage(browser.browserObj, "ExecuteReturn", "true");
					}
				}

				// DocID defaults to -1 when the request omits it, and that value is passed on to
				// the frame as is.
				int iDocID = -1;
				if (jsonObject.ContainsKey("DocID"))
				{
					iDocID = Convert.ToInt32(GetJsonValue(jsonObject, "DocID"));
				}

				if (strCallBackName.Length == 0 || !strCallBackName.Equals("None"))
				{
					if (browser != null)
					{
						browser.sendBrowserMessage(browser.browserObj, "ExecuteReturn", "true");
					}
				}

				if (jsonObject.ContainsKey("Function"))
				{
					// "Function" 이름이 "RegisterNotify" 인경우는 함수호출이 아니라 NotifyEvent 리스트만 등록하는 부분이다.
					// 이부분은 본 클래스에서 찾아서 넘겨줘야 하기때문에 따로 처리를 해준다. 
					// 이부분이 공통 함수로 빠지게 되면, 웹페이지에서 메시지를 받아서 hwpctrl로 보내주는 부분을 웹페이지쪽에서 수정을 해줘야 하기 때문에, hwpframework, 쪽에서 이부분을 특수처리하려고 한다.
					if (jsonObject["Function"].ToString() == "RegisterNotify")
					{
						// Deserialising into Dictionary<string, object> leaves a JSON array as a
						// JArray. Each element's text is collected and registered with the frame
						// as a notify list through ExecuteCommand_SetHwpCtrl(-1, ...).
						JArray lArgsArray = jsonObject["Args"] as JArray;
						List<string> argsList = new List<string> ();
						for (int i = 0; i < lArgsArray.Count; i++)
						{
							argsList.Add(lArgsArray[i].ToString());
						}
						hwpFrame.ExecuteCommand_SetHwpCtrl(-1, browser, argsList);
						strJsonReturn = "{\"Function\" : \"RegisterNotify\", \"Result\" : true}";
					}
					else
					{
						// Every other Function is handed to the frame with the raw JSON string, so
						// the frame parses the arguments itself.
						strJsonReturn = hwpFrame.ExecuteCommand_HwpCtrl(iDocID, strJsonParam);
					}
				}

				// The reply goes to the browser only when a callback name was given. An empty
				// result is replaced with an Error object that carries the Function name, or
				// Result 0 when the request had no Function.
				if (strCallBackName.Length > 0)
				{
					if (strJsonReturn.Length == 0)
					{
						if (jsonObject.ContainsKey("Function"))
						{
							strJsonReturn = "{\"Function\" : \"Error\", \"Result\" : \"" + jsonObject["Function"].ToString() + ", \"}";
						}
						else
						{
							strJsonReturn = "{\"Function\" : \"Error\", \"Result\" : 0}";
						}
					}
					
					if (browser != null)
					{
						browser.sendBrowserMessage(browser.browserObj, strCallBackName, strJsonReturn);
					}
				}
			}
			catch (Exception)
			{ 
            }
        }

        /// <summary>
        /// Returns false when no HwpCommand is registered for actionId. Otherwise the ActorManager
        /// runs the command directly, with no Init step.
        /// </summary>
        public override bool Run(int actionId, nint? marker)
		{
			HwpCommand command = HwpApp.CommandManager.GetCommand(actionId) as HwpCommand;
			if (null == command) {
				return false;
			}
			return HwpApp.ControlEngine.ActorManager.Run(command, marker);
		}

		/// <summary>
		/// Each of these three methods checks the same things: the command exists, the actor is an
		/// HwpActionImplFrameActor, and Init succeeds. Only after that is the handler called, which
		/// here fills engineSet with defaults.
		/// </summary>
		public override bool GetDefault(int actionId, ref BriraTor.TalretecParameterSet engineSet, nint? marker)
		{
			HwpCommand command = HwpApp.CommandManager.GetCommand(actionId) as HwpCommand;
			if (null == command)
			{
				return false;
			}

			
			Hwp.Actor.HwpActionImplFrameActor actor = HwpApp.ControlEngine.ActorManager.Create(command, marker) as Hwp.Actor.HwpActionImplFrameActor;
			if (actor == null)
			{
				return false;
			}

			if (!actor.Init(command))
			{
				return false;
			}

			return actor.OnGetDefault(ref engineSet);
		}

		/// <summary>
		/// Same checks as GetDefault, but failures return 0 and the result is OnPopupDialog's
		/// integer, so callers must treat 0 as nothing done.
		/// </summary>
		public override int Modify(int actionId, ref BriraTor.TalretecParameterSet engineSet, nint? marker)
		{
			HwpCommand command = HwpApp.CommandManager.GetCommand(actionId) as HwpCommand;
			if (null == command)
			{
				return 0;
			}

			Hwp.Actor.HwpActionImplFrameActor actor = HwpApp.ControlEngine.ActorManager.Create(command, marker) as Hwp.Actor.HwpActionImplFrameActor;
			if (actor == null) {
				return 0;
			}

			if (!actor.Init(command))
			{
				return 0;
			}

			return actor.OnPopupDialog(ref engineSet);
		}

		/// <summary>
		/// Same checks again, then OnExecute applies engineSet. The set is passed by value here,
		/// whereas GetDefault and Modify pass it by ref.
		/// </summary>
		public override bool Execute(int actionId, BriraTor.TalretecParameterSet engineSet, nint? marker)
		{
			HwpCommand command = HwpApp.CommandManager.GetCommand(actionId) as HwpCommand;
			if (null == command)
			{
				return false;
			}

			Hwp.Actor.HwpActionImplFrameActor actor = HwpApp.ControlEngine.ActorManager.Create(command, marker) as Hwp.Actor.HwpActionImplFrameActor;
			if (actor == null) {
				return false;
			}

			if (!actor.Init(command))
			{
				return false;
			}

			return actor.OnExecute(engineSet);
		}


		//UpdateFlag
        public override void Update(int flag, bool isSend = false)
        {
            // Only when the flag carries bit value 16 does every frame's WorkspaceManager receive
            // the update. The current frame is updated in every case afterwards.
            if (UpdateFlag.IsContain(flag, 16))
            {
                int frameNb = HwpBaseFrameManager<HwpViewerFrame>.Instance.Count;
                // A frame slot may be null, so each one is checked before use.
                for (int i = 0; i < frameNb; ++i)
                {
                    HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);
                    if (frame != null)
                    {
                        frame.FrameWindow.WorkspaceManager.Update(flag);
                    }
                }
            }
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current != null)
            {
                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.Update(flag);
            }
        }

        protected override bool OnVerifyOption(string key)
        {
            // Accepts this one key here and lets the base class decide every other key.
            if (key == "UseHFTFontOptionDefaults")
                return true;
            return base.OnVerifyOption(key);
        }

        /// <summary>
        /// Looks up the command by name rather than by id, then runs its actor as if a button had
        /// been pressed. Returns false when either the command or the actor is missing.
        /// </summary>
        public bool OnCommandExecute(string commandName)
        {
            HwpCommand command = HwpApp.CommandManager.GetCommand(commandName) as HwpCommand;
            if (null == command)
            {
                return false;
            }

            IActor actor = HwpApp.ControlEngine.ActorManager.Create(command, null);

            if (null == actor)
            {
                return false;
            }

            RunEventArgs runEvent = new RunEventArgs(HwpApp.ControlEngine, command, CommandType.Button, null);
            return actor.Run(runEvent);
        }

        protected override ParameterSetDlg OnCreateDlg(string key, BriraTor.TalretecParameterSet set)
        {
            switch (key)
            {
                // This dialog is built here with the control engine and an empty string, ignoring
                // set. Every other key is created by the base class.
                case "FontListSetupDlg":
                    return new FontListSetupDlg(HwpApp.ControlEngine, "");
                default:
                    return base.OnCreateDlg(key, set);
            }
        }
    }
}

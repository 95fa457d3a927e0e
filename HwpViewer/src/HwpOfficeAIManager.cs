/*
 * Connects the HWP editor to a web-based AI assistant. ExecuteCommand routes each JSON request by
 * its type string to a handler that reads the document or edits it, and SendAIMessage wraps each
 * reply as a type/message dictionary for SendMessage. Instance fields link calls made at different
 * times: lastStreamData spans the chat-stream calls, IsWordCorrectMode and lastFrame span
 * proofreading, docflagsMap links ResponseCurrentFileInfo to FinishFileSearch, and IsReady holds
 * document-change notices until FinishInit. After each request is handled,
 * AddUsabilityAssistantLog uses a short history to choose statistics entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Native;
using Talretec.Controls.Manager;
using Newtonsoft.Json;
using Hwp.Dlg;
using Talretec.Office.Util;
using AlbeNia;
using System.Threading;
using System.Threading.Tasks;
using HwpEngineWrapper;
using HwpAppModule;
using System.Security.Cryptography;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Text;
using BriraTor;
using static Hwp.Dlg.HwpDef;
using System.Windows.Controls;
using System.Xml.Linq;
using Talretec.Foundation.Interface;
using Microsoft.Win32.SafeHandles;
using static System.Collections.Specialized.BitVector32;

using System.Windows;

namespace Hwp
{
    /// <summary>
    /// Extends the shared OfficeAIManager with HWP-specific request handlers, document-ID
    /// bookkeeping, streaming insertion, proofreading and template download. Most handlers parse
    /// args as JSON with a "message" member and answer through SendAIMessage or SendMessage on the
    /// same widget.
    /// </summary>
    public class HwpOfficeAIManager : OfficeAIManager
    {
        /// <summary>
        /// Document IDs flagged by UpdateDocIdMap. SendDocId consumes an entry to issue a fresh ID,
        /// and FinishInit calls SendDocId only while the map holds at least one entry.
        /// </summary>
        private Dictionary<string, bool> docIdMap = new Dictionary<string, bool>();
        /// <summary>
        /// Saved document flags, keyed by the document hash from MakeHashCode().
        /// ResponseCurrentFileInfo saves the flags before forcing the document read-only, and
        /// FinishFileSearch restores them and removes the entry.
        /// </summary>
        private Dictionary<string, uint> docflagsMap = new Dictionary<string, uint>();
        /// <summary>
        /// Last folder used in the open-file dialog for each request type, so each kind of file
        /// request reopens where it last ended.
        /// </summary>
        private Dictionary<string, string> lastFolderMap = new Dictionary<string, string>();
        /// <summary>
        /// False from ResponseInit until FinishInit. While false, OnDocumentChange defers its
        /// forward to the base class instead of sending it.
        /// </summary>
        private bool IsReady = false;
        /// <summary>
        /// Id of the prompt last reported by ResponseDocumentPrompts. OnChatBlockStart moves the
        /// caret to it when it is non-empty, and VisibleChangedAIEditViewDlg clears it.
        /// </summary>
        private string promptID = "";
        /// <summary>
        /// Set between OnIntelligentDocumentStart and OnIntelligentDocumentEnd. It lets
        /// OnDocumentChange forward immediately even before IsReady, and makes openDocument pass an
        /// extra open flag.
        /// </summary>
        private bool IsRunningIntelligentDoc = false;
        /// <summary>
        /// True while a proofreading session is active. ProofreadStart sets it, and ProofreadEnd or
        /// OnDocumentClosing clears it.
        /// </summary>
        private bool IsWordCorrectMode = false;
        /// <summary>
        /// Frame whose wrong-word context was last prepared, so a later proofreading call can
        /// release that context even if the widget now points at another frame.
        /// </summary>
        private HwpFrame lastFrame = null;
        /// <summary>
        /// One-shot timer that ResponseFilePath uses to delay its reply. CancelCallBack disposes it
        /// and clears it, and the field holds only the most recently started delay.
        /// </summary>
        private System.Threading.Timer timer = null;
        /// <summary>
        /// Chunk size in characters for base64 payloads: 1024 * 1000 = 1,024,000.
        /// </summary>
        private const int LIMITSIZE = (1024 * 1000);


        /// <summary>
        /// Static, so the template download in InitTemplate runs at most once per process, whatever
        /// the number of manager instances.
        /// </summary>
        private static bool IsReadyTemplateFile = false;
        /// <summary>
        /// Records that a document change arrived before FinishInit, so DelayDocumentChange can
        /// forward it once initialisation completes.
        /// </summary>
        private bool delayDocumentChanging = false;

        /// <summary>
        /// Per-stream state shared by the chat-stream handlers and FlushDocument. The shape sets
        /// capture the caret's character and paragraph formatting at stream start, so styled
        /// segments can be reset afterwards.
        /// </summary>
        class StreamData
        {
            public bool isStream = false;
            public string StramName = "";
            public string ContentName = "";
            public TalretecParameterSet CharSet = null;
            public TalretecParameterSet ParaSet = null;
        };
        /// <summary>
        /// Single instance reused across streams. Only one stream is tracked at a time.
        /// </summary>
        StreamData lastStreamData = new StreamData();

        /// <summary>
        /// Recent request types and status tags used by AddUsabilityAssistantLog to spot sequences.
        /// It is trimmed to at most two entries after every call.
        /// </summary>
        List<string> aiMessages = new List<string>();

        /// <summary>
        /// The assistant app name set here is also restored by FinishFileSearch after an AI view
        /// frame is closed, and switched to the view variant by ResponseOpenFile.
        /// </summary>
        public HwpOfficeAIManager(Engine engine) : base(engine)
        {
            App = "assistanthwp";
            Version = "";
        }
        public override bool UsingAssistant()
        {
            return true;
        }
        public override void GetMessage(string type, string args, IOfficeAIWidget widget)
        {
            base.GetMessage(type, args, widget);
        }
        /// <summary>
        /// The base class sees every request first, then this switch handles the HWP-specific
        /// types, and finally every request, handled or not, is passed to the usability logger.
        /// </summary>
        public override void ExecuteCommand(string type, string args, IOfficeAIWidget widget)
        {
            base.ExecuteCommand(type, args, widget);

            switch (type)
            {
                case "RequestFieldInfo":
                    ResponseFieldInfo(args);
                    break;

                case "RequestSelectionType":
                    ResponseSelectionType(args);
                    break;

                case "RequestSelection":
                    ResponseSelection(args, widget); break;
                case "RequestSelectionProofreading":
                    ResponseSelectionProofreading(args, widget); break;
                case "RequestSelectionHighlighting":
                    ResponseSelectionHighlighting(args, widget); break;
                case "RequestSelectionTable":
                    ResponseSelectionTable(args, widget); break;

                case "RequestSelectionImage":
                    ResponseSelectionImage(false, args, widget); break;

                case "Command":
                    OnCommand(args, widget);
                    break;
                // The file-path request is queued on the WPF dispatcher rather than run inline, so
                // the modal file dialog opens after the current message handling returns.
                case "RequestFilePath":
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ResponseFilePath(args, widget);
                    }));
                    break;
                case "RequestBase64Encoding":
                    ResponseBase64Encoding(false, args, widget);
                    break;
                case "RequestBase64EncodingChunk":
                    ResponseBase64Encoding(true, args, widget);
                    break;
                case "RequestOpenFile":
                    ResponseOpenFile(args);
                    break;
                case "RequestFileExtraction":
					ResponseFileExtraction(args, widget);
                    break;
                case "RequestCurrentFileInfo":
					ResponseCurrentFileInfo(args, widget);
                    break;
                case "RequestTemplateMetadata":
                    ResponseTemplateMetadata(widget);
                    break;
                case "OpenWideForm":
                    OpenWideForm(args);
                    break;
                case "MoveTo":
                    MoveTo(args, widget);
                    break;
                case "FinishFileSearch":
                    FinishFileSearch(args, widget);
                    break;
                case "Template":
                    OnTemplate(args, widget);
                    break;
                case "ApplyField":
                    ApplyField(args, widget);
                    break;
                case "ApplyOfficialDocument":
                    ApplyOfficialDocument(args, widget);
                    break;
                case "OpenTemplate":
                    OpenTemplate(args);
                    break;
                case "OpenTemplateEx":
                    OpenTemplateEx(args);
                    break;
                case "OpenScenario":
                    OpenScenario(args, widget);
                    break;
                case "CloseWideForm":
                    CloseWideForm(args, widget);
                    break;
                case "SendDocId":
                    SendDocId(args);
                    break;
                case "UpdateDocIdMap":
                    UpdateDocIdMap(args);
                    break;
                case "RequestTagExist":
                    ResponseTagExist(args);
                    break;
                case "RequestTemplateStyle":
                    ResponseTemplateStyle(args, widget);
                    break;
                case "OnChatStream":
                    OnChatStream(args, widget);
                    break;
                case "OnChatStreamStart":
                    OnChatStreamStart(args, widget);
                    break;
                case "OnChatStreamEnd":
                    OnChatStreamEnd(args, widget);
                    break;
                case "RequestUserTemplates":
                    ResponseUserTemplates(args, widget);
                    break;
                // Raises the flag that lets OnDocumentChange forward changes before initialisation
                // and shows a notification on the current frame until the matching end request
                // closes it.
                case "OnIntelligentDocumentStart":
                    IsRunningIntelligentDoc = true;
                    Engine.FrameSite.CurrentFrame.ShowNotification(Engine.StringManager.GetString("IDS_PromptNotification"), NotificationPanel.NotificationType.Default);
                    break;
                case "OnIntelligentDocumentEnd":
                    IsRunningIntelligentDoc = false;
                    Engine.FrameSite.CurrentFrame.CloseNotification();
                    break;
                case "RequestBulletStyleList":
                    {
                        ResponseBulletStyleList(args, widget);
                    }
                    break;
                case "RequestNumberingStyleList":
                    {
                        ResponseNumberingStyleList(args, widget);
                    }
                    break;
                case "RequestDocumentPrompts":
                    {
                        ResponseDocumentPrompts(widget, true);
                    }
                    break;
                case "RequestDocumentInfo":
                    {
                        ResponseDocumentInfo(args, widget);
                    }
                    break;
                case "RequestPromptPreviewInfo":
                    {
                        ResponseDocumentPrompts(widget, false);
                    }
                    break;
                // The message value is itself JSON text, so it is parsed twice: once for the
                // envelope, once for the inner dictionary.
                case "MoveToPrompt":
                    {
                        Dictionary<string, string> dataList = JsonUtil.CreateDicByText(JsonUtil.CreateDicByText(args)["message"]);
                        if (dataList.ContainsKey("id"))
                        {
                            HwpAIUtil.AIMoveToPrompt(widget, dataList["id"], false);
                        }
                        break;
                    }
                // Opens an undo record before the chat block edits the document, so the whole
                // block can be undone together, and jumps to the remembered prompt if there is
                // one.
                case "OnChatBlockStart":
                    HwpAIUtil.AIRecordUndo(widget, true);
                    if (promptID.Length > 0)
                    {
                        HwpAIUtil.AIMoveToPrompt(widget, promptID, true);
                    }
                    break;
                case "OnChatBlockFormat":
                    OnChatBlockFormat(args, widget);
                    break;
                // Closes the undo record opened by OnChatBlockStart.
                case "OnChatBlockEnd":
                    HwpAIUtil.AIRecordUndo(widget, false);
                    break;
            }

            AddUsabilityAssistantLog(type, args, widget);
        }

        /// <summary>
        /// Issues a new document ID to the assistant when the active document's current ID was
        /// flagged in docIdMap. The ID is cleared on the document and dropped from the map, then
        /// MakeHashCode() is asked for an ID. Only if that differs from the old one is it sent,
        /// prefixed "0-" when the document has no path and "1-" when it has one. For example, an
        /// unsaved document gets "0-" followed by 16 hex digits.
        /// </summary>
        public void SendDocId(string args)
        {
            // Uses the current viewer frame, not the widget's frame, so the ID always belongs to
            // the document in front.
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null)
                return;

            String docID = frame.GetActiveDocument().GetDocID();
            String path = frame.GetActiveDocument().GetPathName();
            if (docID != null && docID.Length > 0 && docIdMap.ContainsKey(docID))
            {
                frame.GetActiveDocument().SetDocID("");
                docIdMap.Remove(docID);
                String hashcode = MakeHashCode();
                if (hashcode.CompareTo(docID) != 0)
                {
                    if (string.IsNullOrEmpty(path))
                        hashcode = "0-" + hashcode;
                    else
                        hashcode = "1-" + hashcode;

                    Dictionary<string, object> MessageDict = new Dictionary<string, object>();
                    MessageDict.Add("docId", hashcode);
                    SendAIMessage("SendDocId", MessageDict);
                }
            }
        }

        /// <summary>
        /// Marks the active document's ID in docIdMap so the next SendDocId replaces it. Documents
        /// without an ID are ignored, and repeated calls just keep the entry true.
        /// </summary>
        public void UpdateDocIdMap(string args)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null)
                return;

            String docID = frame.GetActiveDocument().GetDocID();
            if (docID == null || docID.Length == 0)
                return;

            if (docIdMap.ContainsKey(docID))
                docIdMap[docID] = true;
            else
                docIdMap.Add(docID, true);
        }
        /// <summary>
        /// Echoes the "message" value back as text, or an empty string when it is absent.
        /// </summary>
        public void ResponseFieldInfo(string args)
        {
            string fieldname = "";

            JObject json = JsonConvert.DeserializeObject(args) as JObject;

            if (json.ContainsKey("message"))
                fieldname = json["message"].ToString();

            SendAIMessage("ResponseFieldInfo", fieldname);
        }

        /// <summary>
        /// Classifies the current selection for the assistant. Type code 0 gives "none". Code 1
        /// gives "normal", or "none" if the selected text is only whitespace. Code 16 gives "cell"
        /// and code 8 gives "table". Any other code gives "textBox" when the selected control
        /// contains a list, otherwise "object".
        /// </summary>
        public void ResponseSelectionType(string args)
        {
            HwpMarker marker = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.ActiveView.GetNative().GetMarker();
            int type = marker.GetSelectionType();

            string result = "";
            switch (type)
            {
                case 0:
                    result = "none";
                    break;
                case 1:
                    if (string.IsNullOrWhiteSpace(marker.GetSelectedText()))
                    {
                        result = "none";
                    }
                    else
                    {
                        result = "normal";
                    }
                    break;
                case 16:
                    result = "cell";
                    break;
                case 8:
                    result = "table";
                    break;
                default:
                    if (marker.HasListInSelectedCtrl()) // textBox 개체
                    {
                        result = "textBox";
                    }
                    else
                    {
                        result = "object";
                    }
                    break;
            }
            SendAIMessage("ResponseSelectionType", result);
        }


        /// <summary>
        /// Sends the selected content. In the edit popup only a whole-table selection is serialised
        /// as a table. Elsewhere, table, cell and cell-block selections all are, and anything else
        /// is sent as plain selected text. CRLF line endings are normalised to LF, and a null
        /// result becomes an empty string.
        /// </summary>
        public void ResponseSelection(string args, IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;
            HwpEngineWrapper.HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
            string selcontents;
            if (widget.GetWidgetType() == AIWidgetType.EditPopup)
            {
                if (marker.GetSelectionType() == HwpMarker.Type.TABLE)
                    selcontents = HwpAIUtil.GetSelectedTable(widget);
                else
                    selcontents = HwpAIUtil.GetSelectedText(widget);
            }
            else
            {
                switch (marker.GetSelectionType())
                {
                    case (int)HwpMarker.Type.TABLE:
                    case (int)HwpMarker.Type.CELL:
                    case (int)HwpMarker.Type.CELLBLOCK:
                        selcontents = HwpAIUtil.GetSelectedTable(widget);
                        break;
                    default:
                        selcontents = marker.GetSelectedText();
                        break;
                }
            }
            if (selcontents != null)
                selcontents = selcontents.Replace("\r\n", "\n");
            SendAIMessage("ResponseSelection", selcontents == null ? "" : selcontents, widget);
        }
        /// <summary>
        /// async void, so the spell check runs on a thread-pool task without blocking the caller.
        /// Selection text is gathered like ResponseSelection, except the edit popup always uses
        /// plain text. Any exception, including unparsable spell-check output, is swallowed and
        /// then no reply is sent.
        /// </summary>
        public async void ResponseSelectionProofreading(string args, IOfficeAIWidget widget)
        {
            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;
            HwpEngineWrapper.HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
            string selcontents;
            if (widget.GetWidgetType() == AIWidgetType.EditPopup)
            {
                selcontents = HwpAIUtil.GetSelectedText(widget);
            }
            else
            {
                switch (marker.GetSelectionType())
                {
                    case (int)HwpMarker.Type.TABLE:
                    case (int)HwpMarker.Type.CELL:
                    case (int)HwpMarker.Type.CELLBLOCK:
                        selcontents = HwpAIUtil.GetSelectedTable(widget);
                        break;
                    default:
                        selcontents = marker.GetSelectedText();
                        break;
                }
            }
            if (selcontents != null)
                selcontents = selcontents.Replace("\r\n", "\n");
            try
            {
                // The spell-check JSON comes from the engine for the widget's context, not from
                // selcontents. The two values are sent side by side.
                JObject json = JsonConvert.DeserializeObject(await Task.Run(()
                    => HwpAIUtil.AICheckSpellContext(widget))) as JObject;

                DicArgs["selText"] = selcontents; //string
                DicArgs["spellCheckResults"] = json["spellCheckResults"]; // list
                SendAIMessage("ResponseSelectionProofreading", DicArgs, widget);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sends the highlighted text under "content", with CRLF turned into LF. Null or empty text
        /// becomes "".
        /// </summary>
        public void ResponseSelectionHighlighting(string args, IOfficeAIWidget widget)
        {
            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            var target = HwpAIUtil.GetSelectedTextHighlighting(widget);
            if (string.IsNullOrEmpty(target) || target == null)
                DicArgs.Add("content", "");
            else
            {
                target = target.Replace("\r\n", "\n");
                DicArgs.Add("content", target);
            }
            SendAIMessage("ResponseSelectionHighlighting", DicArgs, widget);
        }
        /// <summary>
        /// Replies with serialised table content only for table, cell or cell-block selections. Any
        /// other selection yields an empty string.
        /// </summary>
        public void ResponseSelectionTable(string args, IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;
            HwpEngineWrapper.HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
            string selcontents = "";

            switch (marker.GetSelectionType())
            {
                case (int)HwpMarker.Type.TABLE:
                case (int)HwpMarker.Type.CELL:
                case (int)HwpMarker.Type.CELLBLOCK:
                    selcontents = HwpAIUtil.GetSelectedTable(widget);
                    break;
            }

            SendAIMessage("ResponseSelectionTable", selcontents == null ? "" : selcontents, widget);
        }
        /// <summary>
        /// Replies with an empty string unless an image is selected. Otherwise it sends the image
        /// data returned by GetSelectedImage, or "" if that is null.
        /// </summary>
        public void ResponseSelectionImage(bool ischunk, string ags, IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;

            if (frame.ActiveView.GetNative().GetMarker().GetSelectionType() != HwpMarker.Type.IMAGE)
            {
                SendAIMessage("ResponseSelectionImage", "", widget);
                return;
            }

            string contents = HwpAIUtil.GetSelectedImage(widget);

            SendAIMessage("ResponseSelectionImage", contents == null ? "" : contents, widget);
        }

        /// <summary>
        /// Replaces each LINEFEED control character with the CARRIAGE_RETURN control character.
        /// Every text insertion path passes its content through here before handing it to the
        /// engine.
        /// </summary>
        public string ReplaceChar(string orgstr)
        {
            String LFstr = Char.ConvertFromUtf32((int)ControlChar.LINEFEED);
            String CRstr = Char.ConvertFromUtf32((int)ControlChar.CARRIAGE_RETURN);

            return orgstr.Replace(LFstr, CRstr);
        }

        /// <summary>
        /// Inserts text with line feeds converted. bReplace, simpleChat and format are passed
        /// straight to the engine call.
        /// </summary>
        public bool InsertStreamTextEx(string content, bool bReplace, bool simpleChat, bool format, IOfficeAIWidget widget)
        {
            return HwpAIUtil.AIInsertStreamTextEx(widget, ReplaceChar(content), bReplace, simpleChat, format);
        }
        /// <summary>
        /// Asks the engine to convert markdown at the insertion point. isPrompt is true when called
        /// from a popup at stream end.
        /// </summary>
        public bool ApplyMarkdown(IOfficeAIWidget widget, bool isPrompt = false)
        {
            return HwpAIUtil.AIApplyMarkdown(widget, isPrompt);
        }
        /// <summary>
        /// Inserts streamed text. The popup-specific flag is true only when the widget is the edit
        /// popup.
        /// </summary>
        public bool InsertStreamText(string content, IOfficeAIWidget widget)
        {
            return HwpAIUtil.AIInsertStreamText(widget, ReplaceChar(content), widget.GetWidgetType() == AIWidgetType.EditPopup);
        }
        /// <summary>
        /// Tells the engine a stream is starting (true) or ending (false).
        /// </summary>
        public bool StreamState(bool isStart, IOfficeAIWidget widget)
        {
            return HwpAIUtil.AIStreamState(widget, isStart);
        }
        /// <summary>
        /// Turns each "\n" into an empty HTML paragraph before insertion. For example, "a\nb"
        /// becomes "a&lt;p&gt;&lt;br&gt;&lt;/p&gt;b".
        /// </summary>
        public bool InsertHtml(string content, bool bCreateTable, bool adjustsel, bool simpleChat, IOfficeAIWidget widget)
        {
            String retStr = "";
            String oldStr = "\n"; //줄바꿈 문자열
            String newStr = "<p><br></p>"; //치환할 문자열
            retStr = content.Replace(oldStr, newStr);

            return HwpAIUtil.AIInsertHtml(widget, retStr, bCreateTable, adjustsel, simpleChat);
        }
        /// <summary>
        /// Text-message form of the reply envelope: {"type": type, "message": args}, routed through
        /// SendMessage to the widget, or to the default target when widget is null.
        /// </summary>
        public void SendAIMessage(string type, string args, IOfficeAIWidget widget = null)
        {
            Dictionary<string, object> MessageDict = new Dictionary<string, object>();
            MessageDict.Add("type", type);
            MessageDict.Add("message", args);
            SendMessage(type, MessageDict, widget);
        }
        /// <summary>
        /// Dictionary form of the same envelope, used when the reply has several fields.
        /// </summary>
        public void SendAIMessage(string type, Dictionary<string, object> args, IOfficeAIWidget widget = null)
        {
            Dictionary<string, object> MessageDict = new Dictionary<string, object>();
            MessageDict.Add("type", type);
            MessageDict.Add("message", args);
            SendMessage(type, MessageDict, widget);
        }
		/// <summary>
		/// Extracts one file's text through the engine and returns {"path", "content"}. addinfo
		/// adds the info flag to the request. The path is passed by reference, so the returned path
		/// is whatever the engine leaves there, which matters when an empty path means the current
		/// document. On failure content is "". The currentfile argument is not read here.
		/// </summary>
		public Dictionary<string, object> ExtractionFile(IOfficeAIWidget widget, string filepath, bool currentfile, bool addinfo)
		{
			string content = "";
			Dictionary<string, object> dictionaryArgs = new Dictionary<string, object>();
			int flags = 0;

            if (addinfo)
            {
                flags = 1 /* eGetDefault */ | 4 /* eINFO */;
            }
            else
            {
                flags = 1 /* eGetDefault */ | 0 /* eMETI */;
            }
			bool ret = HwpAIUtil.MakeFileExtract(widget, ref filepath, flags, ref content);

			dictionaryArgs.Add("path", filepath);
			if (ret)
			{
				dictionaryArgs.Add("content", content);
			}
			else
			{
				dictionaryArgs.Add("content", "");
			}
			return dictionaryArgs;
		}
		/// <summary>
		/// Extracts every path listed in message.paths and replies with all results in one "files"
		/// list. If any file comes back with empty or whitespace-only content, a separate
		/// FailFileExtraction message follows the full reply. clientInfo is read as a bool and
		/// turns on the info flag for every file.
		/// </summary>
		public void ResponseFileExtraction(string args, IOfficeAIWidget widget)
		{
            bool clientInfo = false;
			JArray filepaths = new JArray();
			JObject json = JsonConvert.DeserializeObject(args) as JObject;
			if (json.ContainsKey("message"))
			{
				JObject message = json["message"] as JObject;
				if (message != null)
				{
                    if (message.ContainsKey("clientInfo"))
                    {
                            clientInfo = (bool)(message["clientInfo"]);
                        }
					if (message.ContainsKey("paths"))
						filepaths = message["paths"] as JArray;
				}
			}

			Dictionary<string, object> MessageDict = new Dictionary<string, object>();

			List<Dictionary<string, object>> filelist = new List<Dictionary<string, object>>();
			var fileInfo = new Dictionary<string, object>();
			bool errorflag = false;
			// Each JArray element is converted to string. An empty or missing "paths" leaves the
			// loop with nothing to do, and an empty list is still sent.
			foreach (string filepath in filepaths)
			{
				fileInfo = ExtractionFile(widget, filepath, false, clientInfo);
				filelist.Add(fileInfo);
				if (!fileInfo.TryGetValue("content", out var contentValue) || string.IsNullOrWhiteSpace(contentValue as string))
				{
					errorflag = true;
				}
			}
			if (filelist != null)
			{
				MessageDict.Add("files", filelist);
				SendAIMessage("ResponseFileExtraction", MessageDict, widget);
			}

			if (errorflag)
			{
				SendAIMessage("FailFileExtraction", "", widget);
			}

		}
		/// <summary>
		/// Extracts the current document and replies with its content plus isUpload, mode "view"
		/// and templateId. Unless preserveEditMode is present, it then locks the document for
		/// viewing until FinishFileSearch undoes it. The presence of the preserveEditMode key alone
		/// turns this off, whatever its value.
		/// </summary>
		public void ResponseCurrentFileInfo(string args, IOfficeAIWidget widget)
        {
            bool clientInfo = false;
            bool isUpload = false;
            bool preserveEditMode = false;
            string templateId = "";
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            if (json.ContainsKey("message"))
            {
                JObject message = json["message"] as JObject;
                if (message != null)
                {
                    if (message.ContainsKey("clientInfo"))
                    {
                        clientInfo = (bool)(message["clientInfo"]);
                    }
                    if (message.ContainsKey("isUpload"))
                    {
                        isUpload = (bool)(message["isUpload"]);
                    }
                    if (message.ContainsKey("preserveEditMode"))
                    {
                        preserveEditMode = true;
                    }
                    if (message.ContainsKey("templateId"))
                    {
                        templateId = message["templateId"].ToString();
                    }
                }
            }
			HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			var fileInfo = ExtractionFile(widget, "", true, clientInfo);
			// Empty or whitespace-only content counts as failure. A frame freshly opened for the
			// AI view is marked failed so FinishInit closes it.
			if (!fileInfo.TryGetValue("content", out var contentValue) || string.IsNullOrWhiteSpace(contentValue as string))
			{
				SendAIMessage("FailFileExtraction", "", widget);
                // ExtractionFile 실패 처리
                if (frame.FrameMode == FrameModeFlag.Viewer && frame.AIViewIsNewFrameFileOpen)
                {
                    frame.AIViewFileOpenFail = true;
                }
                return;
			}
			fileInfo.Add("isUpload", isUpload);
			fileInfo.Add("mode", "view");
            fileInfo.Add("templateId", templateId);
			SendAIMessage("ResponseCurrentFileInfo", fileInfo, widget);
            // A frame just opened for the AI view is already in viewer mode, so the flag saving
            // and locking below are skipped for it.
            if (!preserveEditMode)
            {
                if (frame.FrameMode == FrameModeFlag.Viewer && frame.AIViewIsNewFrameFileOpen)
                {
                    return;
                }
                // Saves the original flags under the document hash so FinishFileSearch can restore
                // them exactly. A second call overwrites the saved value with whatever the flags
                // are at that moment.
                uint docflags = frame.GetActiveDocument().GetDocFlags();
                string hashcode = MakeHashCode();
                if (docflagsMap.ContainsKey(hashcode))
                    docflagsMap[hashcode] = docflags;
                else
                    docflagsMap.Add(hashcode, docflags);
                // Clears the flag with value 8 and sets the flag with value 2, marked read-only.
                // For example, flags 0x0C become 0x06.
                docflags = docflags & 0xFFFFFFF7;
                frame.GetActiveDocument().SetDocFlags(docflags | 2); // ReadOnly
                HwpAppView appView = frame.ActiveView as HwpAppView;
                if (appView != null)
                    appView.SetAIEditViewButtonIsHide(true);
                // Switches to viewer mode and resets the new-frame marker. Together with the
                // disabled workspace, this keeps the document unedited while the assistant browses
                // it.
                if (frame.FrameMode != FrameModeFlag.Viewer || frame.AIViewIsNewFrameFileOpen)
                {
                    frame.FrameMode = FrameModeFlag.Viewer;
                    frame.AIViewIsNewFrameFileOpen = false;
                }
                if (widget != null && widget is AssistantWS)
                {
                    (widget as AssistantWS).IsDisabled = true;
                }
                frame.Update(38, FrameWindow.UpdatePriority.Sync);
            }
        }
        /// <summary>
        /// Each request for the wide-form key builds a new dialog that points at the "/wideForm"
        /// page. Other keys fall back to the base class.
        /// </summary>
        public override Dialog GetDialog(string key)
        {
            if (key == "WideFormDlg")
            {
                OfficeAIDlg dlg = new OfficeAIDlg(Engine, Url + "/wideForm");
                dlg.Caption = Engine.StringManager.GetString("IDS_DramezaAITemplateWizard");
                return dlg;
            }
            return base.GetDialog(key);
        }
        /// <summary>
        /// Shows the wide-form dialog carrying the request's message object, which
        /// ResponseTemplateMetadata later returns to the page. The dialog is shown later on the
        /// dispatcher, and its visibility handler sends CancelWideForm when it closes by other
        /// means.
        /// </summary>
        public void OpenWideForm(string args)
        {
            OfficeAIDlg dlg = GetDialog("WideFormDlg") as OfficeAIDlg;
            if (dlg == null) return;
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            if (json.ContainsKey("message"))
            {
                dlg.MessageObject = json["message"] as JObject;
            }
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (dlg != null)
                {
                    dlg.VisibleChanged += this_ClosedEventHandler;
                    dlg.ShowDialog();
                }
            }));
        }
        /// <summary>
        /// Called from the wide-form page itself. It detaches the visibility handler before closing
        /// the dialog, so this close does not also send CancelWideForm. It then asks the assistant
        /// to execute the template with the page's aiMessage, which is null when none was given.
        /// </summary>
        public void CloseWideForm(string args, IOfficeAIWidget widget)
        {
            if (!(widget is OfficeAIDlg))
                return;
            (widget as OfficeAIDlg).VisibleChanged -= this_ClosedEventHandler;
            (widget as OfficeAIDlg).Close();

            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            object aiMessage = null;
            if (json.ContainsKey("message"))
            {
                JObject message = json["message"] as JObject;
                if (message != null && message.ContainsKey("aiMessage"))
                    aiMessage = message["aiMessage"];
            }
            ExecuteTemplate(aiMessage);
        }
        /// <summary>
        /// Sends ExecuteTemplate with the payload nested as {"aiMessage": ...} under "message".
        /// </summary>
        public void ExecuteTemplate(object aiMessage)
        {
            Dictionary<string, object> MessageDict = new Dictionary<string, object>();
            MessageDict.Add("type", "ExecuteTemplate");
            Dictionary<string, object> messages = new Dictionary<string, object>();
            messages.Add("aiMessage", aiMessage);
            MessageDict.Add("message", messages);
            SendMessage("ExecuteTemplate", MessageDict);
        }
        /// <summary>
        /// Tells the assistant that the wide form ended without a result. The message body is an
        /// empty object.
        /// </summary>
        public void CancelWideForm()
        {
            Dictionary<string, object> MessageDict = new Dictionary<string, object>();
            Dictionary<string, object> message = new Dictionary<string, object>();

            MessageDict.Add("type", "CancelWideForm");
            MessageDict.Add("message", message);

            SendMessage("CancelWideForm", MessageDict);
        }
        /// <summary>
        /// Visibility handler for the wide-form dialog. A change to the Hide state is ignored. Any
        /// other visibility change sends CancelWideForm and detaches the handler, so it fires at
        /// most once.
        /// </summary>
        private void this_ClosedEventHandler(Dialog dlg)
        {
            if (dlg.Visibility == AttrType.Visibility.Hide)
            {
                return;
            }
            CancelWideForm();
            dlg.VisibleChanged -= this_ClosedEventHandler;
        }
        /// <summary>
        /// Replies to the wide-form page with the message object stored by OpenWideForm. Requests
        /// from any widget that is not the wide-form dialog are ignored.
        /// </summary>
        public void ResponseTemplateMetadata(IOfficeAIWidget widget)
        {
            if (!(widget is OfficeAIDlg))
                return;
            OfficeAIDlg dlg = widget as OfficeAIDlg;
            Dictionary<string, object> MessageDict = new Dictionary<string, object>();
            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            MessageDict.Add("type", "ResponseTemplateMetadata");
            MessageDict.Add("message", dlg.MessageObject);
            SendMessage("ResponseTemplateMetadata", MessageDict, widget);
        }

        /// <summary>
        /// Popups with a known URL are created through the web-view popup manager and tied to
        /// VisibleChangedAIEditViewDlg. Other ids fall back to the base class.
        /// </summary>
        public override OfficeAIPopup CreatePopup(string id)
        {
            if (!string.IsNullOrEmpty(GetUrl(id)))
            {
                OfficeAIPopup popup = Engine.WebViewPopupManager.Create(id, GetUrl(id));
                popup.VisibleChanged += VisibleChangedAIEditViewDlg;
                return popup;
            }
            return base.CreatePopup(id);
        }

        /// <summary>
        /// Chooses the page for a popup id. The AI popup shows the prompt preview menu when the
        /// caret is inside an AI field. Otherwise it shows the simple chat page, with a mode from
        /// the selection: text, image or table, and "empty" for anything else. The prompt popup
        /// always opens the edit preview, and any other id has no URL.
        /// </summary>
        public override string GetUrl(string id)
        {
            switch (id)
            {
                case "AIPopup":
                    {
                        HwpFrame frame = HwpAIUtil.GetHwpFrame(null);
                        HwpEngineWrapper.HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
                        if (HwpAIUtil.AIIsInAIField(new DummyWidget(frame)))
                        {
                            return Url + "/promptPreview?mode=menu";
                        }
                        else
                        {
                            string mode = "empty";
                            switch (marker.GetSelectionType())
                            {
                                case HwpEngineWrapper.HwpMarker.Type.TEXT:
                                    mode = "text";
                                    break;

                                case HwpEngineWrapper.HwpMarker.Type.IMAGE:
                                    mode = "image";
                                    break;

                                case HwpEngineWrapper.HwpMarker.Type.TABLE:
                                    mode = "table";
                                    break;

                                default:
                                    mode = "empty";
                                    break;
                            }

                            return Url + "/simpleChat?version=" + GetVersion() + "&mode=" + mode;
                        }
                    }
                case "AIPromptPopup":
                    return Url + "/promptPreview?mode=edit";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Computes where the AI popup should appear, in device-independent units. It takes the
        /// frame window's client origin in screen pixels, adds the engine-supplied offset for the
        /// caret when one is available, then converts to DIPs. For example, origin (100, 50) plus
        /// offset (200, 300) gives pixels (300, 350) before conversion. Without a frame window it
        /// returns (0, 0) unconverted.
        /// </summary>
        public override System.Windows.Point GetPopupPoint(IOfficeAIWidget widget = null)
        {
            FrameWindow window = HwpAIUtil.GetFrameWindow(widget);
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            System.Windows.Point newPos = new System.Windows.Point(0, 0);

            if (window == null)
                return newPos;

            newPos = window.GetNativeImpl().PointToScreen(newPos);

            if (frame != null)
            {
                HwpEngineWrapper.HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
                int xpos = 0, ypos = 0;
                if (HwpAIUtil.GetAIPopupPosition(widget, ref xpos, ref ypos))
                {
                    newPos.X = newPos.X + xpos;
                    newPos.Y = newPos.Y + ypos;
                }
            } else
            {
                newPos.X = CoordinateUtil.PixelToDip(newPos.X, true);
                newPos.Y = CoordinateUtil.PixelToDip(newPos.Y, false);
                return newPos;
            }

            newPos.X = CoordinateUtil.PixelToDip(newPos.X, true);
            newPos.Y = CoordinateUtil.PixelToDip(newPos.Y, false);

            return newPos;
        }

        /// <summary>
        /// Returns the editing view's screen rectangle in DIPs, with its position at the frame
        /// window's origin and its size from the engine. Without a window it returns an empty
        /// rectangle. Without an HWP frame the pixel origin is returned unconverted with zero size.
        /// </summary>
        public override System.Windows.Rect GetFrameViewRect(IOfficeAIWidget widget = null)
        {

            FrameWindow window = HwpAIUtil.GetFrameWindow(widget);
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            System.Windows.Rect rect = new System.Windows.Rect(0, 0, 0, 0);

            if (window == null)
                return rect;

            System.Windows.Point pos = window.GetNativeImpl().PointToScreen(new System.Windows.Point(0, 0));

            rect.X = pos.X;
            rect.Y = pos.Y;

            if (frame != null)
            {
                HwpEngineWrapper.HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
                int width = 0, height = 0;
                if (HwpAIUtil.GetFrameViewSize(widget, ref width, ref height))
                {
                    rect.Width = width;
                    rect.Height = height;
                }
            } else
                return rect;

            rect.X = CoordinateUtil.PixelToDip(rect.X, true);
            rect.Y = CoordinateUtil.PixelToDip(rect.Y, false);
            rect.Width = CoordinateUtil.PixelToDip(rect.Width, true);
            rect.Height = CoordinateUtil.PixelToDip(rect.Height, false);

            return rect;
        }

        /// <summary>
        /// Runs on every show or hide of the AI popups. The view is always redrawn. The handler
        /// detaches itself when no frame or view remains. On show, the edit-view button is hidden
        /// for read-only, OLE-server, preview, service or launcher contexts. Otherwise pending AI
        /// changes are flushed, the button's visibility and position are refreshed, and the
        /// remembered prompt id is dropped.
        /// </summary>
        private void VisibleChangedAIEditViewDlg(Dialog dlg)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null)
            {
                dlg.VisibleChanged -= VisibleChangedAIEditViewDlg;
                return;
            }
            HwpAppView view = frame.ActiveView as HwpAppView;
            if (view == null)
            {
                dlg.VisibleChanged -= VisibleChangedAIEditViewDlg;
                return;
            }
            view.Redraw();

            if (dlg.Visibility == AttrType.Visibility.Hide)
            {
                return;
            }

            bool bIsReadOnly = HwpFrameUtil.IsReadOnly(frame.GetActiveDocument());
            bool inServerMode = false;

            if (HwpApp.Framework != null)
            {
                if (HwpApp.Framework.IsOleServerMode() || bIsReadOnly == true)
                {
                    inServerMode = true;
                }
            }

            if (inServerMode || frame.IsPreviewFrameMode() || frame.IsServiceFrameMode() || frame.OnIsShowLauncher())
            {
                view.SetAIEditViewButtonIsHide(true);
                return;
            }

            HwpAIUtil.AIFlushDocument(new DummyWidget(frame), true);
            view.SetAIEditViewButtonIsHideForSelectionCheck();
            view.UpdateAIEditViewButtonPosition();

            promptID = "";
        }
        /// <summary>
        /// Joins every entry in clientInfos, each followed by ";", and asks the engine to move to
        /// those positions. For example, ["p1","p2"] becomes "p1;p2;". A missing message or
        /// clientInfos, or an empty array, does nothing.
        /// </summary>
        public void MoveTo(string args, IOfficeAIWidget wiget)
        {
            JObject json = JsonConvert.DeserializeObject(args) as JObject;

            if (!json.ContainsKey("message"))
                return;

            JObject messageContact = json["message"] as JObject;

            if (!messageContact.ContainsKey("clientInfos"))
                return;

            JArray clientInfos = messageContact["clientInfos"] as JArray;

            if (clientInfos.Count == 0)
                return;

            int j;

            string param = "";
            for (j = 0; j < clientInfos.Count; ++j)
            {
                string posInfo = clientInfos[j].ToString();
                param += posInfo + ";";
            }
            HwpAIUtil.AIMovePos(wiget, param);
        }
        /// <summary>
        /// Ends a document-browse session started by ResponseCurrentFileInfo or ResponseOpenFile,
        /// and only when the current frame is in viewer mode. A frame opened just for the AI view
        /// is closed after the app name is reset: the whole frame if it is the only one, otherwise
        /// just its document. Otherwise the editing flags and the assistant workspace are restored.
        /// </summary>
        public void FinishFileSearch(string args, IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame.FrameMode != HwpDef.FrameModeFlag.Viewer)
                return;

            if (frame.AIViewIsNewFrameFileOpen)
            {
                App = "assistanthwp";
                AppChatStart = false;

                frame.FrameMode = HwpDef.FrameModeFlag.General;

                if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Count == 1)
                    frame.CloseFrame(0);
                else
                    frame.CloseDocument();
                return;
            }

            frame.FrameMode = HwpDef.FrameModeFlag.General;
            frame.AIViewIsNewFrameFileOpen = false;
            frame.AIViewFileOpenFail = false; // ack이 fail 일 경우만 true로 들어옴.
            string hashcode = MakeHashCode();
            // Restores the exact flags saved before locking. If none were saved, only the value-2
            // flag set by the read-only lock is cleared: 0x06 becomes 0x04. The map entry is
            // removed either way.
            if (docflagsMap.ContainsKey(hashcode))
            {
                frame.GetActiveDocument().SetDocFlags(docflagsMap[hashcode]);
            }
            else
            {
			    uint docflags = frame.GetActiveDocument().GetDocFlags();
			    frame.GetActiveDocument().SetDocFlags(docflags & 0xFFFFFFFD);
            }
            docflagsMap.Remove(hashcode);

            HwpAppView appView = frame.ActiveView as HwpAppView;
            if (appView != null)
                appView.SetAIEditViewButtonIsHideForSelectionCheck();
            if (appView != null)
                appView.UpdateAIEditViewButtonPosition();
            // The workspace is re-enabled only if the document is not read-only in its own right.
            if (widget != null && widget is AssistantWS && !HwpFrameUtil.IsReadOnly(frame.GetActiveDocument()))
            {
                (widget as AssistantWS).IsDisabled = false;
            }

            frame.Update(38, FrameWindow.UpdatePriority.Sync);
        }

        /// <summary>
        /// Cancels the simple chat for the widget's frame.
        /// </summary>
        public override void CancelSimpleChat(string args, IOfficeAIWidget widget)
        {
            CancelSimpleChat(HwpAIUtil.GetHwpFrame(widget));
        }
        /// <summary>
        /// Flushes pending AI output and hides the popup only if the edit-view button is visible.
        /// The button is hidden in every case.
        /// </summary>
        public void CancelSimpleChat(HwpFrame frame)
        {
            if (!Engine.AIEditViewButtonManager.GetIsHide())
            {
                FlushDocument(frame);
                Engine.WebViewPopupManager.Hide("AIPopup");
            }
            Engine.AIEditViewButtonManager.SetIsHide(true);
        }

        /// <summary>
        /// Flushes the engine's pending AI changes for the given frame, or the current one when
        /// null. If a simple-chat stream is still open, the stream and viewer mode are also ended,
        /// so a cancelled or finished chat does not leave the frame locked.
        /// </summary>
        public void FlushDocument(HwpFrame frame)
        {
            if (frame == null)
                frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null || frame.ActiveView == null)
                return;

            HwpAppView view = frame.ActiveView as HwpAppView;
            HwpEngineWrapper.HwpMarker marker = view.GetNative().GetMarker();
            DummyWidget widget = new DummyWidget(frame);
            HwpAIUtil.AIFlushDocument(widget, true);
            if (lastStreamData.isStream == true && lastStreamData.StramName == "applySimpleChat")
            {
                StreamState(false, widget);
                frame.OnEndViewerFrameMode();
                lastStreamData.isStream = false;
            }
        }

        /// <summary>
        /// Only for the edit popup: hides both AI popups and shows the edit-view button again.
        /// </summary>
        public void HidePopupView(IOfficeAIWidget widget)
        {
            if (widget != null && widget.GetWidgetType() == AIWidgetType.EditPopup)
            {
                Engine.WebViewPopupManager.Hide("AIPopup");
                Engine.WebViewPopupManager.Hide("AIPromptPopup");
                Engine.AIEditViewButtonManager.SetIsHide(false);
            }
        }
        /// <summary>
        /// Flushes the frame, then hides every popup belonging to the application's current frame
        /// window.
        /// </summary>
        public void HidePopupView(HwpFrame frame)
        {
            FlushDocument(frame);
            Engine.WebViewPopupManager.Hide(HwpApp.FrameManager.CurrentFrame.GetNativeImpl() as System.Windows.Window);
        }

        /// <summary>
        /// Flattens message.content into an alternating name/value list and builds a template from
        /// it. Values have line feeds converted and surrounding whitespace trimmed. For example,
        /// {"title":" Hi ","body":"x"} becomes ["title","Hi","body","x"]. A missing content gives
        /// an empty list, and a missing template id gives "".
        /// </summary>
        public void OnTemplate(string args, IOfficeAIWidget widget)
        {
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            JObject content = null;
            string template = "";
            if (json.ContainsKey("message"))
            {
                JObject message = json["message"] as JObject;
                if (message != null)
                {
                    if (message.ContainsKey("content"))
                        content = message["content"] as JObject;
                    if (message.ContainsKey("template"))
                        template = message["template"].ToString();
                }
            }
            List<string> datalist = new List<string>();
            if (content != null)
            {
                foreach (var group in content.Children())
                {
                    var prop = (JProperty)group;
                    var name = prop.Name.ToString();
                    var data = ReplaceChar(prop.Value.ToString());
                    data = data.Trim();
                    datalist.Add(name);
                    datalist.Add(data);
                }
            }

            CreateTemplate(widget, datalist, template);
        }
        /// <summary>
        /// Focus returns to the main view only when the engine reports success and a current frame
        /// exists.
        /// </summary>
        public bool CreateTemplate(IOfficeAIWidget widget, List<string> content, string templateId)
        {

            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            bool result = HwpAIUtil.AICreateTemplate(widget, content, templateId);

            if (result && frame != null)
            {
                frame.SetFocusMainView();
            }

            return result;
        }
        /// <summary>
        /// Fills document fields from message.content. Its property names and values go into two
        /// parallel lists in property order, with line feeds converted. A missing content does
        /// nothing.
        /// </summary>
        public void ApplyField(string args, IOfficeAIWidget widget)
        {
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            JObject content = null;

            if (json.ContainsKey("message"))
            {
                JObject message = json["message"] as JObject;
                if (message != null)
                {
                    if (message.ContainsKey("content"))
                        content = message["content"] as JObject;
                }
            }

            if (content == null)
                return;

            HwpMarker marker = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.ActiveView.GetNative().GetMarker();

            List<string> fields = new List<String>();
            List<string> values = new List<String>();
            foreach (var group in content.Children())
            {
                var prop = (JProperty)group;
                var name = prop.Name.ToString();
                var data = ReplaceChar(prop.Value.ToString());
                fields.Add(name);
                values.Add(data);
            }


            HwpAIUtil.AIApplyField(widget, fields, values, content.Count);
        }
        /// <summary>
        /// Passes message.content as JSON text to the engine to fill an official-document form.
        /// Focus moves to the main view only on success and only if the widget's frame is the
        /// current one.
        /// </summary>
        public void ApplyOfficialDocument(string args, IOfficeAIWidget widget)
        {

            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            JObject content = null;

            if (json.ContainsKey("message"))
            {
                JObject message = json["message"] as JObject;
                if (message != null)
                {
                    if (message.ContainsKey("content"))
                        content = message["content"] as JObject;
                }
            }

            if (content == null)
                return;

            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;
            if (HwpAIUtil.AIApplyFieldDocument(widget, content.ToString()))
            {
                if (frame != null && frame == HwpBaseFrameManager<HwpViewerFrame>.Instance.Current)
                {
                    frame.SetFocusMainView();
                }
            }

        }
        /// <summary>
        /// Replies with true when at least one meta tag exists in the document.
        /// </summary>
        public void ResponseTagExist(string args)
        {
            Dictionary<string, object> MessageDict = new Dictionary<string, object>();
            bool exist = IsMetatagExist();
            MessageDict.Add("type", "ResponseTagExist");
            MessageDict.Add("message", exist);
            SendMessage("ResponseTagExist", MessageDict);
        }
        /// <summary>
        /// Lists the frequently used components of the requested type ("title" or "summary") for
        /// the assistant. Each item with a set becomes {"id", "content":{"type","name","tag"},
        /// "src"}, and the id repeats the name value. The Korean type label is filled only for
        /// those two types, and is empty otherwise.
        /// </summary>
        public void ResponseTemplateStyle(string args, IOfficeAIWidget widget)
        {
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            if (!json.ContainsKey("message"))
                return;

            JObject message = json["message"] as JObject;
            if (message == null)
                return;
            if (!message.ContainsKey("type"))
                return;

            string type = message["type"].ToString();
            string typeName = "";
            // The parameter set is filled by the engine and read back by item index. The numeric
            // ids are engine-defined keys, used as they stand.
            TalretecParameterSet set = new TalretecParameterSet(12395);
            HwpAIUtil.GetFrequentComponents(widget, type, set);

            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            List<object> templates = new List<object>();
            TalretecParameterArray items = set.GetItemArray(28672);
            if (type == "title")
                typeName = "제목";
            else if (type == "summary")
                typeName = "요약";

            if (items != null)
            {
                for (int i = 0; i < items.GetCount(); i++)
                {
                    TalretecParameterSet item = items.GetItemSet(i);
                    Dictionary<string, object> template = new Dictionary<string, object>();
                    if (item != null)
                    {
                        Dictionary<string, object> content = new Dictionary<string, object>();
                        content["type"] = typeName;
                        content["name"] = item.GetString(28673);
                        content["tag"] = item.GetString(28674);
                        template["id"] = item.GetString(28673);
                        template["content"] = content;
                        template["src"] = item.GetString(28679);
                        templates.Add(template);
                    }
                }
            }
            DicArgs.Add("templates", templates);
            SendAIMessage("ResponseTemplateStyle", DicArgs);
        }
        /// <summary>
        /// Same layout as ResponseTemplateStyle but for the user's own templates, and without a
        /// type label. It replies nothing if the request has no message.
        /// </summary>
        public void ResponseUserTemplates(string args, IOfficeAIWidget widget)
        {
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            if (!json.ContainsKey("message"))
                return;

            TalretecParameterSet set = new TalretecParameterSet(12395);
            HwpAIUtil.GetUserTemplate(widget, set);

            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            List<object> templates = new List<object>();
            TalretecParameterArray items = set.GetItemArray(28672);
            if (items != null)
            {
                for (int i = 0; i < items.GetCount(); i++)
                {
                    TalretecParameterSet item = items.GetItemSet(i);
                    Dictionary<string, object> template = new Dictionary<string, object>();
                    if (item != null)
                    {
                        Dictionary<string, object> content = new Dictionary<string, object>();
                        content["name"] = item.GetString(28673);
                        content["tag"] = item.GetString(28674);
                        template["id"] = item.GetString(28673);
                        template["content"] = content;
                        template["src"] = item.GetString(28679);
                        templates.Add(template);
                    }
                }
            }
            DicArgs.Add("templates", templates);
            SendAIMessage("ResponseUserTemplates", DicArgs);
        }
        /// <summary>
        /// The engine returns JSON. Its "items" array is passed through unchanged, with true
        /// selecting bullet styles.
        /// </summary>
        public void ResponseBulletStyleList(string args, IOfficeAIWidget widget)
        {
            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            JObject json = JsonConvert.DeserializeObject(HwpAIUtil.AIGetBulletNumberStyleList(widget, true)) as JObject;
            DicArgs["items"] = json["items"];
            SendAIMessage("ResponseBulletStyleList", DicArgs, widget);
        }
        /// <summary>
        /// Same as ResponseBulletStyleList with false, selecting numbering styles.
        /// </summary>
        public void ResponseNumberingStyleList(string args, IOfficeAIWidget widget)
        {
            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            JObject json = JsonConvert.DeserializeObject(HwpAIUtil.AIGetBulletNumberStyleList(widget, false)) as JObject;
            DicArgs["items"] = json["items"];
            SendAIMessage("ResponseNumberingStyleList", DicArgs, widget);
        }
        /// <summary>
        /// Serves two requests. With bAll the full "prompts" list is returned as
        /// ResponseDocumentPrompts. Otherwise only the "prompt" at the caret is returned as
        /// ResponsePromptPreviewInfo. A null result or a missing key yields "". Whenever the result
        /// holds a "prompt" object, its id is remembered in promptID for OnChatBlockStart.
        /// Otherwise promptID is cleared.
        /// </summary>
        public void ResponseDocumentPrompts(IOfficeAIWidget widget, bool bAll)
        {
            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            JObject json = JsonConvert.DeserializeObject(HwpAIUtil.AIGetPromptList(widget, bAll)) as JObject;
            string key = bAll ? "prompts" : "prompt";
            string type = bAll ? "ResponseDocumentPrompts" : "ResponsePromptPreviewInfo";

            DicArgs[key] = json == null ? (JToken)"" : json.ContainsKey(key) ? json[key] : (JToken)"";
            if (json != null && json.ContainsKey("prompt"))
            {
                JObject prompt = json["prompt"] as JObject;
                promptID = prompt["id"].ToString();
            }
            else
            {
                promptID = "";
            }
            SendAIMessage(type, DicArgs, widget);
        }
        /// <summary>
        /// Replies with the request's requestId and the active document's extension without the
        /// dot. For example, "C:\docs\report.hwpx" gives "hwpx", and an unsaved document gives "".
        /// </summary>
        public void ResponseDocumentInfo(string args, IOfficeAIWidget widget)
        {
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            if (!json.ContainsKey("message"))
                return;

            JObject message = json["message"] as JObject;
            if (message == null)
                return;

            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            string extension = System.IO.Path.GetExtension(HwpAIUtil.GetHwpFrame(widget).GetActiveDocument().GetPathName()).TrimStart('.');
            DicArgs.Add("requestId", message["requestId"]);
            DicArgs.Add("extension", extension);
            SendAIMessage("ResponseDocumentInfo", DicArgs, widget);
        }
        /// <summary>
        /// Streams a simple-chat draft segment by segment. At "data-begin" the segment name picks a
        /// style. The title key gets paragraph and character settings built on clones of the shapes
        /// saved at stream start. The other draft keys get body settings. "data" inserts text, and
        /// "data-end" adds breaks and resets formatting.
        /// </summary>
        public void OnChatStreamApplySimpleChat(string streamtype, string content, IOfficeAIWidget widget)
        {
            switch (streamtype)
            {
                case "data-begin":
                    {
                        HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
                        if (frame == null)
                            return;

                        HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
                        if (content == "초안제목")
                        {
                            // Starts from the paragraph shape saved by OnChatStreamStart, so only
                            // the listed values differ from the caret's original formatting. The
                            // set is then cleared and refilled from the saved character shape
                            // before the character-level change.
                            TalretecParameterSet set = new TalretecParameterSet(521);
                            lastStreamData.ParaSet.Clone(set);
                            set.SetUInt(16391, 6, 3);
                            HwpAIUtil.AIApplyStyle(widget, 1, set);
                            set.RemoveAll(515);
                            lastStreamData.CharSet.Clone(set);
                            set.SetUInt(16426, 6, 1);
                            set.SetInt(16447, 4, 1400);
                            HwpAIUtil.AIApplyStyle(widget, 0, set);
                        }
                        else if (content == "초안서술" || content == "초안서론" || content == "초안본론" || content == "초안결론")
                        {
                            TalretecParameterSet set = new TalretecParameterSet(521);
                            lastStreamData.ParaSet.Clone(set);
                            set.SetUInt(16391, 6, 0);
                            HwpAIUtil.AIApplyStyle(widget, 1, set);
                            set.RemoveAll(515);
                            lastStreamData.CharSet.Clone(set);
                            set.SetInt(16447, 4, 1000);
                            HwpAIUtil.AIApplyStyle(widget, 0, set);
                        }
                        lastStreamData.ContentName = content;
                    }
                    break;
                case "data":
                    InsertStreamText(content, widget);
                    break;
                // After a title, a break is inserted, the saved character and paragraph shapes are
                // reapplied so later text is not formatted as a title, and another break follows.
                // Introduction and body segments end with two breaks. Other segments add nothing.
                case "data-end":
                    if (lastStreamData.ContentName == "초안제목")
                    {
                        InsertStreamText("\r", widget);
                        HwpAIUtil.AIApplyStyle(widget, 0, lastStreamData.CharSet);
                        HwpAIUtil.AIApplyStyle(widget, 1, lastStreamData.ParaSet);
                        InsertStreamText("\r", widget);
                    }
                    else if (lastStreamData.ContentName == "초안서론" || lastStreamData.ContentName == "초안본론")
                    {
                        InsertStreamText("\r\r", widget);
                    }
                    break;
            }
        }
        /// <summary>
        /// Streams into a named field: "data-begin" positions at the field named by content, "data"
        /// inserts text, and "data-end" converts the inserted markdown.
        /// </summary>
        public void OnChatStreamApplyField(string streamtype, string content, IOfficeAIWidget widget)
        {
            switch (streamtype)
            {
                case "data-begin":
                    lastStreamData.ContentName = content;
                    HwpAIUtil.AIApplyField(widget, content, "");
                    break;
                case "data":
                    InsertStreamText(content, widget);
                    break;
                case "data-end":
                    ApplyMarkdown(widget, false);
                    break;
            }
        }
        /// <summary>
        /// Ignored unless OnChatStreamStart has opened a stream. The stream name is stored before
        /// dispatch, so FlushDocument and OnChatStreamEnd can tell which kind of stream is running.
        /// Names other than the two shown only update that record.
        /// </summary>
        public void OnChatStream(string args, IOfficeAIWidget widget)
        {
            if (!lastStreamData.isStream)
                return;

            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            if (!json.ContainsKey("message"))
                return;

            JObject message = json["message"] as JObject;
            if (message == null)
                return;
            if (!message.ContainsKey("name"))
                return;

            lastStreamData.StramName = message["name"].ToString();
            switch (message["name"].ToString())
            {
                case "ApplyField":
                    if (message.ContainsKey("streamType") && message.ContainsKey("content"))
                        OnChatStreamApplyField(message["streamType"].ToString(), message["content"].ToString(), widget);
                    break;
                case "applySimpleChat":
                    if (message.ContainsKey("streamType") && message.ContainsKey("content"))
                        OnChatStreamApplySimpleChat(message["streamType"].ToString(), message["content"].ToString(), widget);
                    break;
            }
        }
        /// <summary>
        /// Any status other than "writing" or "sending" means the chat is no longer producing
        /// output, so pending AI changes are flushed into the document.
        /// </summary>
        public override string ResponseSimpleChatStatus(string args, IOfficeAIWidget widget)
        {
            string status = base.ResponseSimpleChatStatus(args, widget);
            if (status != "writing" && status != "sending")
            {
                FlushDocument(HwpAIUtil.GetHwpFrame(widget));
            }
            return status;
        }
        /// <summary>
        /// Opens a stream. The flag is set before the frame check, so OnChatStream accepts data
        /// even if no frame is found. The caret's character and paragraph shapes are saved for
        /// later styling and reset. The frame enters viewer mode and the edit-view button is hidden
        /// while text streams in.
        /// </summary>
        public void OnChatStreamStart(string args, IOfficeAIWidget widget)
        {
            lastStreamData.isStream = true;
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;

            HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
            lastStreamData.CharSet = marker.GetCharShapeProperties();
            lastStreamData.ParaSet = marker.GetParaShapeProperties();
            frame.OnStartViewerFrameMode();
            (frame.ActiveView as HwpAppView).SetAIEditViewButtonIsHide(true);
            StreamState(true, widget);
        }
        /// <summary>
        /// Closes the stream opened by OnChatStreamStart. It ends the engine stream state, commits
        /// field output for ApplyField streams, converts markdown for popups, and leaves viewer
        /// mode. It then moves the AI popup to its new caret position, clamped so it is not left of
        /// or above the view. For example, point (80, 40) with view origin (100, 30) moves to (100,
        /// 40).
        /// </summary>
        public void OnChatStreamEnd(string args, IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;

            StreamState(false, widget);
            if (lastStreamData.StramName == "ApplyField")
            {
                HwpAIUtil.AIApplyToDocument(widget, true, false);
            }
            if (widget is OfficeAIPopup)
            {
                ApplyMarkdown(widget, true);
            }
            frame.OnEndViewerFrameMode();
            lastStreamData.isStream = false;

            System.Windows.Point p = GetPopupPoint(widget);
            if (CoordinateUtil.IsPointOnMonitors(p))
            {
                Rect wrect = GetFrameViewRect(widget);
                if (p.X < wrect.X)
                    p.X = wrect.X;
                if (p.Y < wrect.Y)
                    p.Y = wrect.Y;
                Engine.WebViewPopupManager.Move("AIPopup", p.X, p.Y);
            }
        }
        /// <summary>
        /// Passes the raw args to the engine, which applies list formatting to the current chat
        /// block.
        /// </summary>
        public void OnChatBlockFormat(string args, IOfficeAIWidget widget)
        {
            HwpAIUtil.AIApplyListStyle(widget, args);
        }
        /// <summary>
        /// Timer callback from ResponseFilePath. It runs on a thread-pool thread, so the reply is
        /// marshalled back to the WPF dispatcher. The state tuple carries the reply dictionary and
        /// the widget, and the shared timer is disposed and cleared.
        /// </summary>
        public void CancelCallBack(object obj)
        {
            (Dictionary<string, object>, object) state = ((Dictionary<string, object>, object))obj;
            Dictionary<string, object> DicArgs = state.Item1;
            IOfficeAIWidget widget = state.Item2 as IOfficeAIWidget;
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                SendAIMessage("ResponseFilePath", DicArgs, widget);
            }));
            timer.Dispose();
            timer = null;
        }
        /// <summary>
        /// Shows a file dialog suited to the requested type and replies with the chosen files'
        /// paths, sizes and hash-based docIds. Cell-data imports use the cell dialog. Other types
        /// pick a filter by type, falling back to all files, and start in the folder last used for
        /// that type or the HWP work folder. Only the file-extraction type allows multiple
        /// selection.
        /// </summary>
        public void ResponseFilePath(string args, IOfficeAIWidget widget)
        {
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            string filter = "";
            string type = "";
            string folder = "";
            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            List<Dictionary<string, object>> files = new List<Dictionary<string, object>>();
            List<string> paths = new List<string>();

            if (json.ContainsKey("message"))
            {
                JObject message = json["message"] as JObject;
                if (message.ContainsKey("type"))
                    type = message["type"].ToString();
                else if (message.ContainsKey("allowedExtensions"))
                    type = "allowedExtensions";

                if (type == "ImportCellData")
                {
                    TalretecParameterSet set = new TalretecParameterSet(789);
                    if (new HwpCellFileDlg().ShowFileDialog(ref set, Engine, HwpEngineSiteCli.GetInstance().GetActiveView().GetWindowHandle()))
                    {
                        paths.Add(set.GetString(16384));
                    }
                    set.Dispose();
                }
                else
                {
                    if (type == "DramezaAIFileExtraction")
                        filter = Engine.StringManager.GetString("IDS_FILTER_FILE_EXTRACTION");
                    else if (type == "DramezaAIFileInformation")
                        filter = Engine.StringManager.GetString("IDS_FILTER_FILE_INFORMATION");
                    else if (type == "ImportImage")
                        filter = Engine.StringManager.GetString("IDS_FILTER_IMPORT_WEBIMAGE");
                    else if (type == "ImportVoice")
                        filter = Engine.StringManager.GetString("IDS_FILTER_IMPORT_VOICE");
                    else if (type == "UserTemplate")
                        filter = Engine.StringManager.GetString("IDS_FILTER_USER_TEMPLATE");
                    else if (type == "allowedExtensions")
                        filter = Engine.StringManager.GetString("IDS_FILTER_NAME_SAVE_HWTX");

                    if (filter == "")
                        filter = Engine.StringManager.GetString("IDS_OPEN_FILTER_DESC_ALLFILES");

                    if (lastFolderMap.ContainsKey(type))
                        folder = lastFolderMap[type];
                    else
                        HwpNativeUtilFuncCaller.GetHwpWorkFolder(ref folder);

                    ExplorerStyleFileDlg dlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, "", filter);
                    dlg.SetFolder(folder);
                    if (type == "DramezaAIFileExtraction")
                        dlg.SetAllowMultiSelect(true);

                    HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                    if (dlg.ShowDialog(frame.GetWindowHandle()))
                    {
                        for (int i = 0; i < dlg.GetPathCount(); i++)
                        {
                            paths.Add(dlg.GetPathName(i));
                        }
                    }
                    // The folder is remembered even when the dialog is cancelled.
                    lastFolderMap[type] = dlg.GetFolder();
                }
            }

            foreach (string path in paths)
            {
                Dictionary<string, object> fileInfo = new Dictionary<string, object>();
                // A file whose size cannot be read triggers a warning box and is still listed,
                // without "path" or "size" but with its docId.
                try
                {
                    FileInfo info = new FileInfo(path);
                    fileInfo.Add("path", path);
                    fileInfo.Add("size", info.Length);
                }
                catch
                {
                    Talretec.Controls.MessageBox.Show(HwpApp.ControlEngine, HwpApp.StringManager.GetString("IDS_DramezaAIFileErrorMessage"), "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);
                }
                // The docId comes from the path hash plus the file's creation time, so it matches
                // what MakeHashCode() later gives the same file once opened.
                fileInfo["docId"] = MakeHashCode(path);
                files.Add(fileInfo);
            }
            DicArgs.Add("files", files);

            (Dictionary<string, object>, object) state = (DicArgs, widget);
            // The reply is delayed by 100 ms through a one-shot timer (period -1) instead of being
            // sent at once.
            timer = new System.Threading.Timer(CancelCallBack, state, 100, -1);
        }
        /// <summary>
        /// Sends a file as a data URL, whole or in chunks. Only images (jpg, jpeg, png, bmp, gif)
        /// are encoded. wav and mp3 are accepted but send an empty string. Any other extension, no
        /// extension or no path sends nothing.
        /// </summary>
        public void ResponseBase64Encoding(bool ischunk, string args, IOfficeAIWidget widget)
        {
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            string path = "";
            string data = "";

            if (json.ContainsKey("message"))
            {
                JObject message = json["message"] as JObject;
                if (message.ContainsKey("path"))
                    path = message["path"].ToString();
            }
            if (path == "")
                return;

            int pos = path.LastIndexOf('.');
            if (pos == -1)
                return;

            // The extension is whatever follows the last dot, lower-cased, so "Photo.JPG" becomes
            // "jpg".
            string extension = path.Substring(pos + 1).ToLower();
            switch (extension)
            {
                case "jpg":
                case "jpeg":
                case "png":
                case "bmp":
                case "gif":
                    data = HwpAIUtil.GetImageDataURL(widget, path);
                    break;
                case "wav":
                case "mp3":
                    break;
                default:
                    return;
            }

            // Chunk count is (length + 1) / LIMITSIZE + 1 in integer division. For 2,500,000
            // characters that is 2,500,001 / 1,024,000 + 1 = 3 chunks of 1,024,000, 1,024,000 and
            // 452,000, with index 0, 1 and 2. Empty data gives one empty chunk. The same
            // dictionary is reused and overwritten for each message.
            if (ischunk)
            {
                pos = 0;
                int chunkCount = (data.Length + 1) / LIMITSIZE + 1;
                string chunk;
                Dictionary<string, object> DicArgs = new Dictionary<string, object>();
                for (int i = 0; i < chunkCount; i++)
                {
                    if (i == chunkCount - 1)
                        chunk = data.Substring(pos, data.Length - pos);
                    else
                        chunk = data.Substring(pos, LIMITSIZE);

                    DicArgs["chunk"] = chunk;
                    DicArgs["index"] = pos / LIMITSIZE;
                    DicArgs["chunkCount"] = chunkCount;
                    SendAIMessage("ResponseBase64EncodingChunk", DicArgs, widget);
                    pos += LIMITSIZE;
                }
                return;
            }
            SendAIMessage("ResponseBase64Encoding", data, widget);
        }
        /// <summary>
        /// Opens a file in a new AI viewer frame. Without a path a dialog is shown, and cancelling
        /// sends FailFileExtraction. ResponseOpenFile is sent before the duplicate check. If any
        /// tab in any frame already has that path (case- and culture-sensitive CompareTo),
        /// FailFileExtraction follows and nothing opens.
        /// </summary>
        public void ResponseOpenFile(string args)
        {
            JObject json = JsonConvert.DeserializeObject(args) as JObject;
            string filepath = "";

            if (json.ContainsKey("message"))
            {
                JObject message = json["message"] as JObject;
                if (message != null && message.ContainsKey("path"))
                    filepath = message["path"].ToString();
            }

            if (filepath.Length == 0)
            {
                string filter = Engine.StringManager.GetString("IDS_FILTER_FILE_EXTRACTION");
                ExplorerStyleFileDlg dlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, "", filter);
                HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                if (dlg.ShowDialog(frame.GetWindowHandle()))
                {
                    filepath = dlg.GetPathName(0);
                }
                else
                {
                    SendAIMessage("FailFileExtraction", "");
                    return;
                }
            }

            SendAIMessage("ResponseOpenFile", "");

            for (int i = 0; i < HwpBaseFrameManager<HwpViewerFrame>.Instance.Count; i++)
            {
                HwpFrame openedFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);
                if (openedFrame == null)
                    continue;

                for (int j = 0; j < openedFrame.GetTabCount(); j++)
                {
                    HwpAppDocProxy doc = openedFrame.GetFrameAppDoc(j);
                    if (doc == null)
                        continue;

                    if (filepath.CompareTo(doc.GetPathName()) == 0)
                    {
                        SendAIMessage("FailFileExtraction", "");
                        return;
                    }
                }
            }

            // The new frame is created later on the current frame's dispatcher. The app name and
            // chat-start flag switch to the viewer variant before opening, which ResponseInit then
            // reports. A failed open sends FailFileExtraction.
            HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameWindow.GetNativeImpl().Dispatcher.BeginInvoke(new Action(() =>
            {
                HwpFrame newFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.CreateFrame(true, true);
                if (newFrame != null)
                {
                    App = "assistanthwpview";
                    AppChatStart = true;
                    if (!newFrame.OpenAIDocument(filepath, 1))
                    {
                        SendAIMessage("FailFileExtraction", "");
                    }
                }
            }));
        }
        /// <summary>
        /// Applies draft formatting at the caret from fresh copies of its current shapes. The title
        /// key gets the title settings. Every other name, including unknown ones, gets the body
        /// settings.
        /// </summary>
        private void SetTextStyle(IOfficeAIWidget widget, string contentname)
        {
            HwpMarker marker = HwpAIUtil.GetHwpFrame(widget).ActiveView.GetNative().GetMarker();
            if (contentname == "초안제목")
            {
                TalretecParameterSet titleParaSet = marker.GetParaShapeProperties();
                titleParaSet.SetUInt(16391, 6, 3);
                HwpAIUtil.AIApplyStyle(widget, 1, titleParaSet);
                TalretecParameterSet titleCharSet = marker.GetCharShapeProperties();
                titleCharSet.SetUInt(16426, 6, 1);
                titleCharSet.SetInt(16447, 4, 1400);
                HwpAIUtil.AIApplyStyle(widget, 0, titleCharSet);
                return;
            }

            TalretecParameterSet paraSet = marker.GetParaShapeProperties();
            paraSet.SetUInt(16391, 6, 0);
            HwpAIUtil.AIApplyStyle(widget, 1, paraSet);
            TalretecParameterSet charSet = marker.GetCharShapeProperties();
            charSet.SetUInt(16426, 6, 0);
            charSet.SetInt(16447, 4, 1000);
            HwpAIUtil.AIApplyStyle(widget, 0, charSet);
        }
        /// <summary>
        /// Inserts a structured draft whose content is a JSON dictionary of Korean section keys.
        /// The type chooses the section order: "describe", "3depth", "list" or "draft-report". Each
        /// known type returns true after inserting the sections it finds. Unknown types, and any
        /// exception while inserting, fall through to InsertHtml with an empty string.
        /// </summary>
        public bool InsertDraftText(string content, string type, bool simpleChat, IOfficeAIWidget widget)
        {
            Dictionary<string, string> dataList = JsonUtil.CreateDicByText(content);
            string html = "";
            bool isFirst = true;
            try
            {
                switch (type)
                {
                    case "describe":
                        if (dataList.ContainsKey("초안제목") || dataList.ContainsKey("보도자료제목"))
                        {
                            SetTextStyle(widget, "초안제목");
                            if (dataList.ContainsKey("초안제목"))
                                InsertStreamTextEx(dataList["초안제목"], true, false, false, widget);
                            else if (dataList.ContainsKey("보도자료제목"))
                                InsertStreamTextEx(dataList["보도자료제목"], true, false, false, widget);
                            isFirst = false;
                        }
                        if (dataList.ContainsKey("보도자료요약박스"))
                        {
                            // Between sections a break is inserted, the next style is set, then
                            // another break. This separates sections without the new style
                            // changing the previous paragraph.
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);
                            SetTextStyle(widget, "초안서술");
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);
                            InsertStreamTextEx(dataList["보도자료요약박스"], true, false, true, widget);
                        }
                        if (dataList.ContainsKey("초안서술") || dataList.ContainsKey("보도자료본문"))
                        {
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);
                            SetTextStyle(widget, "초안서술");
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);
                            if (dataList.ContainsKey("초안서술"))
                                InsertStreamTextEx(dataList["초안서술"], true, false, true, widget);
                            else if (dataList.ContainsKey("보도자료본문"))
                                InsertStreamTextEx(dataList["보도자료본문"], true, false, false, widget);
                        }
                        return true;

                    case "3depth":
                        if (dataList.ContainsKey("초안제목"))
                        {
                            SetTextStyle(widget, "초안제목");
                            InsertStreamTextEx(dataList["초안제목"], true, false, false, widget);
                            isFirst = false;
                        }
                        if (dataList.ContainsKey("초안서론"))
                        {
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);
                            SetTextStyle(widget, "초안서론");
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);
                            // Each 3depth section after the introduction is prefixed with its
                            // Korean label. The body and conclusion sections keep the
                            // introduction's style and are separated by two breaks.
                            InsertStreamTextEx("서론: ", true, false, false, widget);
                            InsertStreamTextEx(dataList["초안서론"], true, false, true, widget);
                            isFirst = false;
                        }
                        if (dataList.ContainsKey("초안본론"))
                        {
                            if (!isFirst)
                                InsertStreamTextEx("\n\n", true, false, false, widget);
                            InsertStreamTextEx("본론: ", true, false, false, widget);
                            InsertStreamTextEx(dataList["초안본론"], true, false, true, widget);
                            isFirst = false;
                        }
                        if (dataList.ContainsKey("초안결론"))
                        {
                            if (!isFirst)
                                InsertStreamTextEx("\n\n", true, false, false, widget);
                            InsertStreamTextEx("결론: ", true, false, false, widget);
                            InsertStreamTextEx(dataList["초안결론"], true, false, true, widget);
                        }
                        return true;

                    case "list":
                        if (dataList.ContainsKey("초안제목"))
                        {
                            SetTextStyle(widget, "초안제목");
                            InsertStreamTextEx(dataList["초안제목"], true, false, false, widget);
                            isFirst = false;
                        }
                        if (dataList.ContainsKey("초안목록"))
                        {
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);
                            SetTextStyle(widget, "초안목록");
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);

                            // Each line of the list section becomes its own paragraph with a
                            // bullet chosen from its leading dashes.
                            List<string> lines = dataList["초안목록"].Split('\n').ToList();
                            HwpMarker marker = HwpAIUtil.GetHwpFrame(widget).ActiveView.GetNative().GetMarker();
                            int index = 0;
                            int lastIndex = lines.Count - 1;
                            foreach (string line in lines)
                            {
                                string text = "";
                                TalretecParameterSet paraSet = marker.GetParaShapeProperties();
                                TalretecParameterSet bulletSet = paraSet.ItemExist(24578) ? paraSet.GetItemSet(24578) : new TalretecParameterSet(542);
                                // The indented "  -" test must come first, because such lines also
                                // contain "-". For example, "  - B" gets the indented bullet, "-
                                // A" the top-level one, and an empty line has its bullet settings
                                // reset.
                                if (line.Contains("  -"))
                                {
                                    text = line.Replace("  - ", "");
                                    paraSet.SetUInt(16402, 6, 3);
                                    paraSet.SetUInt(16384, 6, 2000);
                                    bulletSet.SetInt(16387, 5, 50);
                                    bulletSet.SetUInt(16392, 7, 8728);
                                    paraSet.SetItemSet(24578, bulletSet);
                                }
                                else if (line.Contains("-"))
                                {
                                    text = line.Replace("- ", "");
                                    paraSet.SetUInt(16402, 6, 3);
                                    paraSet.SetUInt(16384, 6, 0);
                                    bulletSet.SetInt(16387, 5, 50);
                                    bulletSet.SetUInt(16392, 7, 9633);
                                    paraSet.SetItemSet(24578, bulletSet);
                                }
                                else if (string.IsNullOrEmpty(line))
                                {
                                    paraSet.SetUInt(16402, 6, 0);
                                    paraSet.SetUInt(16384, 6, 0);
                                }
                                // Every line but the last ends with a break, so the list adds no
                                // trailing empty paragraph.
                                if (index != lastIndex)
                                    text += "\n";
                                HwpAIUtil.AIApplyStyle(widget, 1, paraSet);
                                InsertStreamTextEx(text, true, false, true, widget);
                                index++;
                            }
                        }
                        return true;

                    case "draft-report":
                        if (dataList.ContainsKey("초안제목"))
                        {
                            SetTextStyle(widget, "초안제목");
                            InsertStreamTextEx(dataList["초안제목"], true, false, false, widget);
                            isFirst = false;
                        }
                        if (dataList.ContainsKey("초안내용"))
                        {
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);
                            SetTextStyle(widget, "초안내용");
                            if (!isFirst)
                                InsertStreamTextEx("\n", true, false, false, widget);
                            InsertStreamTextEx(dataList["초안내용"], true, false, true, widget);
                        }
                        return true;
                }
            }
            catch
            {
            }
            return InsertHtml(html, false, false, simpleChat, widget);
        }
        /// <summary>
        /// Runs script content through the engine. It always returns true, and the engine's error
        /// text comes back through errorReason.
        /// </summary>
        public bool ScriptRun(IOfficeAIWidget widget, string contents, out string errorReason)
        {
            errorReason = HwpAIUtil.AIRunScript(widget, contents);
            return true;
        }
        /// <summary>
        /// Returns false for commands that are valid without a "content" field. OnCommand rejects
        /// every other command that arrives without content.
        /// </summary>
        protected bool CheckRecommandContent(string command)
        {
            switch (command)
            {
                case "onProofreadStart":
                case "onProofreadEnd":
                case "applySimpleChat":
                case "CreateUserTemplate":
                case "EditUserTemplate":
                case "DeleteUserTemplate":
                case "downloadUserTemplate":
                case "ApplyUserTemplate":
                case "openDocument":
                case "searchDocument":
                case "getSelectionImageChunk":
                case "saveDocument":
                case "addPrompt":
                case "updatePrompt":
                case "deletePrompt":
                    return false;
                default:
                    return true;
            }
        }
        /// <summary>
        /// Executes a named assistant command and replies with ResponseCommand {name, succeed, plus
        /// per-command fields}. Commands the base class handles stop here. Commands lacking a
        /// required content fail immediately. A read-only document gets a reply without name or
        /// succeed, and nothing runs. On success, focus returns to the main view unless the command
        /// was a simple-chat insert or the frame is no longer current.
        /// </summary>
        public void OnCommand(string args, IOfficeAIWidget widget)
        {
            // The message value is JSON text, parsed a second time into a string dictionary.
            // Missing "name" throws.
            Dictionary<string, string> dataList = JsonUtil.CreateDicByText(JsonUtil.CreateDicByText(args)["message"]);
            string name = dataList["name"];
            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            bool setFocus = true;

            if (CheckCommonCommand(name))
                return;

            if (!dataList.ContainsKey("content") && CheckRecommandContent(name))
            {
                HidePopupView(widget);
                DicArgs.Add("name", name);
                DicArgs.Add("succeed", false);
                SendAIMessage("ResponseCommand", DicArgs, widget);
                return;
            }

            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;

            if (HwpFrameUtil.IsReadOnly(frame.GetActiveDocument()))
            {
                SendAIMessage("ResponseCommand", DicArgs, widget);
                return;
            }

            bool result = false;
            switch (name)
            {
                // Replaces the selection. On success the popups are closed through the frame
                // overload, which also flushes the document.
                case "replaceText":
                    result = InsertStreamTextEx(dataList["content"], true, false, false, widget);
                    if (result)
                        HidePopupView(frame);
                    break;
                case "insertTextNext":
                    result = InsertStreamTextEx(dataList["content"], false, false, false, widget);
                    break;
                // Runs an editor action by name. For cell-data import a parameter set is prepared
                // and given the supplied path, if any. ExecuteAction disposes that set.
                case "executeActionByName":
                    {
                        TalretecParameterSet set = null;
                        string action = dataList["content"];
                        string path = dataList.ContainsKey("path") ? dataList["path"] : "";
                        if (action == "ImportCellData")
                        {
                            set = new TalretecParameterSet(789);
                            if (path.Length != 0)
                                set.SetString(16384, path);
                        }
                        result = ExecuteAction(action, set);
                        DicArgs.Add("content", action);
                    }
                    break;
                case "insertTable":
                    result = InsertHtml(dataList["content"], true, true, false, widget);
                    break;
                case "insertHtml":
                    result = InsertHtml(dataList["content"], false, true, false, widget);
                    break;
                case "toast":
                    {
                        string message = dataList["content"];
                        if (message.Length > 0)
                        {
                            HidePopupView(widget);
                            Engine.Framework.Toast(message);
                            result = true;
                        }
                    }
                    break;
                case "insertStyle":
                    if (frame != null)
                        result = HwpAIUtil.ApplyFrequentComponent(widget, dataList["type"], dataList["id"], dataList["content"]);
                    DicArgs.Add("type", dataList["type"]);
                    break;
                case "insertDraftText":
                    result = InsertDraftText(dataList["content"], dataList["type"], false, widget);
                    if (result)
                        HidePopupView(widget);
                    break;
                // Dispatches on "action". cancel, confirm and append commit or discard the AI
                // preview with different flags and close the popup. An insert without type or
                // content only converts markdown and repositions the popup. Any other request
                // inserts draft or plain text.
                case "applySimpleChat":
                    {
                        if (dataList["action"] == "cancel")
                        {
                            result = HwpAIUtil.AIApplyToDocument(widget, false, false);
                            HidePopupView(widget);
                            break;
                        }
                        if (dataList["action"] == "confirm")
                        {
                            result = HwpAIUtil.AIApplyToDocument(widget, true, true);
                            HidePopupView(widget);
                            break;
                        }
                        if (dataList["action"] == "append")
                        {
                            result = HwpAIUtil.AIApplyToDocument(widget, false, true);
                            HidePopupView(widget);
                            break;
                        }
                        if (dataList["action"] == "insert" && !dataList.ContainsKey("type") && !dataList.ContainsKey("content"))
                        {
                            result = ApplyMarkdown(widget, false);
                            System.Windows.Point point = GetPopupPoint(widget);
                            if (CoordinateUtil.IsPointOnMonitors(point))
                            {
                                Rect viewRect = GetFrameViewRect(widget);
                                // The popup is moved only if the new caret point lies strictly
                                // inside the view rectangle. Otherwise it stays where it is.
                                if (point.X > viewRect.X && point.Y > viewRect.Y && point.X < viewRect.X + viewRect.Width && point.Y < viewRect.Y + viewRect.Height)
                                    Engine.WebViewPopupManager.Move("AIPopup", point.X, point.Y);
                            }
                            break;
                        }

                        if (dataList.ContainsKey("type") && dataList["type"] != "")
                            result = InsertDraftText(dataList["content"], dataList["type"], true, widget);
                        else
                            result = InsertStreamTextEx(dataList["content"], true, true, false, widget);

                        System.Windows.Point p = GetPopupPoint(widget);
                        if (CoordinateUtil.IsPointOnMonitors(p))
                        {
                            Rect wrect = GetFrameViewRect(widget);
                            if (p.X > wrect.X && p.Y > wrect.Y && p.X < wrect.X + wrect.Width && p.Y < wrect.Y + wrect.Height)
                                Engine.WebViewPopupManager.Move("AIPopup", p.X, p.Y);
                        }
                        // Keeps focus in the popup, since the chat continues after a simple-chat
                        // insert.
                        setFocus = false;
                    }
                    break;
                case "executeJScript":
                    {
                        string errorMsg;
                        result = ScriptRun(widget, dataList["content"], out errorMsg);
                        DicArgs.Add("errorMsg", errorMsg);
                    }
                    break;
                case "proofreadData":
                    result = ProofreadCheck(widget, dataList["content"]);
                    break;
                case "proofread":
                    result = ProofreadApply(widget, dataList["content"]);
                    break;
                case "onProofreadStart":
                    result = ProofreadStart(widget);
                    break;
                case "onProofreadEnd":
                    result = ProofreadEnd(widget);
                    break;
                case "insertImage":
                    result = HwpAIUtil.AIInsertPicture(widget, dataList["content"]);
                    break;
                case "CreateUserTemplate":
                    result = HwpAIUtil.AddUserTemplate(widget, dataList["document"], dataList.ContainsKey("tag") ? dataList["tag"] : "", dataList.ContainsKey("path") ? dataList["path"] : "");
                    if (dataList.ContainsKey("requestId"))
                        DicArgs.Add("requestId", dataList["requestId"]);
                    break;
                case "DeleteUserTemplate":
                    {
                        // The engine returns JSON, and its per-template "results" are passed back
                        // to the assistant as they are.
                        JObject json = JsonConvert.DeserializeObject(HwpAIUtil.DeleteUserTemplate(widget, dataList["ids"])) as JObject;
                        DicArgs["results"] = json["results"];
                        foreach (object value in DicArgs.Values)
                        {
                            JObject item = value as JObject;
                            if (item != null)
                            {
                                JToken succeed = item["succeed"];
                                if (succeed != null && !succeed.Value<bool>())
                                    result = false;
                            }
                        }
                        result = true;
                    }
                    break;
                case "EditUserTemplate":
                    result = HwpAIUtil.ModifyUserTemplate(widget, dataList["id"], dataList["document"], dataList["tag"]);
                    break;
                case "ApplyUserTemplate":
                    result = HwpAIUtil.OpenUserTemplate(widget, dataList["ids"]);
                    break;
                case "downloadUserTemplate":
                    result = HwpAIUtil.DownloadUserTemplate(widget, dataList["ids"]);
                    break;
                case "openDocument":
                    // A .pdf path without quote characters opens in the bundled PDF viewer, if
                    // present next to the executable, with the path quoted. Otherwise the document
                    // opens in this frame, with an extra flag while an intelligent-document run is
                    // in progress.
                    if (dataList["path"].Contains(".pdf") && !dataList["path"].Contains("\"") && new FileInfo(PathManager.ExeDir + "Hpdf.exe").Exists)
                    {
                        NativeMethods.ShellExecute(new IntPtr(0), "open", "Hpdf.exe", "\"" + dataList["path"] + "\"", PathManager.ExeDir, ShowCommands.SW_SHOW);
                        result = true;
                        break;
                    }
                    if (IsRunningIntelligentDoc)
                    {
                        result = frame.OpenDocument(dataList["path"], 0, 0x400000);
                        break;
                    }
                    result = frame.OpenDocument(dataList["path"], 0, 0);
                    break;
                case "searchDocument":
                    {
                        // The search uses the whole message JSON, not the content field.
                        // Unparsable results report "Undefined error". An errorMsg from the engine
                        // becomes a failure with empty documents.
                        JObject json = JsonConvert.DeserializeObject(args) as JObject;
                        string searchResult = "";
                        if (json.ContainsKey("message"))
                            searchResult = HwpAIUtil.AIDocumentSearch(widget, json["message"].ToString());

                        JObject resultJson = JsonConvert.DeserializeObject(searchResult) as JObject;
                        if (resultJson != null)
                        {
                            if (resultJson.ContainsKey("errorMsg"))
                            {
                                DicArgs.Add("errorMsg", resultJson["errorMsg"]);
                                DicArgs.Add("documents", "");
                                result = false;
                            }
                            else
                            {
                                DicArgs.Add("errorMsg", "");
                                DicArgs.Add("documents", resultJson["documents"]);
                                result = true;
                            }
                        }
                        else
                        {
                            DicArgs.Add("errorMsg", "Undefined error");
                            DicArgs.Add("documents", "");
                            result = false;
                        }
                    }
                    break;
                case "saveDocument":
                    {
                        // Unsaved documents and any extension other than hwtx go through Save As
                        // with a flag. hwtx files are saved with an engine action id.
                        string path = frame.GetActiveDocument().GetPathName();
                        string extension = System.IO.Path.GetExtension(path).TrimStart('.');
                        if (string.IsNullOrWhiteSpace(path) || extension != "hwtx")
                            result = frame.SaveAsDocument(0x200000, null, null);
                        else
                            result = frame.DoAction(53465);
                    }
                    break;
                case "addPrompt":
                    {
                        result = HwpAIUtil.AIAddPrompt(widget, dataList["prompt"]);
                        JObject prompt = JsonConvert.DeserializeObject(dataList["prompt"]) as JObject;
                        DicArgs.Add("prompt", prompt);
                    }
                    break;
                case "updatePrompt":
                    result = HwpAIUtil.AIUpdatePrompt(widget, dataList["prompt"]);
                    // Tells the workspace that the prompt list has changed, so it reloads it.
                    SendAIMessage("OnDocumentPromptsChanged", "", OfficeAIWorkspace);
                    break;
                case "deletePrompt":
                    result = HwpAIUtil.AIDeletePrompt(widget, dataList["id"]);
                    HidePopupView(widget);
                    break;
            }

            // Image chunks use the same size and count formula as ResponseBase64Encoding, but each
            // chunk is a full ResponseCommand with name and succeed true. No image gives a single
            // failure reply with errorType "unsupported".
            if (name == "getSelectionImageChunk")
            {
                string image = HwpAIUtil.GetSelectedImage(widget);
                if (string.IsNullOrWhiteSpace(image))
                {
                    DicArgs.Add("errorType", "unsupported");
                    DicArgs.Add("name", name);
                    DicArgs.Add("succeed", false);
                    SendAIMessage("ResponseCommand", DicArgs, widget);
                    return;
                }

                int pos = 0;
                int chunkCount = (image.Length + 1) / LIMITSIZE + 1;
                string chunk;
                for (int i = 0; i < chunkCount; i++)
                {
                    if (i == chunkCount - 1)
                        chunk = image.Substring(pos, image.Length - pos);
                    else
                        chunk = image.Substring(pos, LIMITSIZE);

                    Dictionary<string, object> chunkArgs = new Dictionary<string, object>();
                    chunkArgs["chunk"] = chunk;
                    chunkArgs["index"] = pos / LIMITSIZE;
                    chunkArgs["chunkCount"] = chunkCount;
                    chunkArgs.Add("name", name);
                    chunkArgs.Add("succeed", true);
                    SendAIMessage("ResponseCommand", chunkArgs, widget);
                    pos += LIMITSIZE;
                }
            }
            else
            {
                DicArgs.Add("name", name);
                DicArgs.Add("succeed", result);
                SendAIMessage("ResponseCommand", DicArgs, widget);
            }

            if (result && setFocus && frame != null && frame == HwpBaseFrameManager<HwpViewerFrame>.Instance.Current)
            {
                frame.SetFocusMainView();
            }
        }
        /// <summary>
        /// Enters proofreading only once: the widget's frame goes into viewer mode, is remembered
        /// in lastFrame, and has its wrong-word context prepared. Returns false if a session is
        /// already active.
        /// </summary>
        public bool ProofreadStart(IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            bool result = false;
            if (!IsWordCorrectMode)
            {
                frame.OnStartViewerFrameMode();
                IsWordCorrectMode = true;
                lastFrame = frame;
                HwpAIUtil.AIPrepareWrongContext(widget, true, false);
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Starts a session if needed, releases the context on the previously remembered frame,
        /// prepares it on the widget's frame, then checks the content there. This lets checks move
        /// between frames without leaving stale context.
        /// </summary>
        public bool ProofreadCheck(IOfficeAIWidget widget, string content)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (!IsWordCorrectMode)
            {
                ProofreadStart(widget);
            }
            HwpAIUtil.AIPrepareWrongContext(new DummyWidget(lastFrame), false, false);
            lastFrame = frame;
            HwpAIUtil.AIPrepareWrongContext(widget, true, false);
            return HwpAIUtil.AICheckWrongContext(widget, content);
        }
        /// <summary>
        /// Applies the corrections only during an active session. The final release passes true,
        /// which differs from the other releases. lastFrame is cleared, but IsWordCorrectMode stays
        /// set until ProofreadEnd.
        /// </summary>
        public bool ProofreadApply(IOfficeAIWidget widget, string content)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            bool result = false;
            if (IsWordCorrectMode)
            {
                HwpAIUtil.AICheckWrongContext(widget, content);
                result = HwpAIUtil.AIApplyWrongContext(widget, true);
                HwpAIUtil.AIPrepareWrongContext(new DummyWidget(lastFrame), false, true);
                lastFrame = null;
            }
            return result;
        }
        /// <summary>
        /// Releases the remembered frame's context and leaves viewer mode on the widget's frame. It
        /// always returns true, even when no session was active.
        /// </summary>
        public bool ProofreadEnd(IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (IsWordCorrectMode)
            {
                HwpAIUtil.AIPrepareWrongContext(new DummyWidget(lastFrame), false, false);
                frame.OnEndViewerFrameMode();
                IsWordCorrectMode = false;
                lastFrame = null;
            }
            return true;
        }
        /// <summary>
        /// Runs an editor action by name in stages: load defaults, show its dialog, execute. Each
        /// stage runs only if the previous one succeeded, and the dialog must return 1. When the
        /// action takes parameters and no set is given, one is created for it. The set is disposed
        /// at the end even when the caller supplied it, so callers must not reuse it.
        /// </summary>
        public bool ExecuteAction(string actionName, TalretecParameterSet set)
        {
            int actionId = HwpActionManager.GetInstance().ActionIDFromName(actionName);
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(actionId);
            HwpActionManager.GetInstance().CreateAction(action, context);

            bool result = false;
            if (action != null)
            {
                int setId = 0;
                result = true;
                if (TalretecActionManager.GetInstance().HasParam(actionId))
                    setId = action.GetSetId();

                if (set == null && setId != 0)
                    set = new TalretecParameterSet(setId);

                if (set != null)
                    result = action.GetDefault(context, set);

                if (result)
                    result = action.PopupDlg(context, set) == 1;

                if (result)
                    result = action.Execute(context, set);

                if (set != null)
                {
                    set.Dispose();
                    set = null;
                }
                action.Dispose();
            }
            if (context != null)
                context.Dispose();

            return result;
        }
        /// <summary>
        /// Asks the assistant to open a template by id.
        /// </summary>
        public void OpenTemplate(string templateId)
        {
            Dictionary<string, object> MessageDict = new Dictionary<string, object>();
            MessageDict.Add("templateId", templateId);
            SendAIMessage("OpenTemplate", MessageDict);
        }
        /// <summary>
        /// Same request type as OpenTemplate, but carries free text under "text" instead of an id.
        /// </summary>
        public void OpenTemplateEx(string text)
        {
            Dictionary<string, object> MessageDict = new Dictionary<string, object>();
            MessageDict.Add("text", text);
            SendAIMessage("OpenTemplate", MessageDict);
        }
        public void OpenScenario(string message, IOfficeAIWidget widget)
        {
            SendAIMessage("OpenScenario", message, widget);
        }
        /// <summary>
        /// Builds a 16-hex-digit id: four bytes of the path's string hash, then four bytes of the
        /// file's creation-time hash, each byte as two hex digits. A path that cannot be inspected
        /// uses a fixed text's hash for the time part. An empty path uses the current time, so each
        /// call then gives a different id.
        /// </summary>
        public string MakeHashCode(string path)
        {
            byte[] name = null;
            byte[] time = null;

            if (path == null || path.Length == 0)
            {
                name = BitConverter.GetBytes("Empty".GetHashCode());
                time = BitConverter.GetBytes(DateTime.Now.GetHashCode());
            }
            else
            {
                name = BitConverter.GetBytes(path.GetHashCode());

                try
                {
                    FileInfo info = new FileInfo(path);
                    time = BitConverter.GetBytes(info.CreationTime.GetHashCode());
                }
                catch
                {
                    time = BitConverter.GetBytes("PathError".GetHashCode());
                }
            }

            StringBuilder Sb = new StringBuilder();


            for (int i = 0; i < 4; i++)
            {
                Sb.Append(name[i].ToString("x2"));
            }
            for (int i = 0; i < 4; i++)
            {
                Sb.Append(time[i].ToString("x2"));
            }

            return Sb.ToString();

        }
        /// <summary>
        /// Returns the active document's stored ID, or computes one from its path and stores it on
        /// the document, so later calls return the same value. Returns null when there is no
        /// current frame or document.
        /// </summary>
        public string MakeHashCode()
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null)
                return null;

            HwpAppDocProxy doc = frame.GetActiveDocument();
            if (doc == null)
                return null;

            string docid = doc.GetDocID();
            if (docid != null && docid.Length != 0)
                return docid;

            string path = doc.GetPathName();
            docid = MakeHashCode(path);
            frame.GetActiveDocument().SetDocID(docid);

            return docid;
        }
        /// <summary>
        /// Downloads the URL's body as text. Any failure is written to the console and gives null.
        /// </summary>
        public string GetHashCodeToURL(string url)
        {
            try
            {
                StreamReader sr = new StreamReader(WebRequest.Create(url).GetResponse().GetResponseStream());
                string content = sr.ReadToEnd();
                return content;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Refreshes a group of downloaded template files. It compares the SHA-256 of the local
        /// files with the hash text published at Url/hwp/&lt;filename&gt;. On a mismatch, or when
        /// any local file is missing, it deletes the local copies, downloads &lt;filename&gt;.zip,
        /// extracts it and removes the archive. Returns false only when the download or extraction
        /// fails.
        /// </summary>
        protected bool InitTemplateFile(List<string> filelist, string filename)
        {
            string hash = MakeHashCode(filelist);
            string uri = Url + "/hwp/" + filename + ".zip";
            string savedir = GetDownloadedDir();
            if (hash == null || hash != GetHashCodeToURL(Url + "/hwp/" + filename))
            {

                foreach (string file in filelist)
                {
                    if (File.Exists(savedir + file))
                        File.Delete(savedir + file);
                }
                string downloadfilename = savedir + filename + ".zip";

                if (!DownloadTemplateFile(uri, downloadfilename))
                    return false;

                if (File.Exists(downloadfilename))
                {
                    try
                    {
                        ZipUtil.UnZip(downloadfilename, savedir);
                        File.Delete(downloadfilename);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Streams the response to a new file in 1 MiB reads until a read returns 0. Any exception
        /// returns false and may leave a partial file.
        /// </summary>
        protected bool DownloadTemplateFile(string url, string filename)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.AllowReadStreamBuffering = false;
                Stream responseStream = httpWebRequest.GetResponse().GetResponseStream();

                const int BUFFER_SIZE = 1048576;
                byte[] bytes = new byte[BUFFER_SIZE];

                Console.WriteLine("다운로드 시작...");
                using (FileStream fileStream = File.Create(filename))
                {
                    while (true) //파일을 쓰면서 반복
                    {
                        var downloadCount = responseStream.Read(bytes, 0, BUFFER_SIZE);
                        if (downloadCount == 0) // 다운로드 완료
                            break;

                        fileStream.Write(bytes, 0, downloadCount);
                    }
                }
                Console.WriteLine("다운로드 완료.");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Per-user download folder for assistant content under the versioned shared folder. It is
        /// created on first use, and the returned path ends with a backslash so file names can be
        /// appended.
        /// </summary>
        protected string GetDownloadedDir()
        {
            string path = $@"{PathManager.AppDataUserDir}\Shared{Engine.PathManager.VersionName}\DownloadContents\Assistant\";

            if (Directory.Exists(path))
            {
                return path;
            }
            else
            {
                Directory.CreateDirectory(path);
                return path;
            }

        }
        /// <summary>
        /// SHA-256 over the concatenated bytes of the listed files in list order, as 64 lowercase
        /// hex digits. The same files in another order give a different hash. If any file cannot be
        /// read, it returns null.
        /// </summary>
        public string MakeHashCode(List<string> filelist)
        {

            string savedir = GetDownloadedDir();
            List<byte> hash = new List<byte>();
            foreach (string filename in filelist)
            {
                try
                {
                    var temp = File.ReadAllBytes(savedir + filename);
                    hash.AddRange(temp);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    return null;
                }
            }

            byte[] input = hash.ToArray();

            byte[] output = SHA256.Create().ComputeHash(input);

            var sb = new StringBuilder();

            for (int i = 0; i < output.Length; ++i)
                sb.Append(output[i].ToString("x2"));

            return sb.ToString();

        }
        /// <summary>
        /// Flushes pending AI output, then forwards the change to the base class only if
        /// initialisation has finished or an intelligent-document run is active. In the latter case
        /// the run flag is cleared. Otherwise the change is recorded and replayed once by
        /// FinishInit.
        /// </summary>
        public override void OnDocumentChange(string args, IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;

            FlushDocument(frame);

            if (IsReady || IsRunningIntelligentDoc)
            {
                base.OnDocumentChange(args, widget);
                IsRunningIntelligentDoc = false;
            }
            else
            {
                delayDocumentChanging = true;
            }

        }

        /// <summary>
        /// Replays at most one deferred change, with empty args and no widget, then clears the
        /// flag.
        /// </summary>
        private void DelayDocumentChange()
        {
            if (!delayDocumentChanging)
            {
                return;
            }
            base.OnDocumentChange("", null);
            delayDocumentChanging = false;
        }

        /// <summary>
        /// If proofreading is active when a document closes, the wrong-word context is released on
        /// the remembered frame, or on the widget's frame when none is remembered. Viewer mode is
        /// ended and the session flag is reset.
        /// </summary>
        public override void OnDocumentClosing(IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;

            if (IsWordCorrectMode)
            {
                if (lastFrame == null)
                {
                    HwpAIUtil.AIPrepareWrongContext(widget, false, false);
                } else
                {
                    HwpAIUtil.AIPrepareWrongContext(new DummyWidget(lastFrame), false, false);
                }
                frame.OnEndViewerFrameMode();
                IsWordCorrectMode = false;
            }
        }
        /// <summary>
        /// Downloads the official-document templates and the component database once per process.
        /// The static flag is set before downloading, so a failed download is not retried until
        /// restart.
        /// </summary>
        public void InitTemplate()
        {
            if (IsReadyTemplateFile)
                return;

            IsReadyTemplateFile = true;
            List<string> defaulttemplatelist = new List<string>();
            defaulttemplatelist.Add("OfficialDocumentDefault.hwpx");
            defaulttemplatelist.Add("OfficialDocumentDefault_Item.hwpx");
            defaulttemplatelist.Add("OfficialDocumentDefault_List.hwpx");

            InitTemplateFile(defaulttemplatelist, "OfficialDocumentTemplate");

            List<string> componentlist = new List<string>();
            componentlist.Add("Component.db");

            InitTemplateFile(componentlist, "FrequentComponent");
        }

        /// <summary>
        /// Answers the assistant's init handshake with user, app, version, theme, locale, file name
        /// and a docId prefixed "0-" for unsaved or "1-" for saved documents. The edit popup also
        /// gets a selection mode, except for the prompt popup, which stays "empty". Read-only
        /// documents always report the viewer app and a chat start. IsReady is cleared until
        /// FinishInit.
        /// </summary>
        public override void ResponseInit(string args, IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;

            Dictionary<string, object> DicArgs = new Dictionary<string, object>();
            string hashcode = MakeHashCode();
            string file = System.IO.Path.GetFileName(frame.GetActiveDocument().GetPathName());

            if (string.IsNullOrEmpty(file))
                hashcode = "0-" + hashcode;
            else
                hashcode = "1-" + hashcode;

            string mode;
            switch (widget.GetWidgetType())
            {
                case AIWidgetType.EditPopup:
                    mode = "empty";
                    if (!((OfficeAIPopup)widget).Id.Equals("AIPromptPopup"))
                    {
                        HwpEngineWrapper.HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
                        switch (marker.GetSelectionType())
                        {
                            case HwpEngineWrapper.HwpMarker.Type.TEXT:
                                mode = "text";
                                break;

                            case HwpEngineWrapper.HwpMarker.Type.IMAGE:
                                mode = "image";
                                break;

                            default:
                                mode = "empty";
                                break;
                        }
                    }
                    break;
                default:
                    mode = "empty";
                    break;
            }

            IsReady = false;

            if (HwpFrameUtil.IsReadOnly(frame.GetActiveDocument()))
            {
                DicArgs.Add("grantType", "user");
                DicArgs.Add("user", UserGuid);
                DicArgs.Add("app", "assistanthwpview" + UserType);
                DicArgs.Add("version", GetVersion());
                DicArgs.Add("theme", Theme);
                DicArgs.Add("appChatStart", true/*start the new view*/);
                DicArgs.Add("docId", hashcode);
                DicArgs.Add("locale", GetLocale());
                DicArgs.Add("fileName", file);
                if (widget.GetWidgetType() == AIWidgetType.EditPopup)
                {
                    DicArgs.Add("simpleChatMode", mode);
                }
                DicArgs.Add("isTrial", Engine?.Framework?.IsTrialProduct());
            }
            else
            {
                DicArgs.Add("grantType", "user");
                DicArgs.Add("user", UserGuid);
                DicArgs.Add("app", App + UserType);
                DicArgs.Add("version", GetVersion());
                DicArgs.Add("theme", Theme);
                DicArgs.Add("appChatStart", AppChatStart);
                DicArgs.Add("docId", hashcode);
                DicArgs.Add("locale", GetLocale());
                DicArgs.Add("fileName", file);
                if (widget.GetWidgetType() == AIWidgetType.EditPopup)
                {
                    DicArgs.Add("simpleChatMode", mode);
                }
                DicArgs.Add("isTrial", Engine?.Framework?.IsTrialProduct());
            }

            SendAIMessage("ResponseInit", DicArgs, widget);


            // Template download is queued at system-idle priority so it does not delay the
            // handshake or user input.
            HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameWindow.GetNativeImpl().Dispatcher.BeginInvoke(new Action(() =>
            {
                InitTemplate();
            }), System.Windows.Threading.DispatcherPriority.SystemIdle);


        }

        /// <summary>
        /// Completes the handshake. A frame whose AI-view open failed is reset and closed.
        /// Viewer-mode frames start the browse scenario, a pending doc-ID change is sent, and the
        /// chat-start flag is cleared. Web views take focus back to the document. Any deferred
        /// document change is replayed before IsReady is set.
        /// </summary>
        public override void FinishInit(string args, IOfficeAIWidget widget)
        {
            HwpFrame frame = HwpAIUtil.GetHwpFrame(widget);
            if (frame == null)
                return;

            if (frame.AIViewFileOpenFail)
            {
                frame.FrameMode = HwpDef.FrameModeFlag.General;
                frame.AIViewIsNewFrameFileOpen = false;
                frame.AIViewFileOpenFail = false;
                frame.CloseFrame(0);
                return;
            }
            if (frame.FrameMode == HwpDef.FrameModeFlag.Viewer)
            {
                SendAIMessage("OpenScenario", "현재 문서 탐색 보기 모드");
            }
            if (docIdMap.Count > 0)
                SendDocId("");
            AppChatStart = false;
            if (widget.GetWidgetType() == AIWidgetType.Webview)
            {
                frame.SetFocusMainView();
            }
            DelayDocumentChange();
            IsReady = true;
        }

        /// <summary>
        /// Requests a chat start when the assistant workspace is visible and either its update
        /// flags have bit 0 set or it has not been initialised.
        /// </summary>
        public void CheckAppChatStartCondition()
        {
            AssistantWS wish = OfficeAIWorkspace as AssistantWS;
            if (wish != null && wish.VisibilityStatus != AttrType.Visibility.Hide)
            {
                if ((wish.AIUpdateFlag & 0x01) != 0 || wish.IsInitWS == false)
                    AppChatStart = true;
            }
        }

        /// <summary>
        /// Opens the prompt popup at the caret, clamped so it is not left of or above the view.
        /// Nothing is shown when there is no frame or the point is off every monitor.
        /// </summary>
        public void SelectAIField()
        {
            HwpAIUtil.AIGetFieldName(null);
            HwpFrame frame = HwpAIUtil.GetHwpFrame(null);
            if (frame == null)
                return;

            System.Windows.Point p = GetPopupPoint();
            if (!CoordinateUtil.IsPointOnMonitors(p))
                return;

            Rect wrect = GetFrameViewRect();
            if (p.X < wrect.X)
                p.X = wrect.X;
            if (p.Y < wrect.Y)
                p.Y = wrect.Y;
            Engine.WebViewPopupManager.Show("AIPromptPopup", p.X, p.Y);
        }
        /// <summary>
        /// Notifies the workspace that the prompt list has changed, then returns keyboard focus to
        /// the editing view.
        /// </summary>
        public void ResponseUpdatePrompt()
        {
            SendAIMessage("OnDocumentPromptsChanged", "", OfficeAIWorkspace);
            NativeMethods.SetFocus(HwpEngineSiteCli.GetInstance().GetActiveView().GetWindowHandle());
        }

        /// <summary>
        /// Returns true if tag enumeration starts and yields at least one tag.
        /// </summary>
        public bool IsMetatagExist()
        {
            bool ret = false;

            HwpMetatagCli metaTag = new HwpMetatagCli();
            if (!metaTag.InitMetaTag())
                return ret;

            string nextStr = string.Empty;
            MetaTagInfoCli metaTagInfo = new MetaTagInfoCli();
            if (metaTag.NextMetaTagString(ref nextStr, metaTagInfo))
                ret = true;
            return ret;
        }

        /// <summary>
        /// Records usability statistics for assistant requests. It uses aiMessages, trimmed to the
        /// last two entries, to recognise sequences, such as a field-info request directly after a
        /// selection request. A table or template-style request placed before that selection
        /// request suppresses the entry.
        /// </summary>
        public override void AddUsabilityAssistantLog(string type, string args, IOfficeAIWidget widget)
        {
            base.AddUsabilityAssistantLog(type, args, widget);

            switch (type)
            {
                case "RequestSelection":
                // 선택영역 불러오기
                aiMessages.Add(type);
                break;

                case "RequestFieldInfo":
                // 일반문서 선택영역 요약 서술형
                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview)
                    && ((aiMessages.Count == 1 && aiMessages[0].Equals("RequestSelection"))
                    || (aiMessages.Count >= 2 && aiMessages[aiMessages.Count - 1].Equals("RequestSelection")
                    && !aiMessages[aiMessages.Count - 2].Equals("RequestSelectionTable")
                    && !aiMessages[aiMessages.Count - 2].Equals("RequestTemplateStyle"))))
                {
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_" + type, Engine.FrameSite.CurrentFrame.Id, "4");
                }
                break;

                case "RequestSelectionTable":
                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview))
                { // 일반문서 선택영역요약 표형
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_SummaryText", Engine.FrameSite.CurrentFrame.Id, "4");
                }
                else if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.EditPopup))
                { // OCR 블록수식 검수
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_SummaryText", Engine.FrameSite.CurrentFrame.Id, "0");
                }
                aiMessages.Add(type);
                break;

                case "RequestTemplateStyle":
                // 일반문서 선택영역 요약 제목
                // 일반문서 선택영역 요약 내용
                {
                    JObject json = JsonConvert.DeserializeObject(args) as JObject;
                    string message = "";
                    if (json.ContainsKey("message"))
                        message = json["message"].ToString();

                    if (message != null && message.Length > 0)
                    {
                        json = JsonConvert.DeserializeObject(message) as JObject;
                        if (json.ContainsKey("type"))
                            message = json["type"].ToString();

                        if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview))
                        {
                            if (message.Equals("title"))
                            {
                                Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_OfficialDocumentSummary_" + message, Engine.FrameSite.CurrentFrame.Id, "4");
                            }
                            else if (message.Equals("summary"))
                            {
                                Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_OfficialDocumentSummary_" + message, Engine.FrameSite.CurrentFrame.Id, "4");
                            }
                        }
                    }
                    aiMessages.Add(type);
                    break;
                }

                case "RequestSelectionImage":
                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.EditPopup))
                { // OCR
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_OCR", Engine.FrameSite.CurrentFrame.Id, "0");
                }
                break;

                case "Command":
                {
                    JObject json = JsonConvert.DeserializeObject(args) as JObject;
                    if (json.ContainsKey("message"))
                    {
                        json = JsonConvert.DeserializeObject(json["message"].ToString()) as JObject;
                        if (json.ContainsKey("name") && json.ContainsKey("content"))
                        {
                            string name = json["name"].ToString();
                            string content = json["content"].ToString();
                            if (name.Equals("executeJScript") && content != null && content.Length > 0)
                            { // 검색 공유 질문
                                // Extracts the name between "function " and the next "(". For
                                // example, "function find(x){}" gives "find". Without "function "
                                // the name is "".
                                string findstr = "function ";
                                int keyindex = content.IndexOf(findstr);
                                int startindex = keyindex + findstr.Length;
                                int endindex = keyindex < 0 ? -1 : content.IndexOf('(', startindex);
                                string findedstr = endindex < 0 ? "" : content.Substring(startindex, endindex - startindex);

                                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview))
                                {
                                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_" + name + "_" + findedstr, Engine.FrameSite.CurrentFrame.Id, "4");
                                }
                            }
                            else if (name.Equals("executeActionByName")
                                && content.Equals("ImportCellData") && widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview))
                            { // 표 불러오기
                                Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_" + name + "_" + content, Engine.FrameSite.CurrentFrame.Id, "4");
                            }
                        }
                    }
                }
                break;

                case "RequestCurrentFileInfo":
                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview))
                {// 현재문서 공유 질문
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_FileSearchCurrent", Engine.FrameSite.CurrentFrame.Id, "4");
                }
                break;

                case "RequestFilePath":
                // 다른 문서 열기
                aiMessages.Add(type);
                break;

                case "FinishFileSearch":
                // 공유 문서 열기
                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview)
                    && aiMessages.Count > 0 && aiMessages[aiMessages.Count - 1].Equals("RequestFilePath"))
                {
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_FileSearchOther", Engine.FrameSite.CurrentFrame.Id, "4");
                }
                break;

                case "RequestFileExtraction":
                // 파일 분석 요청
                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview))
                {
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_FileExtraction", Engine.FrameSite.CurrentFrame.Id, "4");
                }
                break;

                case "RequestBase64Encoding":
                // OCR
                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview))
                {
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_OCR", Engine.FrameSite.CurrentFrame.Id, "4");
                }
                break;

                case "Template":
                // 일반문서 선택영역 요약
                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.Webview))
                {
                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_" + type, Engine.FrameSite.CurrentFrame.Id, "4");
                }
                break;

                case "OnSimpleChatStatus":
                if (widget != null && widget.GetWidgetType().Equals(AIWidgetType.EditPopup))
                {
                    JObject json = JsonConvert.DeserializeObject(args) as JObject;
                    string message = "";
                    if (json.ContainsKey("message"))
                    {
                        message = json["message"].ToString();
                        json = JsonConvert.DeserializeObject(message) as JObject;
                        if (json.ContainsKey("status"))
                        {
                            message = json["status"].ToString();

                            string temp = type + "_" + message;
                            switch (message)
                            {
                                case "writing":
                                    // Draft_text Selection_text
                                    // Draft_text_nomarkup Selection_text_nomarkup
                                    if (aiMessages.Count > 0 && !aiMessages[aiMessages.Count - 1].Equals(temp)) // 연속 클릭 제외
                                    {
                                        Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_" + temp, Engine.FrameSite.CurrentFrame.Id, "0");
                                    }
                                    aiMessages.Add(temp);
                                    break;

                                case "outputHandle":
                                    // Draft_append Draft_insert Draft_confirm
                                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_" + temp, Engine.FrameSite.CurrentFrame.Id, "0");
                                    aiMessages.Add(temp);
                                    break;

                                case "menu":
                                    // Selection_retry Selection_copy Selection_replace Selection_insert
                                    Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_" + temp, Engine.FrameSite.CurrentFrame.Id, "0");
                                    aiMessages.Add(temp);
                                    break;

                                case "sending":
                                    if (aiMessages.Count > 0 && !aiMessages[aiMessages.Count - 1].Equals("OnSimpleChatStatus_sending")) // 연속 클릭 제외
                                    {
                                        Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.UsabilityLogType_Statistics, "Assistant_" + temp, Engine.FrameSite.CurrentFrame.Id, "0");
                                    }
                                    aiMessages.Add(temp);
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
                break;
            }

            // Each call adds at most one entry, so removing the oldest whenever there are more
            // than two keeps the history at two entries.
            if (aiMessages.Count > 2)
            {
                aiMessages.RemoveAt(0);
            }
        }
    }
}

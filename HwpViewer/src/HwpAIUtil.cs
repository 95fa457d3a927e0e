/*
 * Bridges AI widgets to an HWP document frame by sending named commands as JSON to the frame's
 * control and reading back the reply. A widget is first resolved to a frame, preferring the frame
 * linked to the widget and falling back to the viewer's current frame when that one is missing or
 * closed. Each command wrapper then follows one shape: resolve the frame, return false or an empty
 * string when there is none, fill a JObject of arguments, pass it through ExecuteJson, and turn
 * the reply's Result token into a bool, a string or values written back to the caller. No state is
 * kept between calls, and every wrapper resolves its frame again on each call.
 */
using Talretec.Controls.Manager;
using Talretec.Office.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

// AI util 참조할떄 using Hwp; 사용하세요.

namespace Hwp
{
	/// <summary>
	/// Static helper class with no fields of its own; the only shared state it touches is what it
	/// reads from HwpViewerFrame.Instance and HwpApp.FrameManager.
	/// </summary>
	public class HwpAIUtil
	{

        /// <summary>
        /// Maps a widget to its frame by widget type. Web view and edit popup widgets carry a
        /// FrameWindowRef that is looked up in HwpViewerFrame.Instance, while an Undefined widget
        /// is read as a DummyWidget holding the frame directly. A null widget, a null
        /// FrameWindowRef or any other widget type yields null. Whether the frame is closed is not
        /// checked here; GetHwpFrame does that.
        /// </summary>
        protected static HwpFrame GetTargetFrame(IOfficeAIWidget widget)
        {
            if (widget == null)
            {
                return null;
            }

            HwpFrame frame = null;

            AIWidgetType type = widget.GetWidgetType();

            switch (type)
            {
                case AIWidgetType.Webview:
                    var assit = widget as Talretec.Office.Dlg.AssistantWS;
                    // A null reference returns before the lookup, so Get is not called with null.
                    if (assit.FrameWindowRef == null)
                    {
                        return null;
                    }
                    frame = HwpViewerFrame.Instance.Get(assit.FrameWindowRef);
                    break;
                case AIWidgetType.EditPopup:
                    var ai = widget as Talretec.Controls.Views.OfficeAIPopup;
                    if(ai.FrameWindowRef == null)
                    {
                        return null;
                    }

                    frame = HwpViewerFrame.Instance.Get(ai.FrameWindowRef);
                    break;
                // For this type the frame is taken from the DummyWidget's frame field instead of
                // being looked up by window reference.
                case AIWidgetType.Undefined:
                    {
                        frame = (widget as DummyWidget).frame;
                        break;
                    }
            }

            // Widget types not listed in the switch fall through and leave frame null.
            return frame;
        }

        /// <summary>
        /// Resolves the frame every command wrapper sends to. The widget's own frame wins when it
        /// exists and is still open; otherwise the viewer's current frame is used if it exists and
        /// is open; if both are missing or closed the result is null, which each wrapper turns into
        /// false or an empty string without sending anything. For example, a popup whose own frame
        /// was closed still reaches the current frame.
        /// </summary>
        public static HwpFrame GetHwpFrame(IOfficeAIWidget widget)
        {
            HwpFrame targetFrame = GetTargetFrame(widget);
            if (targetFrame != null && targetFrame.FrameClosed == false)
                return targetFrame;

            if (HwpViewerFrame.Instance.Current == null ||
                HwpViewerFrame.Instance.Current.FrameClosed)
                return null;

            return HwpViewerFrame.Instance.Current;
        }

        /// <summary>
        /// Picks the frame window for a widget, starting from the application's current frame. Only
        /// an edit popup with a non-null FrameWindowRef overrides it; web view widgets, undefined
        /// widgets and a null widget all get the current frame. Unlike GetHwpFrame, it does not
        /// check whether any frame is closed.
        /// </summary>
        public static Talretec.Controls.Views.FrameWindow GetFrameWindow(IOfficeAIWidget widget)
        {
            var frameWindow = HwpApp.FrameManager.CurrentFrame;
            if (widget != null &&
                widget.GetWidgetType() == AIWidgetType.EditPopup)
            {
                var widgetPopup = widget as Talretec.Controls.Views.OfficeAIPopup;
                if (widgetPopup != null && widgetPopup.FrameWindowRef != null)
                {
                    frameWindow = widgetPopup.FrameWindowRef;
                }
            }

            return frameWindow;
        }

        /// <summary>
        /// Sends one command to the frame and returns its Result. The request is a JSON object with
        /// Function and Args; for example functionName AIMovePos with args {"Pos":"p"} becomes
        /// {"Function":"AIMovePos","Args":{"Pos":"p"}}. The reply text is parsed and its Result
        /// token returned, which may be a boolean, a string or an object depending on the command;
        /// a reply object without a Result property gives null, the case that some wrappers test
        /// for.
        /// </summary>
        public static JToken ExecuteJson(HwpFrame frame, string functionName, JObject args)
        {
            var dic = new Dictionary<string, object>()
            {
                { "Function", functionName },
                { "Args", args }
            };

            string jsonStr = JsonConvert.SerializeObject(dic);
            // Every call from this class passes the same 0 and false; only the JSON text changes
            // between commands.
            string result = frame.ExecuteCommand_HwpCtrl(0, jsonStr, false);
            JObject obj = JsonConvert.DeserializeObject(result) as JObject;
            return obj["Result"];
        }

        /// <summary>
        /// Asks the frame for a file extract. path is both input and output: it is sent as Path and
        /// replaced by the reply's Path, and output receives the reply's File. The result is true
        /// only when File is non-empty, so a reply with an empty File still overwrites path and
        /// output but reports false.
        /// </summary>
        public static bool MakeFileExtract(IOfficeAIWidget widget, ref string path, int option, ref string output)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Path"] = path;
            args["Option"] = option;

            var result = ExecuteJson(frame, "AIMakeFileExtract", args);
            if (result == null)
            {
                return false;
            }
            path = result["Path"].ToString();
            output = result["File"].ToString();
            return output.Length != 0;
        }

        /// <summary>
        /// Sends the prompt text under the lower-case key prompt; JObject property names are
        /// case-sensitive, so prompt and Prompt would be different keys.
        /// </summary>
        public static bool AIAddPrompt(IOfficeAIWidget widget, string prompt)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["prompt"] = prompt;

            var result = ExecuteJson(frame, "AIAddPrompt", args);
            if (result == null)
            {
                return false;
            }

            // A missing Result has already returned false; otherwise the token is converted to
            // bool.
            return (bool)(result);
        }

        /// <summary>
        /// bAll is sent as All. Returns the prompts property of the Result object as text, or an
        /// empty string when there is no frame or no Result.
        /// </summary>
        public static string AIGetPromptList(IOfficeAIWidget widget, bool bAll)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            args["All"] = bAll;

            var result = ExecuteJson(frame, "AIGetPromptList", args);
            if (result == null)
            {
                return "";
            }

            // ToString on a string token gives its raw text, while an array or object comes back
            // as indented JSON text.
            return result["prompts"].ToString();
        }

        /// <summary>
        /// Sends the prompt id and the activate flag; false when there is no frame or no Result,
        /// otherwise the boolean reply.
        /// </summary>
        public static bool AIMoveToPrompt(IOfficeAIWidget widget, string promptID, bool bActivate)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["id"] = promptID;
            args["activate"] = bActivate;

            var result = ExecuteJson(frame, "AIMoveToPrompt", args);
            if (result == null)
            {
                return false;
            }

            return (bool)(result);
        }

        /// <summary>
        /// Sends the id alone, with the same handling of a missing frame or Result as
        /// AIMoveToPrompt.
        /// </summary>
        public static bool AIDeletePrompt(IOfficeAIWidget widget, string promptID)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["id"] = promptID;

            var result = ExecuteJson(frame, "AIDeletePrompt", args);
            if (result == null)
            {
                return false;
            }

            return (bool)(result);
        }

        /// <summary>
        /// Uses the same prompt key as AIAddPrompt; only the command name tells the two apart.
        /// </summary>
        public static bool AIUpdatePrompt(IOfficeAIWidget widget, string prompt)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["prompt"] = prompt;

            var result = ExecuteJson(frame, "AIUpdatePrompt", args);
            if (result == null)
            {
                return false;
            }

            return (bool)(result);
        }

        /// <summary>
        /// listStyle is parsed twice: the outer text must have a message entry, and that entry is
        /// parsed again to reach blockFormat and, when present, paragraphs. A missing paragraphs
        /// entry is sent as null instead of being left out of the arguments.
        /// </summary>
        public static bool AIApplyListStyle(IOfficeAIWidget widget, string listStyle)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            var dic = JsonUtil.CreateDicByText(JsonUtil.CreateDicByText(listStyle)["message"]);

            JObject args = new JObject();
            args["blockFormat"] = dic["blockFormat"];
            args["paragraphs"] = dic.ContainsKey("paragraphs") ? dic["paragraphs"] : null;
            var result = ExecuteJson(frame, "AIApplyListStyle", args);
            if (result == null)
            {
                return false;
            }

            return (bool)(result);
        }

        /// <summary>
        /// Sends AIIsInAIField with an empty argument object; the answer is the boolean Result, or
        /// false when there is no frame or no Result.
        /// </summary>
        public static bool AIIsInAIField(IOfficeAIWidget widget)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            var result = ExecuteJson(frame, "AIIsInAIField", args);
            if (result == null)
            {
                return false;
            }

            return (bool)(result);
        }

        /// <summary>
        /// One command covers both values of the flag; isStart is sent under the same name.
        /// </summary>
        public static bool AIRecordUndo(IOfficeAIWidget widget, bool isStart)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["isStart"] = isStart;

            var result = ExecuteJson(frame, "AIRecordUndo", args);
            if (result == null)
            {
                return false;
            }

            return (bool)(result);
        }

        /// <summary>
        /// Returns the Result as text, so a string reply comes back unquoted and an object reply as
        /// formatted JSON; no frame or no Result gives an empty string.
        /// </summary>
        public static string AIRunScript(IOfficeAIWidget widget, string scripts)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            args["scripts"] = scripts;

            var result = ExecuteJson(frame, "AIRunScript", args);
            if (result == null)
            {
                return "";
            }

            return result.ToString();
        }

        /// <summary>
        /// isConform is sent as Conform and the Result token is converted straight to bool.
        /// </summary>
        public static bool AIFlushDocument(IOfficeAIWidget widget, bool isConform)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Conform"] = isConform;
            return ((bool)ExecuteJson(frame, "AIFlushDocument", args));
        }

        /// <summary>
        /// Both AIApplyToDocument overloads send the same command name; this one sends only the
        /// Conform and Append flags, the other sends Content, Replace and SimpleChat, so the
        /// argument keys are all that differ.
        /// </summary>
        public static bool AIApplyToDocument(IOfficeAIWidget widget, bool isConform, bool isAppend)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Conform"] = isConform;
            args["Append"] = isAppend;
            return ((bool)ExecuteJson(frame, "AIApplyToDocument", args));
        }

        /// <summary>
        /// Sends the content itself with the Replace and SimpleChat flags, under the same command
        /// name as the flag-only overload above.
        /// </summary>
        public static bool AIApplyToDocument(IOfficeAIWidget widget, string content, bool replace, bool simpleChat)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Content"] = content;
            args["Replace"] = replace;
            args["SimpleChat"] = simpleChat;


            return ((bool)ExecuteJson(frame, "AIApplyToDocument", args));
        }

        /// <summary>
        /// Same keys as the content overload of AIApplyToDocument plus a lower-case format flag,
        /// sent under its own command AIInsertStreamTextEx.
        /// </summary>
        public static bool AIInsertStreamTextEx(IOfficeAIWidget widget, string content, bool replace, bool simpleChat, bool format)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Content"] = content;
            args["Replace"] = replace;
            args["SimpleChat"] = simpleChat;
            args["format"] = format;


            return ((bool)ExecuteJson(frame, "AIInsertStreamTextEx", args));
        }

        /// <summary>
        /// isPrompt goes out under the same name and the Result is read as bool.
        /// </summary>
        public static bool AIApplyMarkdown(IOfficeAIWidget widget, bool isPrompt)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["isPrompt"] = isPrompt;

            return ((bool)ExecuteJson(frame, "AIApplyMarkdown", args));
        }

        /// <summary>
        /// applyrangetag is sent under the key Apply.
        /// </summary>
        public static bool AIInsertStreamText(IOfficeAIWidget widget, string content, bool applyrangetag)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Content"] = content;
            args["Apply"] = applyrangetag;

            return ((bool)ExecuteJson(frame, "AIInsertStreamText", args));
        }

        /// <summary>
        /// isStart is sent under the key Start, and the boolean Result is returned.
        /// </summary>
        public static bool AIStreamState(IOfficeAIWidget widget, bool isStart)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Start"] = isStart;

            return ((bool)ExecuteJson(frame, "AIStreamState", args));
        }

        /// <summary>
        /// Sends message under the same name and returns the Result as text; empty string when
        /// there is no frame.
        /// </summary>
        public static string AIDocumentSearch(IOfficeAIWidget widget, string message)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            args["message"] = message;

            return ExecuteJson(frame, "AIDocumentSearch", args).ToString();
        }

        /// <summary>
        /// createTable and adjustsel are sent as Create and Adjust; Content and SimpleChat match
        /// their parameters.
        /// </summary>
        public static bool AIInsertHtml(IOfficeAIWidget widget, string content, bool createTable, bool adjustsel, bool simpleChat)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Content"] = content;
            args["Create"] = createTable;
            args["Adjust"] = adjustsel;
            args["SimpleChat"] = simpleChat;

            return ((bool)ExecuteJson(frame, "AIInsertHtml", args));
        }

        /// <summary>
        /// The position string goes out as Pos unchanged; it is not parsed or checked here.
        /// </summary>
        public static bool AIMovePos(IOfficeAIWidget widget, string posstr)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Pos"] = posstr;

            return ((bool)ExecuteJson(frame, "AIMovePos", args));
        }

        /// <summary>
        /// Wraps a string list as {"Array":[...],"Type":1}, copying items in order; ["a","b"]
        /// becomes {"Array":["a","b"],"Type":1}, and an empty list gives an empty Array with the
        /// same Type.
        /// </summary>
        static JObject ListToJsonObject(List<string> list)
        {
            JObject obj = new JObject();
            JArray arr = new JArray();
            for (int i = 0; i < list.Count; i++)
            {
                arr.Add(list[i]);
            }
            obj["Array"] = arr;
            // This helper always writes Type as 1.
            obj["Type"] = 1;
            return obj;
        }

        /// <summary>
        /// Contents is added only when the list has items, so an empty list sends just Id; content
        /// must be a list, not null, since its Count is read.
        /// </summary>
        public static bool AICreateTemplate(IOfficeAIWidget widget, List<string> content, string templateId)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            if (content.Count > 0)
            {
                args["Contents"] = ListToJsonObject(content);
            }
            args["Id"] = templateId;

            return (bool)ExecuteJson(frame, "AICreateTemplate", args);
        }

        /// <summary>
        /// Names and values go out as two wrapped lists, and count is sent as given without being
        /// compared with either list's length; names ["a","b"] with values ["1","2"] and count 2
        /// send Names, Contents and Count 2.
        /// </summary>
        public static bool AIApplyField(IOfficeAIWidget widget, List<string> nameList, List<string> valueList, int count)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Names"] = ListToJsonObject(nameList);
            args["Contents"] = ListToJsonObject(valueList);
            args["Count"] = count;

            return ((bool)ExecuteJson(frame, "AIApplyField", args));
        }

        /// <summary>
        /// Single-field form of the same AIApplyField command, using Name and Content instead of
        /// Names, Contents and Count.
        /// </summary>
        public static bool AIApplyField(IOfficeAIWidget widget, string name, string value)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Name"] = name;
            args["Content"] = value;

            return ((bool)ExecuteJson(frame, "AIApplyField", args));
        }

        /// <summary>
        /// Sends the content under Content with the AIApplyFieldDocument command and returns the
        /// boolean reply.
        /// </summary>
        public static bool AIApplyFieldDocument(IOfficeAIWidget widget, string content)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Content"] = content;

            return ((bool)ExecuteJson(frame, "AIApplyFieldDocument", args));
        }

        /// <summary>
        /// The parameter set is turned into JSON text by the native helper, which writes into
        /// jsonString through ref; that text is parsed back into a JObject and sent as Shape, with
        /// type as Type.
        /// </summary>
        public static bool AIApplyStyle(IOfficeAIWidget widget, int type, BriraTor.TalretecParameterSet shapeSet)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }


            JObject args = new JObject();
            string jsonString = "";
            HwpAppModule.HwpNativeUtilFuncCaller.TalretecParameterSet2Json(shapeSet, ref jsonString);
            args["Shape"] = JsonConvert.DeserializeObject(jsonString) as JObject;
            args["Type"] = type;

            return ((bool)ExecuteJson(frame, "AIApplyStyle", args));
        }

        /// <summary>
        /// Sends no arguments and returns the Result as text, or an empty string when there is no
        /// frame.
        /// </summary>
        public static string AICheckSpellContext(IOfficeAIWidget widget)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            return ExecuteJson(frame, "AICheckSpellContext", args).ToString();
        }

        /// <summary>
        /// content goes out as Content and the boolean reply is returned.
        /// </summary>
        public static bool AICheckWrongContext(IOfficeAIWidget widget, string content)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Content"] = content;
            return ((bool)ExecuteJson(frame, "AICheckWrongContext", args));
        }

        /// <summary>
        /// apply goes out as Apply and the boolean reply is returned.
        /// </summary>
        public static bool AIApplyWrongContext(IOfficeAIWidget widget, bool apply)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Apply"] = apply;
            return ((bool)ExecuteJson(frame, "AIApplyWrongContext", args));
        }

        /// <summary>
        /// Sends both flags, as Prepare and Apply, in one command.
        /// </summary>
        public static bool AIPrepareWrongContext(IOfficeAIWidget widget, bool prepare, bool apply)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Prepare"] = prepare;
            args["Apply"] = apply;

            return ((bool)ExecuteJson(frame, "AIPrepareWrongContext", args));
        }

        /// <summary>
        /// Returns an empty string when no frame is found.
        /// </summary>
        public static string AIGetFieldName(IOfficeAIWidget widget)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();

            // Sends the AIGetFieldName command with no arguments and returns the reply as
            // text.
            return ExecuteJson(frame, "AIGetFieldName", args).ToString();
        }

        /// <summary>
        /// The method name has no AI prefix, but the command sent is AIGetImageDataURL, with path
        /// under Path; the reply is returned as text.
        /// </summary>
        public static string GetImageDataURL(IOfficeAIWidget widget, string path)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            args["Path"] = path;

            return ExecuteJson(frame, "AIGetImageDataURL", args).ToString();
        }

        /// <summary>
        /// Sends AIGetSelectedText with no arguments and returns the reply as text.
        /// </summary>
        public static string GetSelectedText(IOfficeAIWidget widget)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            return ExecuteJson(frame, "AIGetSelectedText", args).ToString();
        }

        /// <summary>
        /// The command name is AISelectedTextHighlighting, without the Get that the method name
        /// has.
        /// </summary>
        public static string GetSelectedTextHighlighting(IOfficeAIWidget widget)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            return ExecuteJson(frame, "AISelectedTextHighlighting", args).ToString();
        }

        /// <summary>
        /// Sends AIGetSelectedTable with no arguments and returns the reply as text.
        /// </summary>
        public static string GetSelectedTable(IOfficeAIWidget widget)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            return ExecuteJson(frame, "AIGetSelectedTable", args).ToString();
        }

        /// <summary>
        /// Sends AIGetSelectedImage with no arguments and returns the reply as text.
        /// </summary>
        public static string GetSelectedImage(IOfficeAIWidget widget)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            return ExecuteJson(frame, "AIGetSelectedImage", args).ToString();
        }

        /// <summary>
        /// isBullet goes out under the same name; the reply is returned as text.
        /// </summary>
        public static string AIGetBulletNumberStyleList(IOfficeAIWidget widget, bool isBullet)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            args["isBullet"] = isBullet;

            return ExecuteJson(frame, "AIGetBulletNumberStyleList", args).ToString();
        }

        /// <summary>
        /// Fills the caller's parameter set in place: the Result is written out as JSON text and
        /// loaded into set by the native helper. Returns true whenever a frame exists; the return
        /// value does not reflect what the reply held.
        /// </summary>
        public static bool GetFrequentComponents(IOfficeAIWidget widget, string type, BriraTor.TalretecParameterSet set)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Type"] = type;
            var result = ExecuteJson(frame, "AIGetFrequentComponents", args);
            HwpAppModule.HwpNativeUtilFuncCaller.Json2HnnParameterSet(result.ToString(), set);
            return true;
        }

        /// <summary>
        /// content defaults to an empty string and is only sent when non-empty, so passing an empty
        /// string and leaving the argument out both omit Content.
        /// </summary>
        public static bool ApplyFrequentComponent(IOfficeAIWidget widget, string type, string name, string content = "")
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Type"] = type;
            args["Name"] = name;
            if (content != "")
            {
                args["Content"] = content;
            }
            return (bool)ExecuteJson(frame, "AIApplyFrequentComponent", args);
        }

        /// <summary>
        /// Same in-place fill of set as GetFrequentComponents, with an empty argument object.
        /// </summary>
        public static bool GetUserTemplate(IOfficeAIWidget widget, BriraTor.TalretecParameterSet set)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            var result = ExecuteJson(frame, "AIGetUserTemplate", args);
            HwpAppModule.HwpNativeUtilFuncCaller.Json2HnnParameterSet(result.ToString(), set);
            return true;
        }

        /// <summary>
        /// The single name is sent under the plural key Names.
        /// </summary>
        public static bool OpenUserTemplate(IOfficeAIWidget widget, string name)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Names"] = name;

            var result = ExecuteJson(frame, "AIOpenUserTemplate", args);
            return (bool)result;
        }

        /// <summary>
        /// Sends Name, NewName and NewTag and returns the boolean reply.
        /// </summary>
        public static bool ModifyUserTemplate(IOfficeAIWidget widget, string name, string newName, string newTag)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Name"] = name;
            args["NewName"] = newName;
            args["NewTag"] = newTag;

            return (bool)ExecuteJson(frame, "AIModifyUserTemplate", args);
        }

        /// <summary>
        /// Unlike the other template calls, returns the reply as text instead of a bool; names is
        /// one string sent under Names.
        /// </summary>
        public static string DeleteUserTemplate(IOfficeAIWidget widget, string names)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return "";
            }

            JObject args = new JObject();
            args["Names"] = names;

            return ExecuteJson(frame, "AIDeleteUserTemplate", args).ToString();
        }

        /// <summary>
        /// Uses the same Names key as DeleteUserTemplate but returns the reply as bool.
        /// </summary>
        public static bool DownloadUserTemplate(IOfficeAIWidget widget, string names)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Names"] = names;

            return (bool)ExecuteJson(frame, "AIDownloadUserTemplate", args);
        }

        /// <summary>
        /// Sends Name, Tag and Path and returns the boolean reply.
        /// </summary>
        public static bool AddUserTemplate(IOfficeAIWidget widget, string name, string tag, string path)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Name"] = name;
            args["Tag"] = tag;
            args["Path"] = path;

            return (bool)ExecuteJson(frame, "AIAddUserTemplate", args);
        }

        /// <summary>
        /// Reads X and Y from an object reply into the caller's variables. A reply that is not an
        /// object gives false; a missing key leaves that variable as it was, so with {"X":120} xPos
        /// becomes 120, yPos keeps the caller's value, and the result is still true.
        /// </summary>
        public static bool GetAIPopupPosition(IOfficeAIWidget widget, ref int xPos, ref int yPos)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            // The as cast turns a missing or non-object Result into null, which the next check
            // reports as false.
            var result = ExecuteJson(frame, "AIGetPopupPosition", args) as JObject;
            if (result == null)
            {
                return false;
            }

            if (result.ContainsKey("X"))
            {
                xPos = (int)result["X"];
            }

            if (result.ContainsKey("Y"))
            {
                yPos = (int)result["Y"];
            }

            return true;
        }

        /// <summary>
        /// Same pattern as GetAIPopupPosition for Width and Height; {"Width":800,"Height":600} sets
        /// both and returns true, while an object with neither key changes nothing and still
        /// returns true.
        /// </summary>
        public static bool GetFrameViewSize(IOfficeAIWidget widget, ref int width, ref int height)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            var result = ExecuteJson(frame, "AIGetFrameViewSize", args) as JObject;
            if (result == null)
            {
                return false;
            }

            if (result.ContainsKey("Width"))
            {
                width = (int)result["Width"];
            }

            if (result.ContainsKey("Height"))
            {
                height = (int)result["Height"];
            }

            return true;
        }

        /// <summary>
        /// path goes out as Path and the boolean reply is returned.
        /// </summary>
        public static bool AIInsertPicture(IOfficeAIWidget widget, string path)
        {
            HwpFrame frame = GetHwpFrame(widget);
            if (frame == null)
            {
                return false;
            }

            JObject args = new JObject();
            args["Path"] = path;

            return (bool)(ExecuteJson(frame, "AIInsertPicture", args));
        }
    }
}

/*
 * Sets up the frame engine that wires this application's commands, context menus, recent-files
 * list and clipboard into the shared office control engine, and keeps every open frame in step
 * when the skin, culture or UX layout changes. The constructor installs the managers, and Init
 * must run after it to register factories, loaders and event handlers on them. Several static
 * handlers choose which context menu to open from the current frame's slide type or selected
 * object type. Messages from three external add-ins, identified by fixed manifest ids, arrive
 * through OnReceiveAddinData and are routed by id. Layout-designer messages are JSON commands, and
 * speech-to-text messages are either four-character codes or text forwarded to the frame.
 */
using System;
using System.Collections.Generic;
using System.Text;

using HslAppModule;
using BriraTor;
using Talretec.Office.Util;
using Newtonsoft.Json;
using Talretec.Foundation.Interface;
using Hsl.Define;

namespace Hsl
{
    public partial class HslFrameEngine : Talretec.Frame.FrameEngine
    {
        /// <summary>
        /// Manifest id of the layout designer add-in. OnReceiveAddinData, IsUseableExternalAddin
        /// and the skin-change notice all compare against or send to this exact string.
        /// </summary>
        public string ExternalAddin_LayoutDesignerID
        {
            get { return "7626a195-88c6-41cc-800d-7d847f1ba8f9"; }
        }

        public string ExternalAddin_ImageAnalyzerID
        {
            get { return "5136D8F6-A057-4FE1-8AE9-D37855FD8E9A"; }
        }

        public string ExternalAddin_SpeechToText
        {
            get { return "a96300ec-084a-40fe-ba4f-09d157454966"; }
        }

        /// <summary>
        /// The base is built with false. One HslCommandManager object serves as both the app
        /// command manager and the DRM manager, so both roles share its state.
        /// </summary>
        public HslFrameEngine()
            : base(false)
        {
            CommandManager.CommandFactory = new HslCommandFactory();

            HslCommandManager commandManager = new HslCommandManager();
            CommandManager.AppCommandManager = commandManager;
            CommandManager.AppDRMManager = commandManager;

            // The control engine must exist before the next two lines, because the context menu
            // and recent managers are created against it.
            ControlEngine = new Talretec.Office.Dlg.OfficeDlgControlEngine(new HslOfficeFramework(), false, false, false, false, false);
            ControlEngine.ContextMenuManager = new HslContextMenuManager(ControlEngine);
            ControlEngine.RecentManager = new HslRecentManager();
        }

        /// <summary>
        /// Factory override that builds a fresh engine through the same constructor, so the copy
        /// gets the same managers.
        /// </summary>
        public override Talretec.Frame.FrameEngine Create()
        {
            return new HslFrameEngine();
        }

        /// <summary>
        /// Lets the base initialise first, then hooks this engine's handlers and command flags onto
        /// the managers it set up. It always reports true, whatever the base returned.
        /// </summary>
        public override bool Init(string productName, string versionName, string appName, string uxXmlName = null, string skinName = null, string cultureName = null, string helpMainUrl = null)
        {
            base.Init(productName, versionName, appName, uxXmlName, skinName, cultureName, helpMainUrl);

            // Adds the generic context menu factory to the manager installed in the constructor,
            // so Init must not run before the constructor has set ContextMenuManager.
            ControlEngine.ContextMenuManager.RegisterFactory(new Talretec.Office.Controls.Manager.ContextMenuFactory(ControlEngine));

            Talretec.Office.Controls.LoaderRegister.Register(this);

            // Handlers are registered by control id and event name. Clipboard sites are added and
            // removed as that control initialises and uninitialises, and the dictionary workspace
            // gets the search-on-show behaviour.
            FrameManager.RegisterEventHandler("IDC_Clipboard", "Initialized", clipboard_Initialized);
            FrameManager.RegisterEventHandler("IDC_Clipboard", "Uninitialized", clipboard_Uninitialized);
            FrameManager.RegisterEventHandler("IDC_WORKSPACE_Dic", "VisibilityChanged", item_VisibilityChanged);
            FrameManager.SkinChanged += FrameManager_SkinChanged;
            FrameManager.CultureChanged += FrameManager_CultureChanged;
            FrameManager.UxXmlChanged += FrameManager_UxXmlChanged;

            // With the DisableOnlineService option set, the translate and web video commands are
            // marked as not custom. Without it their flags are left as they are.
            if (ControlEngine.Framework.IsOption("DisableOnlineService"))
            {
                CommandManager.SetIsCustom("TranslateButton", false);
                CommandManager.SetIsCustom("WebVideo", false);
            }

            // Unlike the two flags above, this one is cleared on every start.
            CommandManager.SetIsCustom("OfficeTalkWorkspace", false);

            return true;
        }

        /// <summary>
        /// Routes add-in traffic by manifest id. The target is always the current frame, which may
        /// be null, and every handler must cope with that.
        /// </summary>
        public override string OnReceiveAddinData(Talretec.Foundation.UI.Addin.AddinAdapter adapter, string data, string targetFrameId = null)
        {
            HslFrame targetFrame = HslApp.Instance.Current;

            if (adapter.Manifest.Id == ExternalAddin_LayoutDesignerID)
            {
                return OnReceiveLayoutDesignerAddinData(targetFrame, adapter, data);
            }
            else if (adapter.Manifest.Id == ExternalAddin_ImageAnalyzerID)
            {
                // Image analyzer messages go through the same handler as the layout designer, so
                // both add-ins share the same JSON command set.
                return OnReceiveLayoutDesignerAddinData(targetFrame, adapter, data);
            }
            else if (adapter.Manifest.Id == ExternalAddin_SpeechToText)
            {
                return OnReceiveSpeechToTextAddinData(targetFrame, adapter, data);
            }

            // An unknown add-in id gets an empty reply.
            return "";
        }

        /// <summary>
        /// The office clipboard list came on the screen: the engine fills it as a clipboard site.
        /// </summary>
        private static void clipboard_Initialized(object sender, EventArgs eventArgs)
        {
            Talretec.Office.Controls.Widgets.Clipboard clipboard = sender as Talretec.Office.Controls.Widgets.Clipboard;
            if (clipboard != null)
            {
                HslApp.Instance.AppProxy.RegisterClipboardSite(clipboard);
            }
        }

        /// <summary>
        /// Mirror of clipboard_Initialized: drops the clipboard from the app proxy's sites when the
        /// control goes away.
        /// </summary>
        private static void clipboard_Uninitialized(object sender, EventArgs eventArgs)
        {
            Talretec.Office.Controls.Widgets.Clipboard clipboard = sender as Talretec.Office.Controls.Widgets.Clipboard;
            if (clipboard != null)
            {
                HslApp.Instance.AppProxy.UnregisterClipboardSite(clipboard);
            }
        }

        /// <summary>
        /// Stops any running preview show on the current frame. Nothing happens when there is no
        /// frame or no show manager.
        /// </summary>
        private static void AnimationOptionButton_SubmenuOpend(object sender, EventArgs eventArgs)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.ShowManager != null)
            {
                frame.ShowManager.StopPreviewShow();
            }
        }

        /// <summary>
        /// Fires when the dictionary workspace changes visibility. When it becomes visible while
        /// text is being edited, the word search is filled with the text from the marker and run.
        /// Nothing is done when no frame is current.
        /// </summary>
        private static void item_VisibilityChanged(object sender, EventArgs eventArgs)
        {
            var item = sender as Talretec.Controls.Views.WorkspaceItem;

            if (item.VisibilityStatus == Talretec.Foundation.Interface.AttrType.Visibility.Show)
            {
                if (HslApp.Instance.Current == null)
                {
                    return;
                }

                // The text is taken only while the marker is in text editing. Otherwise str is
                // empty and nothing is searched.
                var marker = HslApp.Instance.Current.FrameProxy.GetMarker();
                if (marker != null)
                {
                    string str = marker.IsTextEditing() ? marker.GetTextString(true, false) : "";
                    if (str != "")
                    {//데이터가 존재하는 경우, 단축키 등을 이용해서 단어검색사전이 보여진 경우
                        if (HslApp.Instance.Current == null)
                        {
                            return;
                        }

                        // The search box is found by id, searching the workspace's children. If it
                        // is missing or not text-editable, the handler quits before writing any
                        // text.
                        Talretec.Foundation.Interface.ITalretecTextEditable comboEdit =
                            item.Find("IDC_COMBO_SearchWord", true) as Talretec.Foundation.Interface.ITalretecTextEditable;
                        if (comboEdit == null)
                        {
                            return;
                        }

                        comboEdit.Text = str;

                        // The combo text must be set before this runs, because the SearchDic actor
                        // searches for whatever the box holds.
                        HslApp.ActorManager.Run("SearchDic");
                    }
                }
            }
        }

        /// <summary>
        /// Opens the layout-change menu with the clicked widget as both owner and target.
        /// </summary>
        private static void ChangeLayout_ExecuteContextMenu(object sender, EventArgs eventArgs)
        {
            var owner = sender as Talretec.Controls.Widgets.Widget;

            HslApp.ContextMenuManager.Open("IDC_ChangeLayoutWSMenu", owner, owner);
        }

        private static void ChangeBackGround_ExecuteContextMenu(object sender, EventArgs eventArgs)
        {
            var owner = sender as Talretec.Controls.Widgets.Widget;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // Picks a background menu from the work page type. For a slide page or slide master,
            // having more than one slide master chooses the variant that also covers the masters.
            // For example, a slide page with 2 masters gives IDC_BackgroundStyleMasterPageMenu,
            // and with 1 master it gives IDC_BackgroundStylePageMenu.
            string menuID;
            var type = frame.GetWorkPageSlideType();
            switch (type)
            {
                case HslDef.HslSlideType.HslSlidePage:
                    if (frame.GetSlideMasterCount() > 1)
                    {
                        menuID = "IDC_BackgroundStyleMasterPageMenu";
                    }
                    else
                    {
                        menuID = "IDC_BackgroundStylePageMenu";
                    }
                    break;
                case HslDef.HslSlideType.HslSlideMaster:
                    if (frame.GetSlideMasterCount() > 1)
                    {
                        menuID = "IDC_BackgroundStyleMasterAllMenu";
                    }
                    else
                    {
                        menuID = "IDC_BackgroundStyleMasterMenu";
                    }
                    break;
                case HslDef.HslSlideType.HslSlideLayout:
                    menuID = "IDC_BackgroundStyleLayoutMenu";
                    break;
                case HslDef.HslSlideType.HslSlideNote:
                    menuID = "IDC_BackgroundStyleNoteMenu";
                    break;
                case HslDef.HslSlideType.HslNoteMaster:
                    menuID = "IDC_BackgroundStyleNoteMasterMenu";
                    break;
                case HslDef.HslSlideType.HslHandoutMaster:
                    menuID = "IDC_BackgroundStyleHandoutMenu";
                    break;
                // Any other slide type opens no menu.
                default:
                    return;
            }

            HslApp.ContextMenuManager.Open(menuID, owner, owner);
        }

        /// <summary>
        /// Opens a theme menu for the theme list item that was clicked. It returns without a menu
        /// unless there is a widget owner, a current frame with a marker and UI helper, and view
        /// event args whose first added data is a List widget.
        /// </summary>
        private static void ChangeTheme_ExecuteContextMenu(object sender, EventArgs eventArgs)
        {
            var owner = sender as Talretec.Controls.Widgets.Widget;
            if (owner == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.GetMarker() == null)
            {
                return;
            }

            if (frame.GetUIHelper() == null)
            {
                return;
            }

            var args = eventArgs as Talretec.Controls.Views.ViewEventArgs;
            if (args == null)
            {
                return;
            }

            // AddedDatas is indexed at 0 without a length check, so the event must carry at least
            // one added item.
            var widget = args.AddedDatas[0] as Talretec.Controls.Widgets.Widget;
            if (widget == null)
            {
                return;
            }

            var list = widget as Talretec.Controls.Widgets.List;
            if (list == null)
            {
                return;
            }

            string strMenuID;
            HslDef.HslSlideType slideType;

            slideType = frame.GetWorkPageSlideType();
            switch (slideType)
            {
                case HslDef.HslSlideType.HslSlidePage:
                    // On a slide page, the current-theme group gets the page menu. Any other list
                    // gets the default menu. Both switch to the master variant when there is more
                    // than one slide master.
                    if (list.Id == "IDC_CurrentThemeGroup")
                    {
                        if (frame.GetSlideMasterCount() > 1)
                        {
                            strMenuID = "IDC_ThemeMasterPageMenu";
                        }
                        else
                        {
                            strMenuID = "IDC_ThemePageMenu";
                        }
                    }
                    else
                    {
                        if (frame.GetSlideMasterCount() > 1)
                        {
                            strMenuID = "IDC_ThemeMasterPageMasterDefaultMenu";
                        }
                        else
                        {
                            strMenuID = "IDC_ThemeMasterPageDefaultMenu";
                        }
                    }
                    break;
                // Master and layout pages share one menu. Other slide types, such as notes or
                // handouts, get none.
                case HslDef.HslSlideType.HslSlideMaster:
                case HslDef.HslSlideType.HslSlideLayout:
                    strMenuID = "IDC_ThemeMasterLayout";
                    break;
                default:
                    return;
            }

            // User themes get a copy of the menu loaded by id with a remove entry added, so the
            // RemoveTheme command is offered only for them. If the IDS_Remove string is missing,
            // the menu opens without the entry.
            if (widget.Id == "IDC_UserThemeGroup")
            {
                string str_str_Remove = HslApp.StringManager.GetString("IDS_Remove");
                Talretec.Controls.Views.ContextMenu menu =
                    HslApp.ContextMenuManager.Load(strMenuID);

                if (!string.IsNullOrEmpty(str_str_Remove))
                {
                    menu.Add(str_str_Remove, "RemoveTheme", null); // 아이템 추가
                }

                HslApp.ContextMenuManager.Open(menu, owner, widget);
            }
            else
            {
                HslApp.ContextMenuManager.Open(strMenuID, owner, widget);
            }
        }

        private static void ChangeTableStyle_ExecuteContextMenu(object sender, EventArgs eventArgs)
        {
            var owner = sender as Talretec.Controls.Widgets.Widget;

            HslApp.ContextMenuManager.Open("IDC_TableStyleMenu", owner, owner);
        }

        private static void FillOverlay_ExecuteContextMenu(object sender, EventArgs eventArgs)
        {
            var owner = sender as Talretec.Controls.Widgets.Widget;

            HslApp.ContextMenuManager.Open("IDC_FillOverlayMenu", owner, owner);
        }

        /// <summary>
        /// Chooses the shape style menu from the type of the first selected object. A connection
        /// gets the connection variant, a shape or text box gets the general one, and any other
        /// type opens nothing.
        /// </summary>
        private static void ChangeShapeStyle_ExecuteContextMenu(object sender, EventArgs eventArgs)
        {
            var owner = sender as Talretec.Controls.Widgets.Widget;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            var objType = frame.GetObjectTypeAtFirst();
            string menuId = string.Empty;

            if (objType == HslDef.HslObjectType.HslObjectTypeConnection)
            {
                menuId = "IDC_ShapeStyleConnection";
            }
            else if (objType == HslDef.HslObjectType.HslObjectTypeShape || objType == HslDef.HslObjectType.HslObjectTypeTextBox)
            {
                menuId = "IDC_ShapeStyle";
            }
            else
            {
                return;
            }
            // Opens nothing unless the args are ViewEventArgs. The first added data, which may not
            // be a widget, becomes the menu target.
            var args = eventArgs as Talretec.Controls.Views.ViewEventArgs;
            if (args != null)
            {
                HslApp.ContextMenuManager.Open(menuId, owner, args.AddedDatas[0] as Talretec.Controls.Widgets.Widget);
            }
        }

        #region External Addin Functions
        
        /// <summary>
        /// The app framework reskins first, then each frame. After that, the layout designer and
        /// image analyzer add-ins each get a JSON message whose Command is SkinChanged, so they can
        /// restyle themselves.
        /// </summary>
        private void FrameManager_SkinChanged(object sender, EventArgs e)
        {
            HslApp.Framework.ChangedSkin();

            // The frame count is read once before the loop, and null frames are skipped.
            for (int i = 0, cnt = HslApp.Instance.GetFrameCount(); i < cnt; i++)
            {
                HslFrame frame = HslApp.Instance.GetAt(i);
                if (frame != null)
                {
                    frame.ChangedSkin();
                }
            }

            var addinData = new TalretecAddinJsonData();
            addinData.Command = "SkinChanged";
            SendDataToAddin(this.ExternalAddin_LayoutDesignerID, Newtonsoft.Json.JsonConvert.SerializeObject(addinData));
            SendDataToAddin(this.ExternalAddin_ImageAnalyzerID, Newtonsoft.Json.JsonConvert.SerializeObject(addinData));
        }

        /// <summary>
        /// Tells every non-null frame that the UI culture changed.
        /// </summary>
        private void FrameManager_CultureChanged(object sender, EventArgs e)
        {
            for (int i = 0, cnt = HslApp.Instance.GetFrameCount(); i < cnt; i++)
            {
                HslFrame frame = HslApp.Instance.GetAt(i);
                if (frame != null)
                {
                    frame.ChangedCulture();
                }
            }
        }

        /// <summary>
        /// A UX XML change is passed to each frame as a theme change.
        /// </summary>
        private void FrameManager_UxXmlChanged(object sender, EventArgs e)
        {
            for (int i = 0, cnt = HslApp.Instance.GetFrameCount(); i < cnt; i++)
            {
                HslFrame frame = HslApp.Instance.GetAt(i);
                if (frame != null)
                {
                    frame.ChangedTheme();
                }
            }
        }

        /// <summary>
        /// An add-in counts as usable when its manifest id is a key among the loaded add-in
        /// adapters. Any other type gives false.
        /// </summary>
        public bool IsUseableExternalAddin(HslDef.HslExternalAddinType type)
        {
            switch (type)
            {
                case HslDef.HslExternalAddinType.LayoutDesigner:
                    return (AddinManager.AddinAdapters.ContainsKey(this.ExternalAddin_LayoutDesignerID) == true);
                case HslDef.HslExternalAddinType.ImageAnalyzer:
                    return (AddinManager.AddinAdapters.ContainsKey(this.ExternalAddin_ImageAnalyzerID) == true);
                case HslDef.HslExternalAddinType.SpeechToText:
                    return (AddinManager.AddinAdapters.ContainsKey(this.ExternalAddin_SpeechToText) == true);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only speech-to-text commands are handled. Command 0 sends the single-character message C
        /// and command 1 sends B, and value is not used. Any other type or command returns false
        /// without sending anything.
        /// </summary>
        public bool ExecuteExternalAddinCommand(HslDef.HslExternalAddinType type, int commandId, int value)
        {
            if (type == HslDef.HslExternalAddinType.SpeechToText)
            {
                if (commandId == 0)
                {
                    SendDataToAddin(ExternalAddin_SpeechToText, "C");
                    return true;
                }
                else if (commandId == 1)
                {
                    SendDataToAddin(ExternalAddin_SpeechToText, "B");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles layout designer and image analyzer messages, which are JSON with a Command
        /// field. The marker comes from the target frame, and commands that need it do nothing when
        /// there is no frame. Each reply is JSON, or an empty string when the command is unknown or
        /// yields nothing.
        /// </summary>
        private string OnReceiveLayoutDesignerAddinData(HslFrame targetFrame, Talretec.Foundation.UI.Addin.AddinAdapter adapter, string data)
        {
            HslMarker marker = null;
            if (targetFrame != null)
            {
                marker = targetFrame.FrameProxy.GetMarker();
            }

            // The message is parsed once to read Command. Commands that carry stream data parse it
            // again as the richer type.
            var addinData = JsonConvert.DeserializeObject<TalretecAddinJsonData>(data);
            if (addinData.Command == "GetSelectedGVMLStream")
            {
                if (marker != null)
                {
                    return JsonConvert.SerializeObject(new TalretecAddinJsonStreamData()
                    {
                        Command = "SelectedGVMLStream",
                        StreamData = marker.SelectFormsGVMLStream()
                    });
                }
            }
            else if (addinData.Command == "AddFormsFromGVMLStream")
            {
                // Adding forms needs the page size for placement. The engine asks the same add-in
                // synchronously with a GetPageSize request and reads Width and Height from its
                // reply. Nothing is added if the stream is empty or the reply is empty.
                TalretecAddinJsonStreamData acceptAddinData = JsonConvert.DeserializeObject<TalretecAddinJsonStreamData>(data);
                if (acceptAddinData.StreamData != null && acceptAddinData.StreamData.Count > 0)
                {
                    var requestAddinData = new TalretecAddinJsonData();
                    requestAddinData.Command = "GetPageSize";
                    // The reply of SendDataToAddin is the add-in's answer, so this is a nested
                    // round trip inside the add-in's own call.
                    var submitData = SendDataToAddin(adapter.Manifest.Id, JsonConvert.SerializeObject(requestAddinData));
                    if (submitData != null && submitData.Length > 0)
                    {
                        var sizeData = JsonConvert.DeserializeObject<TalretecAddinJsonSizeData>(submitData);
                        if (marker != null)
                        {
                            marker.AddFormsFromGVMLStream(acceptAddinData.StreamData, sizeData.Width, sizeData.Height);
                        }
                    }
                }
            }
            else if (addinData.Command == "AddLayoutFromGVMLStream")
            {
                TalretecAddinJsonStreamData acceptAddinData = JsonConvert.DeserializeObject<TalretecAddinJsonStreamData>(data);
                if (acceptAddinData.StreamData != null && acceptAddinData.StreamData.Count > 0)
                {
                    if (marker != null)
                    {
                        marker.ApplyLayoutFromStream(acceptAddinData.StreamData);
                    }
                }
            }
            else if (addinData.Command == "GetLoadImage")
            {
                // Shows the image file dialog. The chosen file path is returned in a LoadImage
                // reply, and a cancelled dialog falls through to an empty reply.
                HslFileDialogManager.HslFileDialogInfo info = null;
                if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.ImageAnalyzer, "", out info) == true)
                {
                    if (info != null)
                    {
                        return JsonConvert.SerializeObject(new TalretecAddinJsonPathData()
                        {
                            Command = "LoadImage",
                            Path = info.FileName
                        });
                    }
                }
            }
            else if (addinData.Command == "GetScreenShot")
            {
                // Shows the screen capture dialog. If the user confirms and a bitmap was selected,
                // the image is returned as PNG bytes in a ScreenShot reply.
                var screenShotDlg = new Talretec.Office.Dlg.ScreenShotDlg(HslApp.ControlEngine);
                if (screenShotDlg.ShowDialog() == true)
                {
                    System.Windows.Media.Imaging.BitmapSource image = screenShotDlg.GetSelectedBitmap();
                    if (image != null)
                    {
                        var acceptAddinData = new TalretecAddinJsonStreamData();
                        acceptAddinData.Command = "ScreenShot";
                        acceptAddinData.StreamData = new List<byte>();

                        // The bitmap goes through a temporary PNG file to get its encoded bytes.
                        // If saving fails, the reply is still sent with an empty byte list.
                        string fileName = PathUtil.GetTempGuidFileName("png");
                        var imagePic = new Talretec.Controls.Image(image);
                        if (imagePic.SavePng(fileName))
                        {
                            // Reads the file one byte at a time, up to its length, into the stream
                            // list.
                            System.IO.FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open);
                            for (int i = 0; i < file.Length; ++i)
                            {
                                acceptAddinData.StreamData.Add((byte)file.ReadByte());
                            }
                            file.Dispose();
                        }
                        imagePic.Dispose();
                        // The temporary file is removed whether or not saving succeeded.
                        Talretec.Util.PathUtil.Remove(fileName);

                        return JsonConvert.SerializeObject(acceptAddinData);
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Handles speech-to-text messages. A four-character message is a command code, and any
        /// other non-empty text is passed on to the frame. It returns an empty string when there is
        /// no frame or no data.
        /// </summary>
        private string OnReceiveSpeechToTextAddinData(HslFrame targetFrame, Talretec.Foundation.UI.Addin.AddinAdapter adapter, string data)
        {
            if (targetFrame == null || string.IsNullOrEmpty(data))
            {
                return "";
            }

            var addinType = HslDef.HslExternalAddinType.SpeechToText;
            // A four-character message is laid out as kind, flag, command digit and value digit.
            // Kind A runs an action and kind U queries UI state. Any other kind falls through to
            // an empty reply.
            if (data.Length == 4) // 규약에 정의된 4 바이트 단위 데이터
            {
                // The third character is one hex digit OR'd into 0xD900 to form the command id,
                // and the fourth is the hex value. For example, A0D5 gives comm 0xD90D and val 5.
                // A character that is not a hex digit makes Convert.ToInt32 throw.
                int comm = 0xD900 | Convert.ToInt32(string.Format("{0}", data[2]), 16);
                int val = Convert.ToInt32(string.Format("{0}", data[3]), 16);
                if (data[0] == 'A') // 액션 실행
                {
                    int itemID = 0;
                    int stateType = 0;
                    // Two commands carry a value and get an item id and state type. Four commands
                    // run with no value, and any other code is answered with 0:0 and not run.
                    switch (comm)
                    {
                        case HslAID.HSLAID_STT_DISPLAY_POSITION: itemID = 714; stateType = 0x4000; break;
                        case HslAID.HSLAID_STT_DISPLAY_TEXTSIZE: itemID = 715; stateType = 0x4000; break;
                        case HslAID.HSLAID_STT_ENABLE:
                        case HslAID.HSLAID_STT_VISIBLE:
                        case HslAID.HSLAID_STT_SAVECONTENTS:
                        case HslAID.HSLAID_STT_SERVICE_STARTSTOP:
                            break;
                        default:
                            return "0:0"; //unknown action
                    }

                    if (itemID == 0)
                    {
                        targetFrame.ExecuteAction(comm);
                    }
                    else
                    {
                        // The value is passed as an unsigned int under state type 0x4000 in a
                        // parameter set keyed by the item id. The set is disposed right after the
                        // call.
                        TalretecParameterSet param = new TalretecParameterSet(itemID);//레이아웃적용
                        param.SetUInt(stateType, Def.PIT_UI4, val);
                        targetFrame.ExecuteSetAction(comm, param);
                        param.Dispose();
                        param = null;
                    }
                }
                else if (data[0] == 'U') // UI 상태
                {
                    HslUIHelper uiHelper = targetFrame.FrameProxy.GetUIHelper();
                    if (uiHelper == null)
                    {
                        return "0:0";
                    }
                    // A T in the second character sets the 0x10000000 bit on the value before the
                    // query.
                    if (data[1] == 'T')
                    {
                        val |= 0x10000000; // check temporary command
                    }
                    int retVal = 0;
                    bool retEnabled = uiHelper.GetExternalAddInCommandValue((int)addinType, comm, val, ref retVal);
                    // The reply is the enabled flag and the value joined by a colon. For example,
                    // enabled with value 3 gives 1:3, and a missing UI helper gives 0:0.
                    return string.Format("{0}:{1,1:D1}", retEnabled ? '1' : '0', retVal);
                }
            }
            else
            {
                // Non-code text is sent to the frame at once with the flag false.
                HslAppProxy.GetInstance().SendExternalAddinData((int)addinType, targetFrame.FrameProxy, false, data);
                // A second, empty send with the flag true is queued on the frame window's
                // dispatcher. It therefore runs after the current work on that thread, not inside
                // this call.
                targetFrame.FrameWindow.Dispatcher.BeginInvoke(new Action(() => { HslAppProxy.GetInstance().SendExternalAddinData((int)addinType, targetFrame.FrameProxy, true, ""); }), System.Windows.Threading.DispatcherPriority.Normal);
            }

            return "";
        }
        #endregion
    }
}

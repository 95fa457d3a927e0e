/*
 * Specializes the frame engine for the viewer. Its constructor installs the app's command factory
 * and command manager, a dialog-capable control engine and that engine's factories and managers.
 * Init registers the custom widget loaders and turns commands off according to framework options.
 * It also answers add-ins: OnReceiveAddinData parses the JSON an add-in sends, handles service
 * frame mode and PDF saving itself, and forwards everything else to the current frame. Exit tells
 * the current frame about each add-in before the base shutdown. Most requests act on the current
 * frame of HwpBaseFrameManager<HwpViewerFrame>, so they expect a frame to exist.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Hwp
{
    using System.ComponentModel;

    using Talretec.Controls.Native;
    using Hwp.Dlg;
    using Talretec.Controls;
    using Talretec.Frame;
    using Talretec.Office.Dlg;
    using Talretec.Office.Util;
    using Talretec.Office.Controls.Manager;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Talretec.Controls.Manager;
    using Talretec.Controls.Views;
    using Hwp.XControl;
    using Talretec.Foundation.UI.Addin;
    using BriraTor;
    using HwpAppModule;
    using HwpDialogModule;
    using HwpEngineWrapper;
    using Talretec.Util;
    using System.IO;

    class HwpFrameEngine : FrameEngine
    {
        /// <summary>
        /// The same HwpCommandManager serves as app command manager and DRM manager; the control
        /// engine is the dialog engine that holds the XControl dialog manager.
        /// </summary>
        public HwpFrameEngine()
            : base(false)
        {
            // The command factory is set on the base class's command manager before its app-level
            // managers are filled in.
            this.CommandManager.CommandFactory = new HwpCommandFactory();

            HwpCommandManager appCommandManager = new HwpCommandManager();
            this.CommandManager.AppCommandManager = appCommandManager;
            this.CommandManager.AppDRMManager = appCommandManager;

            // The control engine is replaced here, so the updater, actor, context menu, recent and
            // AI managers below are set on this new engine.
            this.ControlEngine = new HwpControlEngine(new HwpOfficeFramework());
            this.ControlEngine.UpdaterManager.UpdaterFactory = new Hwp.Updater.HwpUpdaterFactory();
            this.ControlEngine.ActorManager.ActorFactory = new Hwp.Actor.HwpActorFactory();

            this.ControlEngine.ContextMenuManager = new HwpContextMenuManager(this.ControlEngine);
            this.ControlEngine.RecentManager = new HwpRecentManager();
            this.ControlEngine.OfficeAIManager = new HwpOfficeAIManager(this.ControlEngine);
        }

        /// <summary>
        /// 프레임 지원을 위한 다이얼로지컨트롤 객체 생성
        /// </summary>
        public void CreateXDialogManager()
        {
            // Both overloads call static HwpControlEngine methods and need the control engine to
            // be an HwpControlEngine; HwpApp.InitAppEngine uses this no-argument form.
            HwpControlEngine.CreateXDialogManager(ControlEngine as HwpControlEngine);
        }

        /// <summary>
        /// 프레임 지원을 위한 다이얼로지컨트롤 객체 생성(인자로 넘겨진 매니저로 생성)
        /// </summary>
        public void CreateXDialogManager(HwpXControlManager manager)
        {
            HwpControlEngine.CreateXDialogManager(manager, ControlEngine as HwpControlEngine);
        }

        /// <summary>
        /// 프레임 지원을 위한 다이얼로지컨트롤 객체 해제
        /// </summary>
        public void ReleaseXDialogManager()
        {
            // Releases through a static call that takes no engine; HwpApp.ExitAppEngine calls it
            // after the native proxy is disposed.
            HwpControlEngine.ReleaseXDialogManager();
        }

        /// <summary>
        /// 기본 단위가 바뀌면 모든 프레임을 갱신
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Frames are refreshed, with update flag 8, only when DefaultUnit changes; every other
            // property name is ignored.
            if (e.PropertyName.Equals("DefaultUnit"))
            {
                HwpBaseFrameManager<HwpViewerFrame>.Instance.UpdateFrames(8);
            }
        }

        /// <summary>
        /// 스킨 변경 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnSkinChanged(object sender, EventArgs e)
        {
            // HTML 컨트롤을 사용하는 컨트롤의 스킨을 업데이트 한다.
            HwpEngineSiteCli.GetInstance().OnNotify(6);

            // 컨트롤 스킨을 업데이트 한다.
            HwpBaseFrameManager<HwpViewerFrame>.Instance.UpdateFrames(128);
        }

        /// <summary>
        /// UXXML 캐시 변경 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnUxXmlChanged(object sender, EventArgs e)
        {
            // Refreshes frames with the same update flag, 128, as a skin change, but without first
            // notifying the engine.
            HwpBaseFrameManager<HwpViewerFrame>.Instance.UpdateFrames(128);
        }

        /// <summary>
        /// Returns an empty string for a missing key and the value's ToString otherwise.
        /// </summary>
        protected string GetJsonValue (Dictionary<string, object> jsonObject , string key)
        {
            if(!jsonObject.ContainsKey(key))
            {
                return "";
            }
            else
            {
                return jsonObject[key].ToString();
            }
        }

        /// <summary>
        /// 부가기능에서 보내온 JSON 데이터를 처리합니다.
        /// </summary>
        /// <param name="adapter"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override string OnReceiveAddinData(AddinAdapter adapter, string data, string targetFrameId)
        {
            // The base class handles the request first, and any non-empty answer from it is
            // returned unchanged.
            string result = base.OnReceiveAddinData(adapter, data, targetFrameId);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            // Requests from an adapter with no manifest or no manifest id get a null answer.
            if (adapter == null || adapter.Manifest == null || string.IsNullOrEmpty(adapter.Manifest.Id))
            {
                return null;
            }

            try {
                // Nested JSON objects and arrays arrive as Newtonsoft JToken values inside the
                // dictionary. A body of JSON null gives a null dictionary and a null answer, while
                // malformed JSON throws into the catch below.
                Dictionary<string, object> dicData = JsonConvert.DeserializeObject<Dictionary<string, object>>(data);
                if (dicData == null)
                {
                    return null;
                }

                if (dicData.ContainsKey(AddinJsonKey.CommandName))
                {
                    object commandName = dicData[AddinJsonKey.CommandName];
                    if (commandName != null)
                    {
                        // A non-string command name becomes null through the as cast and matches
                        // no case; unknown names fall through to the generic Function path.
                        switch (commandName as string)
                        {
                            case AddinCommandName.StartServiceFrameMode:
                                // Both service-mode commands act on the current frame and answer
                                // null. With no current frame, the null reference ends up in the
                                // catch and comes back as an error answer.
                                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StartServiceFrameMode();
                                return null;
                            case AddinCommandName.CloseServiceFrameMode:
                                // Restores only when the frame is in service mode, so a close
                                // request outside that mode does nothing.
                                if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.IsServiceFrameMode())
                                {
                                    HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.RestoreNormalFrameMode();
                                }
                                return null;
                            case AddinCommandName.SavePDF:
                                if (!dicData.ContainsKey(AddinJsonKey.Data))
                                    return MakeJsonResult("-1", AddinJsonError.NoExistKey);

                                // The Data value is turned back into JSON text and read as string
                                // pairs. SavePdfAction's bool result is then sent as its ToString
                                // text, True or False.
                                Dictionary<string, string> pdfData = JsonConvert.DeserializeObject<Dictionary<string, string>>(dicData[AddinJsonKey.Data].ToString());
                                return MakeJsonResult(SavePdfAction(pdfData).ToString());
                        }
                    }
                }

                {
                    // targetDocID stays -1 unless the request names a DocID.
                    var targetDocID = -1;
                    string strResult = String.Empty;

                    if (dicData.ContainsKey("Function"))
                    {
                        string functionName = dicData["Function"].ToString();
                        string addinKey = "";
                        // RegisterNotify is answered here. The adapter's key is found by reference
                        // among the add-in manager's adapters and stays empty if none matches.
                        // Args is read as a JSON array whose items become strings, and the current
                        // frame receives them through ExecuteCommand_SetHwpCtrl with -1.
                        if (functionName == "RegisterNotify")
                        {
                            foreach (KeyValuePair<string, AddinAdapter> pair in this.AddinManager.AddinAdapters)
                            {
                                if (ReferenceEquals(pair.Value, adapter))
                                {
                                    addinKey = pair.Key;
                                    break;
                                }
                            }

                            JArray args = dicData["Args"] as JArray;
                            List<string> argList = new List<string>();
                            for (int index = 0; index < args.Count; index++)
                            {
                                argList.Add(args[index].ToString());
                            }

                            HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.ExecuteCommand_SetHwpCtrl(-1, addinKey, argList);
                            strResult = "{\"Function\" : \"RegisterNotify\", \"Result\" : true}";
                            return strResult;
                        }
                    }
                    
                    // Convert.ToInt32 throws on a non-numeric DocID, and the catch turns that into
                    // an error answer.
                    if (dicData.ContainsKey("DocID"))
                        targetDocID = Convert.ToInt32(GetJsonValue(dicData, "DocID"));                        
                    
                    // Every other function gets the raw request text, not the parsed dictionary.
                    strResult = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.ExecuteCommand_HwpCtrl(targetDocID, data);
                    // An empty answer is replaced. With Function "Find", it becomes {Find: 0},
                    // with the name unquoted; without Function, it becomes {"-1" : 0}.
                    if (strResult.Length == 0)
                    {
                        if (dicData.ContainsKey("Function"))
                            strResult = "{" + dicData["Function"].ToString() + ": 0}";
                        else
                            strResult = "{\"-1\" : 0}";
                    }
                    return strResult;
                }
            }
            catch(Exception ex)
            {
                // Any exception in parsing or dispatch is answered with MakeJsonResult("-1",
                // message) instead of propagating to the add-in host.
                return MakeJsonResult("-1", ex.Message);
            }
        }

        /// <summary>
        /// 프로그램 종료 시점에서 실행해야 할 함수를 처리합니다.
        /// </summary>
        /// <returns></returns>
        public override void Exit()
        {
            // Each registered add-in key is sent to the current frame with -3 before the base
            // shutdown runs. With no current frame, no add-in is notified.
            foreach (KeyValuePair<string, AddinAdapter> pair in this.AddinManager.AddinAdapters)
            {
                if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current != null)
                {
                    HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.ExecuteCommand_SetHwpCtrl(-3, pair.Key, null);
                }
            }

            base.Exit();
        }

        /// <summary>
        /// PDF 저장 하기
        /// </summary>
        /// <param name="data"></param>
        private bool SavePdfAction(object data)
        {
            // The data must be a Dictionary<string, string>; anything else, or an empty
            // dictionary, fails at once.
            var dictData = data as Dictionary<string, string>;
            if (dictData == null || dictData.Count == 0)
                return false;

            // Without a non-empty SavePath, the save fails before any folder or action is created.
            string path = dictData.ContainsKey("SavePath") == true ? dictData["SavePath"].ToString() : "";
            if (string.IsNullOrEmpty(path))
                return false;

            // 디렉토리 생성
            try
            {
                // Creates the target folder and any missing parents. A path with no directory
                // part, or an invalid one, throws here and the save reports false.
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            }
            catch (Exception) { return false; }            

            HwpEngineWrapper.HwpAction action = new HwpEngineWrapper.HwpAction(HwpEngineWrapper.HwpActionManager.GetInstance());
            if (action == null)
                return false;

            // The action manager builds the action for the save-as-PDF id. The action then runs
            // with a parameter set that holds the path and the format text "PDF" under the
            // engine's numeric ids.
            HwpEngineWrapper.HwpActionContext context = new HwpEngineWrapper.HwpActionContext(HwpAID.HWPAID_FILE_SAVE_AS_PDF);
            if (context == null)
                return false;

            bool result = false;
            HwpEngineWrapper.HwpActionManager.GetInstance().CreateAction(action, context);

            if (action != null)
            {
                TalretecParameterSet param = new TalretecParameterSet(12367);

                param.SetString(28673, path);
                param.SetString(28674, "PDF");
                param.SetUInt(28678, 6, 16384);

                result = action.Execute(context, param);

                // The parameter set and action are disposed right after Execute, and the context
                // after them, whatever the result.
                param.Dispose();
                param = null;

                action.Dispose();
            }

            if(context != null)
            {
                context.Dispose();
                context = null;
            }

            // PDF 파일 사이즈 검사
            if (result == true && dictData.ContainsKey("Limit") == true)
            {
                // Limit is compared with the file length in bytes; a non-numeric, zero or negative
                // limit skips the check. Example: Limit 1000000 with a 1200000-byte file deletes
                // the file, shows the warning and returns false. A missing or empty file is
                // handled the same way.
                int limit = 0;
                int.TryParse(dictData["Limit"].ToString(), out limit);
                if (0 < limit)
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(path);
                    if (fi == null || fi.Exists == false || fi.Length == 0 || limit < fi.Length)
                    {
                        fi.Delete();
                        Talretec.Controls.MessageBox.Show(HwpApp.ControlEngine, HwpApp.ControlEngine.StringManager.GetString("IDS_FileSizeOver", false), string.Empty,
                            Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);
                        return false;
                    }
                }
            }            
            return result;
        }

        /// <summary>
        /// 활성 상태로 전환할 부가기능의 유효성을 확인합니다. 부가기능의 의존성 파일이 포함된 폴더는 부가기능별로 생성되며 다음은 폴더의 예입니다. ..\AddinRoot\theatre-web3\theatre.js
        /// </summary>
        public override bool IsEnabledAddon(AddinManifest manifest)
        {
            // Each reference must exist either as given, resolved against the current directory
            // when relative, or under the add-in root. One missing reference disables the add-in,
            // and an empty reference list enables it.
            foreach (var reference in manifest.References)
            {
                if (!File.Exists(reference) && (!File.Exists(manifest.GetAddinRootDir() + @"\" + reference)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 현재 파일이름을 가져오는 함수
        /// </summary>
        /// <returns></returns>
        public override string GetCurrentFileName()
        {
            // Requires a current frame. With no active document, or a null or empty title, the
            // name is empty.
            HwpAppDocProxy current = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument();
            if (current == null)
                return string.Empty;

            string title = current.GetTitle();
            if (!string.IsNullOrEmpty(title))
                return title;

            return String.Empty;
        }

        /// <summary>
        /// NFID의 OTT를 가져온다.
        /// </summary>
        /// <returns></returns>
        public override string GetOTT()
        {
            // The session token, account id and session check below are passed straight through to
            // the static utility.
            return NetfficeUtil.GetOTT();
        }

        /// <summary>
        /// NFID의 AccountSid를 가져온다.
        /// </summary>
        /// <returns></returns>
        public override string GetAccountSid()
        {
            return NetfficeUtil.GetAccountSid();
        }

        /// <summary>
        /// NFID의 세션 유효여부를 확인한다.
        /// </summary>
        /// <returns></returns>
        public override bool IsSessionValid()
        {
            return NetfficeUtil.IsSessionValid();
        }

        public override FrameEngine Create()
        {
            // Each call builds a complete new engine, running the constructor above with its own
            // new control engine and managers.
            return new HwpFrameEngine();
        }

        public override bool Init(string productName, string versionName, string appName, string uxXmlName = null, string skinName = null,
            string cultureName = null, string helpMainUrl = null)
        {
            // If the base initialization fails, none of the loaders or command settings below are
            // applied.
            if (base.Init(productName, versionName, appName, uxXmlName, skinName, cultureName, helpMainUrl) == false)
                return false;

            // Each custom widget tag in the UX XML is tied to its loader, and every loader
            // receives this engine.
            UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "XButton", new Hwp.XControl.XButtonLoader(this));
            UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "XGroupButton", new Hwp.XControl.XGroupButtonLoader(this));
            UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "XCanvas", new Hwp.XControl.XCanvasLoader(this));
            UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "XLineStyleCombo", new Hwp.XControl.XLineStyleComboLoader(this));
            UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "XArrowSizeCombo", new Hwp.XControl.XArrowSizeComboLoader(this));
            UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "XTreeView", new Hwp.XControl.XTreeViewLoader(this));
            UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "XStyleListView", new Hwp.XControl.XStyleListViewLoader(this));
            UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "XPrinterList", new Hwp.XControl.XPrinterListLoader(this));
            UxXmlLoader.RegisterWorkspaceItemFactory(new HwpWorkspaceItemFactory());

            UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "ComposeCharsDlgPreview", new Hwp.Dlg.ComposeCharsDlgLoader(this));

            ControlEngine.ContextMenuManager.RegisterFactory(new ContextMenuFactory(ControlEngine));

            Talretec.Office.Controls.LoaderRegister.Register(this);

            // Either option turns off the translation commands by passing false to SetIsCustom.
            // DisableOnlineService alone also turns off the send, post and asset commands below.
            if (this.ControlEngine.Framework.IsOption("DisableOnlineService") ||
                this.ControlEngine.Framework.IsOption("DisableUsesPaidTrans"))
            {
                this.CommandManager.SetIsCustom("TranslateButton", false);
                this.CommandManager.SetIsCustom("TranslateDoc", false);
                this.CommandManager.SetIsCustom("TranslatePara", false);
                this.CommandManager.SetIsCustom("TranslateText", false);
                this.CommandManager.SetIsCustom("TranslateExpert", false);
                this.CommandManager.SetIsCustom("SelectTranslationLanguage", false);
            }

            if (this.ControlEngine.Framework.IsOption("DisableOnlineService"))
            {
                this.CommandManager.SetIsCustom("SendButton", false);
                this.CommandManager.SetIsCustom("SendMailTextDlg", false);
                this.CommandManager.SetIsCustom("SendMailFileDlg", false);
                this.CommandManager.SetIsCustom("SendBrowserDlg", false);
                this.CommandManager.SetIsCustom("SendWebServerDlg", false);
                this.CommandManager.SetIsCustom("EPostButton", false);
                this.CommandManager.SetIsCustom("SendEPostDlg", false);
                this.CommandManager.SetIsCustom("SendEPostCustom", false);
                this.CommandManager.SetIsCustom("ShowEPostSampleDlg", false);
                this.CommandManager.SetIsCustom("EPostDlg", false);
                this.CommandManager.SetIsCustom("GuideEPost", false);
                this.CommandManager.SetIsCustom("DramezaAssetDlg", false);
            }

            // Checked only after HwpApp.InitAppEngine has finished. If Init runs earlier, the ODT
            // commands are left as they are, whether or not the editor is installed.
            if (HwpApp.Instance.IsInitAppEngine && !HwpNativeUtilFuncCaller.IsInstalledODTEditor())
            {
                this.CommandManager.SetIsCustom("ODTTypeDocument", false);
                this.CommandManager.SetIsCustom("SendToODT", false);
            }

            return true;
        }
    }
}

/*
 * Sets up the save-as dialog from an attribute bit mask and the active document, then keeps its
 * items in step with the chosen file type. OnInitDialog adds a Tool menu, a Save button and two
 * checkboxes seeded from engine properties, then picks the filter, title, filter index, start
 * folder and suggested name. Attribute bits decide which fixed filter or title wins. With none
 * set, the filter comes from the document's version state or the frame's format list. Selecting an
 * item launches the matching password or save-setting action.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Talretec.Controls.Manager;
using HwpAppModule;
using AlbeNia;
using HwpEngineWrapper;
using Talretec.Foundation.Interface;
using static AlbeNia.ExplorerStyleFileDlg;
using BrineVo;
using Hwp.Dlg;

namespace Hwp
{
    public class HwpFileSaveDialog : HwpFileDialog
    {
        /// <summary>
        /// Bits of the attr mask given to the constructor; GetFilter tests them in a fixed order,
        /// so with several set the earliest wins, e.g. 0x4004 (distribute plus PDF) yields the
        /// distribution filter.
        /// </summary>
        private const uint FILE_OP_BLOCK = 0x1;
        private const uint FILE_OP_VERSION_INFO = 0x2;
        private const uint FILE_OP_DISTRIBUTE = 0x4;
        private const uint FILE_OP_DRM = 0x200;
        private const uint FILE_OP_CERTDRM = 0x2000;
        private const uint FILE_OP_PDF = 0x4000;
        private const uint FILE_OP_MOBILE_OPT_PDF = 0x8000;
        private const uint FILE_OP_HWPTX_BLOCK = 0x200000;
        /// <summary>
        /// Same value as FILE_OP_BLOCK, so comparing the masked block bit with it simply tests that
        /// bit.
        /// </summary>
        private const uint BLOCK_WRITE = 0x1;

        /// <summary>
        /// Static: a new document's dialog uses the work folder only until one lookup succeeds in
        /// this process.
        /// </summary>
        private static bool isInitWorkFolder = false;
        /// <summary>
        /// Starts true but is overwritten from the engine in OnInitDialog; afterwards only the PDF
        /// save-and-open check changes it.
        /// </summary>
        private bool saveandOpen = true;

        public uint attr { get; private set; }
        public string defaultFileName { get; private set; }
        public bool isVersion { get; private set; }
        public bool SaveAndOpen { get { return saveandOpen; } set { saveandOpen = value; } }

        /// <summary>
        /// defaultName may be null, in which case the suggested name comes from the document;
        /// isVersion may still be raised later by GetFilter.
        /// </summary>
        public HwpFileSaveDialog(
            DIALOG_TYPE type,
            uint attr,
            string defaultName,
            bool isVersion) : 
            base(HwpApp.ControlEngine, HwpApp.Framework, type)
        {
            this.attr = attr;
            this.defaultFileName = defaultName;
            this.isVersion = isVersion;
        }

        /// <summary>
        /// IDs for the menu, Save button and checkboxes; the members without values take 2 to 5 in
        /// order.
        /// </summary>
        public enum Control
        {
            TOOL = 0,
            SAVE = 1,
            PASSWORD,
            SAVESETTING,
            IMAGE_COMPRESS,
            SAVEANDOPEN,	//!< PDF ÆÄÀÏ ÀúÀå ÈÄ ¿­±â
        }
        protected override bool OnInitDialog()
        {
            string name;

            name = HwpApp.StringManager.GetString("IDS_ExplorerFileDlgTool");
            // The Tool menu holds the password and save-setting items that explorerDlg_TypeChanged
            // later enables or disables.
            AddMenu((uint)Control.TOOL, name);

            //¾Ï È£
            name = HwpApp.StringManager.GetString("IDS_ExplorerFileDlgPassword");
            AddControlItem((uint)Control.TOOL, (uint)ToolCommandID.TOOL_PASSWORD, name);

            //ÀúÀå ¼³Á¤
            name = HwpApp.StringManager.GetString("IDS_ExplorerFileDlgSaveSetting");
            AddControlItem((uint)Control.TOOL, (uint)ToolCommandID.TOOL_SAVESETTING, name);

            EnableOpenDropDown();

            ItemSelected += explorerDlg_ItemSelected;
            TypeChanged += explorerDlg_TypeChanged;

            name = HwpApp.StringManager.GetString("IDS_ExplorerFileDlgSave");
            // TypeChanged later sets the state of a TOOL_SAVEAUTO item under this same Save
            // control.
            AddControlItem((uint)Control.SAVE, (uint)ToolCommandID.TOOL_SAVE, name);

            //ÀÌ¹ÌÁö È­ÁúÀúÇÏ°í¶ó ÃøÁ¤ CheckBox
            int compress = 0;
            HwpEngineSiteCli engine = HwpEngineSiteCli.GetInstance();
            // Any nonzero stored quality value shows the compression box as checked.
            engine.GetProperty((uint)esPropertyID.eHWP_LASTJPEGQUALITY, ref compress);
            name = HwpApp.StringManager.GetString("IDS_ExplorerFileDlgImageCompress");
            AddCheck((uint)Control.IMAGE_COMPRESS, name, compress != 0);

            //²À ÀúÀå ÈÄ ¿­±â
            name = HwpApp.StringManager.GetString("IDS_SaveAndOpen");
            bool saveAndOpen = false;
            // The stored setting seeds both the checkbox and SaveAndOpen, so callers see the
            // engine value even if the user never touches the box.
            engine.GetProperty((uint)esPropertyID.eREAD_SAVE_AND_OPEN, ref saveAndOpen);
            this.SaveAndOpen = saveAndOpen;

            AddCheck((uint)Control.SAVEANDOPEN, name, saveAndOpen);
            CheckChanged += new CheckChangedHandler(CheckChangedHandler);
            MakeProminent((uint)Control.SAVE);
            SetControlState((uint)Control.IMAGE_COMPRESS, CTRL_STATE.CTRL_ENABLEDVISIBLE);

            // The current frame's active document supplies the path, title and flags used
            // throughout this method.
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            HwpAppDocProxy docProxy = frame.GetActiveDocument();

            string filter = string.Empty;
            // If the format list fails, initialization returns false before the title, filter or
            // path are set.
            if (GetFilter(ref filter) == false)
            {
                return false;
            }

            string title = string.Empty;
            GetDlgTitle(ref title);
            // GetDlgTitle leaves the string empty when no title-bearing bit is set, and the dialog
            // then keeps its default title.
            if (title.Length > 0)
            {
                SetTitle(title);
            }

            SetFilter(filter);
            // Runs after SetFilter so the chosen index refers to the filter that has just been
            // installed.
            SetSaveFilterIndex(filter);
        
            // -- Path -- //
            string fullPath = frame.GetActiveDocument().GetPathName();

            // A document without a path gets the work folder the first time it is found, and
            // otherwise the shared recent folder.
            if (fullPath.Length == 0)    //»õ ¹®¼­°¡ ¿­·Á ÀÖÁö ¾ÊÀ»¶§
            {
                if (isInitWorkFolder == false)
                {
                    string workFolder = string.Empty;
                    if (HwpNativeUtilFuncCaller.GetHwpWorkFolder(ref workFolder) == true)
                    {
                        SetPathName(workFolder);
                        isInitWorkFolder = true;
                    }
                    else
                    {
                        SetFolder(HwpFileDialog.fileDlgRecentFolder);
                    }
                }
                else
                {
                    SetFolder(HwpFileDialog.fileDlgRecentFolder);
                }
            }

            // An empty path also reaches this point; the next block acts only if the
            // work-folder-based-open setting is on and the path counts as temporary.
            bool isTempPath = HwpNativeUtilFuncCaller.IsThisTempPath(fullPath);

            bool bWorkFolderBaseOpen = false;
            engine.GetProperty((uint)esPropertyID.eHWP_ISWORKFOLDERBASEOPEN, ref bWorkFolderBaseOpen);
            // For a temporary document the most recent file decides the start folder: its path is
            // used unless the list is empty or that entry is itself temporary or a web path.
            if (bWorkFolderBaseOpen && isTempPath)
            {
                List<RecentFileData> recentList = HwpApp.RecentManager.GetRecentFileListInfos(HwpApp.PathManager.AppName);
                int count = recentList.Count;
                bool isWeb = false;
                if (count > 0)
                {
                    isTempPath = HwpNativeUtilFuncCaller.IsThisTempPath(recentList[0].PathName);
                    isWeb = Talretec.Util.PathUtil.IsWebPath(recentList[0].PathName);
                }
                else
                    isTempPath = false;
                if (count == 0 || isTempPath || isWeb)
                {
                    // On success fullPath holds the work folder but no path is set here, and the
                    // naming step below then takes the document title; on failure the personal
                    // folder is set.
                    if (HwpNativeUtilFuncCaller.GetHwpWorkFolder(ref fullPath) == false)
                    {
                        string personalpath = HwpNativeUtilFuncCaller.GetPersonalFolder();
                        SetPathName(personalpath);
                    }
                }
                else
                {
                    SetPathName(recentList[0].PathName);
                }
            }

            // Typeless saves start with an empty name. Otherwise an explicit default name wins,
            // then the title without its extension for a saved document, then a generated new-file
            // name, then the raw title.
            bool isTypeLess = (attr & (uint)HwpDef.HwpFileOp.TYPELESS) != 0;

            if (isTypeLess == false)
            {
                string name1 = string.Empty;
                if (this.defaultFileName != null)
                {
                    name1 = defaultFileName;
                }
                else
                {
                    if (fullPath.Length != 0)
                    {
                        // E.g. a title of report.hwp becomes report.
                        name1 = Path.GetFileNameWithoutExtension(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument().GetTitle());
                    }
                    else
                    {
                        name1 = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameProxy.MakeNewFileName();
                        // An empty generated name falls back to the title as it is, extension
                        // included.
                        if (name1.Length == 0)
                        {
                            name1 = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument().GetTitle();
                        }
                    }
                }

                SetFileName(name1);
            }
            else
            {
                SetFileName("");
            }

            return true;
        }

        /// <summary>
        /// Exact, case-sensitive match against five patterns, so *.jpeg or *.BMP are not treated as
        /// images here.
        /// </summary>
        private static bool isImageFormat(string filter)
        {
            string[] imageFormats = new string[] { "*.bmp", "*.gif", "*.png", "*.jpg", "*.wmf" };
            foreach (string format in imageFormats)
            {
                if (filter.Equals(format))
                {
                    return true;
                }
            }

            return false;
        }

        private void explorerDlg_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            // The pattern of the current filter, such as *.hwp, picks both the action and the
            // password dialog type.
            string type = GetSelectedFileType();

            if (e.ItemID == (uint)ToolCommandID.TOOL_PASSWORD) // ¾Ï È£
            {
                HwpViewerFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

                string password = frame.GetActiveDocument().GetPassword();
                string writepassword = frame.GetActiveDocument().GetWritePassword();

                // The parameter set is built with the DocPasswordRem ID whichever action is chosen
                // below.
                BriraTor.TalretecParameterSet set = new BriraTor.TalretecParameterSet((int)ActionID.DocPasswordRem);

                HwpAction act = new HwpAction(HwpEngineWrapper.HwpActionManager.GetInstance());

                int _actionId = 0;
                // HWP and HWT use the reading-and-writing password type and PDF its own type.
                // Every other format gets the transaction action when both passwords already
                // exist, and otherwise the create action with a writing-only type.
                if (type.Equals("*.hwp") || type.Equals("*.hwt"))
                {
                    _actionId = (int)ActionID.DocPassword;
                    HwpEngineWrapper.HwpActionManager.GetInstance().FindAction(act, _actionId);
                    set.SetUInt((int)PasswordDlgConstant.Password, (int)PasswordDlgConstant.Type, (int)PasswordDlgType.Reading_Writing);
                }
                else if (type.Equals("*.pdf"))
                {
                    _actionId = (int)ActionID.DocPassword;
                    HwpEngineWrapper.HwpActionManager.GetInstance().FindAction(act, _actionId);
                    set.SetUInt((int)PasswordDlgConstant.Password, (int)PasswordDlgConstant.Type, (int)PasswordDlgType.PDF);
                }
                else
                {
                    if (password.Length > 0 && writepassword.Length > 0)
                    {
                        _actionId = (int)ActionID.DocPasswordTransaction;
                        HwpEngineWrapper.HwpActionManager.GetInstance().FindAction(act, _actionId);
                    }
                    else
                    {
                        _actionId = (int)ActionID.DocPasswordCreate;
                        HwpEngineWrapper.HwpActionManager.GetInstance().FindAction(act, _actionId);
                        set.SetUInt((int)PasswordDlgConstant.Password, (int)PasswordDlgConstant.Type, (int)PasswordDlgType.Writing);
                    }

                    // Word documents also set the set's document type to 1.
                    if (type.Equals("*.docx"))
                    {
                        set.SetUInt((int)PasswordDlgConstant.Document, (int)PasswordDlgConstant.Type, 1);  // OpenXML
                    }
                }

                HwpActionContext target = new HwpActionContext(_actionId);
                act.CreateArgument(target);

                // Nothing is shown if defaults cannot be filled; otherwise the action runs only
                // when the dialog returns 1.
                if (act.GetDefault(target, set) == false)
                    return;

                if (act.PopupDlg(target, set) == 1)
                {
                    act.Execute(target, set);
                }

                // The set, action and context are disposed in that order once the dialog path
                // completes.
                set.Dispose();
                set = null;
                act.Dispose();
                act = null;
                target.Dispose();
                target = null;
            }
            else
                if (e.ItemID == (uint)ToolCommandID.TOOL_SAVESETTING)	//ÀúÀå ¼³Á¤
                {
                    // Each format family opens its own options action; formats outside these four
                    // groups do nothing.
                    if (type.Equals("*.hwp") || type.Equals("*.hwt") || type.Equals("*.docx") || type.Equals("*.hwpx") || type.Equals("*.hwtx") || type.Equals("*.owpml"))
                    {
                        TalretecActionManager.GetInstance().DoAction((uint)ActionID.SaveOption); //hwp ÀúÀå¼³Á¤
                    }
                    else
                        if (HwpFileSaveDialog.isImageFormat(type))
                        {
                            TalretecActionManager.GetInstance().DoAction((uint)ActionID.SaveOptionImage); //ÀÌ¹ÌÁö ÀúÀå¼³Á¤
                        }
                        else
                            if (type.Equals("*.pdf"))
                            {
                                TalretecActionManager.GetInstance().DoAction((uint)ActionID.SaveOptionPdf); //pdf ÀúÀå¼³Á¤
                            }
                            else
                                if (type.Equals("*.html"))
                                {
                                    TalretecActionManager.GetInstance().DoAction((uint)ActionID.SaveAsWebPageAdjust); //html ÀúÀå¼³Á¤
                                }
                }
        }
        private void explorerDlg_TypeChanged(object sender, TypeChangedEventArgs e)
        {
            // Distribution saves leave password, save settings and save-and-open shown but not
            // enabled, whatever the type.
            if ((attr & FILE_OP_DISTRIBUTE) != 0)
            {
                SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_PASSWORD, CTRL_STATE.CTRL_VISIBLE);
                SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_SAVESETTING, CTRL_STATE.CTRL_VISIBLE);
                SetControlState((uint)Control.SAVEANDOPEN, CTRL_STATE.CTRL_VISIBLE);
            }
            else
            {
                string type = GetSelectedFileType();
                string filterName = GetSelectedFileTypeName();

                if (type.Equals("*.hwp") || type.Equals("*.hwt") || type.Equals("*.docx") || type.Equals("*.hwpx") || type.Equals("*.hwtx") || type.Equals("*.owpml"))
                {
                    // A filter whose name contains 97~3.0 gets neither password nor save settings;
                    // other filters in this family get both enabled.
                    if (filterName.Contains("97~3.0"))
                    {
                        SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_PASSWORD, CTRL_STATE.CTRL_VISIBLE);
                        SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_SAVESETTING, CTRL_STATE.CTRL_VISIBLE);
                        SetControlState((uint)Control.SAVEANDOPEN, CTRL_STATE.CTRL_VISIBLE);
                    }
                    else
                    {
                        SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_PASSWORD, CTRL_STATE.CTRL_ENABLEDVISIBLE);
                        SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_SAVESETTING, CTRL_STATE.CTRL_ENABLEDVISIBLE);
                        SetControlState((uint)Control.SAVEANDOPEN, CTRL_STATE.CTRL_VISIBLE);
                    }
                }
                else if (HwpFileSaveDialog.isImageFormat(type))
                {
                    // Images and HTML allow only save settings; the PDF branch is the only one
                    // that also enables save-and-open.
                    SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_PASSWORD, CTRL_STATE.CTRL_VISIBLE);
                    SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_SAVESETTING, CTRL_STATE.CTRL_ENABLEDVISIBLE);
                    SetControlState((uint)Control.SAVEANDOPEN, CTRL_STATE.CTRL_VISIBLE);
                }
                else if (type.Equals("*.pdf"))
                {
                    SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_PASSWORD, CTRL_STATE.CTRL_VISIBLE);
                    SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_SAVESETTING, CTRL_STATE.CTRL_ENABLEDVISIBLE);
                    SetControlState((uint)Control.SAVEANDOPEN, CTRL_STATE.CTRL_ENABLEDVISIBLE);
                }
                else if (type.Equals("*.html"))
                {
                    SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_PASSWORD, CTRL_STATE.CTRL_VISIBLE);
                    SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_SAVESETTING, CTRL_STATE.CTRL_ENABLEDVISIBLE);
                    SetControlState((uint)Control.SAVEANDOPEN, CTRL_STATE.CTRL_VISIBLE);
                }
                else
                {
                    SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_PASSWORD, CTRL_STATE.CTRL_VISIBLE);
                    SetControlItemState((uint)Control.TOOL, (uint)ToolCommandID.TOOL_SAVESETTING, CTRL_STATE.CTRL_VISIBLE);
                    SetControlState((uint)Control.SAVEANDOPEN, CTRL_STATE.CTRL_VISIBLE);
                }

                // The TOOL_SAVEAUTO item under Save is enabled only for HML.
                if (type.Equals("*.hml"))
                {
                    SetControlItemState((uint)Control.SAVE, (uint)ToolCommandID.TOOL_SAVEAUTO, CTRL_STATE.CTRL_ENABLEDVISIBLE);
                }
                else
                {
                    SetControlItemState((uint)Control.SAVE, (uint)ToolCommandID.TOOL_SAVEAUTO, CTRL_STATE.CTRL_VISIBLE);
                }
            }
        }
        private void CheckChangedHandler(object sender, CheckChangedEventArgs e)
        {
            // Only the save-and-open box is recorded, and only while a PDF type is selected; it
            // updates both the property and the engine setting, and other checkbox changes are
            // ignored here.
            if (GetSelectedFileType().Contains("*.pdf") && (e.CtrlID == (uint)Control.SAVEANDOPEN))
            {
                this.SaveAndOpen = e.Checked;
                HwpEngineSiteCli.GetInstance().SetProperty((uint)esPropertyID.eREAD_SAVE_AND_OPEN, e.Checked);
            }
        }

        private bool GetFilter(ref string filter)
        {
            if ((attr & FILE_OP_VERSION_INFO) != 0)
            {
                filter = HwpApp.StringManager.GetString("IDS_FILTER_NAME_30");
            } 
            else
                if ((attr & FILE_OP_DISTRIBUTE) != 0)
                {
                    filter = HwpApp.StringManager.GetString("IDS_FILTER_NAME_DISTRIBUTE");
                } 
                else
                    if ((attr & FILE_OP_DRM) != 0)
                    {
                        // DRM and certificate DRM reuse the distribution filter string.
                        filter = HwpApp.StringManager.GetString("IDS_FILTER_NAME_DISTRIBUTE");
                    } 
                    else
                    if ((attr & FILE_OP_CERTDRM) != 0)
                    {
                        filter = HwpApp.StringManager.GetString("IDS_FILTER_NAME_DISTRIBUTE");
                    } 
                    else
                        if ((attr & FILE_OP_PDF) != 0)
                        {
                            filter = HwpApp.StringManager.GetString("IDS_FILTER_NAME_PDF");
                        }
                        else
                            if ((attr & FILE_OP_MOBILE_OPT_PDF) != 0)
                            {
                                filter = HwpApp.StringManager.GetString("IDS_SAVE_MOBILE_OPT_FILTER");
                            }
                            else
                                if ((attr & FILE_OP_HWPTX_BLOCK) != 0)
                                {
                                    filter = HwpApp.StringManager.GetString("IDS_FILTER_NAME_SAVE_HWTX");
                                }
                                else
                                {
                                    HwpAppDocProxy doc = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument();
                                    // With no attribute bit chosen, a document in version-save
                                    // mode or with auto-save version info switches to the version
                                    // filter and sets isVersion for the caller.
                                    if (HwpFrameUtil.HWPDOC_MODE_VERSIONSAVE(doc.GetDocFlags()) || doc.GetAutoSaveVersionInfo())
                                    {
                                        this.isVersion = true;
                                    }

                                    if (isVersion == true)
                                    {
                                        filter = HwpApp.StringManager.GetString("IDS_FILTER_NAME_VERSIONINFO");
                                    }
                                    else
                                    {
                                        // Otherwise the frame's format list builds the filter; a
                                        // failure there is the only way this method returns false.
                                        if (HwpFrameUtil.GetFilters(ref filter, false, null, HwpFrame.formatList) == false)
                                        {
                                            return false;
                                        }
                                    }
                                }

            return true;
        }
        private bool GetDlgTitle(ref string title)
        {
            // Block, DRM and certificate DRM form one group checked in that order, and only the
            // block case also relabels the OK button. PDF and mobile PDF titles apply only outside
            // this group.
            if ((attr & FILE_OP_BLOCK) != 0 || (attr & FILE_OP_DRM) != 0 || ((attr & FILE_OP_CERTDRM) != 0))
            {
                if ((attr & FILE_OP_BLOCK) == BLOCK_WRITE)
                {
                    title = HwpApp.StringManager.GetString("IDS_SaveBlockDoc");
                    SetOkButtonLabel(title);
                }
                else if ((attr & FILE_OP_DRM) != 0)
                {
                    title = HwpApp.StringManager.GetString("IDS_SaveAsDrm");
                }
                else if ((attr & FILE_OP_CERTDRM) != 0)
                {
                    title = HwpApp.StringManager.GetString("IDS_SaveAsCertDrm");
                }
            }
            else if ((attr & FILE_OP_PDF) != 0)
            {
                title = HwpApp.StringManager.GetString("IDS_FILE_OPEN_TITLE_PDF");
            }
            else if ((attr & FILE_OP_MOBILE_OPT_PDF) != 0)
            {
                title = HwpApp.StringManager.GetString("IDS_SAVE_MOBILE_OPT_ALERT_TITLE");
            }

            // Always returns true; a mask with none of these bits leaves title unchanged.
            return true;
        }

        /// <summary>
        /// Picks the initial filter from the document's extension, then from its reported format,
        /// then from the HWPX-or-HWP default-save setting.
        /// </summary>
        private void SetSaveFilterIndex(string filter)
        {
            bool bHWPX = false;
            HwpEngineSiteCli.GetInstance().GetProperty((uint)esPropertyID.eSET_HWPX_TO_DEFAULT_SAVE, ref bHWPX);

            string docPathName = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument().GetPathName();
            string extension = "";
            if (docPathName != null && docPathName.Length > 0)
            {
                try
                {
                    // FileInfo.Extension keeps the dot, e.g. C:\docs\Plan.HWPX gives .HWPX, which
                    // is lowercased to .hwpx and looked up as *.hwpx. If FileInfo rejects the
                    // path, the text from the last dot is used instead.
                    FileInfo fileInfo = new FileInfo(docPathName);
                    extension = fileInfo.Extension;
                }
                catch
                {
                    extension = docPathName.Substring(docPathName.LastIndexOf("."));
                }
            }
            extension = extension.ToLower();

            int filterIndex = -1;
            if (extension.Length > 0)
            {
                // The base result is shifted by one, so -1 becomes 0, which the checks below treat
                // as no match.
                filterIndex = base.GetFilterIndex("*" + extension, true) + 1;
                if (filterIndex == 0)
                {
                    string format = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument().GetFormat();
                    // An ODF format is looked up as *.odt.
                    if (format.Equals("ODF"))
                    {
                        format = "ODT";
                    }

                    if (format != null && format.Length > 0)
                    {
                        filterIndex = base.GetFilterIndex("*." + format.ToLower(), true) + 1;
                    }

                    if (filterIndex == 0)
                    {
                        // Last resort is the default-save setting: *.hwpx when HWPX is the
                        // default, and *.hwp otherwise.
                        if (bHWPX) //hwpx
                        {
                            filterIndex = base.GetFilterIndex("*.hwpx", true) + 1;
                        }
                        else if (!bHWPX) //hwp
                        {
                            filterIndex = base.GetFilterIndex("*.hwp", true) + 1;
                        }
                    }
                }
            }
            else
            {
                // A document with no extension goes straight to the default-save pattern.
                if (bHWPX) //hwpx
                {
                    filterIndex = base.GetFilterIndex("*.hwpx", true) + 1;
                }
                else if (!bHWPX) //hwp
                {
                    filterIndex = base.GetFilterIndex("*.hwp", true) + 1;
                }
            }

            // Block, DRM and certificate DRM saves are fixed to index 1; otherwise any value below
            // 1, such as an unmatched 0, is raised to 1.
            if (((attr & (uint)HwpDef.HwpFileOp.BLOCK) != 0) || ((attr & (uint)HwpDef.HwpFileOp.DRM) != 0) || ((attr & (uint)HwpDef.HwpFileOp.CERTDRM) != 0))
            {
                SetFilterIndex(1); //HWP·Î °í¸£µµ·Ï ÀÎµ¦½º ¼³Á¤
            }
            else
            {
            	SetFilterIndex(Math.Max(filterIndex, 1));
            }
        }
    }
}

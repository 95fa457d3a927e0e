/*
 * Sets up the open-file dialog before it is shown: multi-selection, an Open button with a
 * dropdown, extra open modes and a keep-current-document checkbox outside viewer mode, the file
 * type filter and the starting folder. The PDF attribute bit switches the dialog to a single PDF
 * filter and title and drops the read-only and copy-open items. The checkbox is read from and
 * written back to the engine property ePROP_KEEPCURRENTDOC, so the choice outlives the dialog.
 */
namespace Hwp
{
    using AlbeNia;
    using static AlbeNia.ExplorerStyleFileDlg;
    using BriraTor;
    using HwpAppModule;
    using Hwp.Dlg;
    using HwpEngineWrapper;
    using Talretec.Controls.Manager;

    public class HwpFileOpenDialog : HwpFileDialog
    {
        /// <summary>
        /// Control IDs used with AddControlItem, AddCheck and the check handler; READONLY and
        /// COPYOPEN are not used as IDs here, since both items are added under OPEN.
        /// </summary>
        public enum Control
        {
            OPEN = 0,
            READONLY = 1,
            COPYOPEN = 2,
            CURRENT_WINDOW = 3
        }

        /// <summary>
        /// Static, so the work folder is applied only until the first time it is found in this
        /// process; later dialogs fall back to the shared recent folder.
        /// </summary>
        private static bool isInitWorkFolder = false;
        /// <summary>
        /// Shared by all dialogs: a PDF dialog sets it to 0, and later non-PDF dialogs then start
        /// from that index too.
        /// </summary>
        public static int openDlgFilterIndex = 2;
        /// <summary>
        /// When set before initialization, it takes precedence over the work folder and the recent
        /// folder, but not over the file-browser attribute.
        /// </summary>
        public string lastFolder = "";

        public uint Attr { get; private set; }

        public HwpFileOpenDialog(uint attr) :
            base(HwpApp.ControlEngine, HwpApp.Framework, DIALOG_TYPE.openFileDlg)
        {
            this.Attr = attr;
        }

        protected override bool OnInitDialog()
        {
            SetAllowMultiSelect(true);

            EnableOpenDropDown();

            bool isPdf = ((Attr & (uint)HwpDef.HwpFileOp.PDF) != 0) ? true : false;
            bool isViewerMode = (HwpEngineSiteCli.GetInstance().IsViewerMode() == 0) ? false : true;
            

            string name;

            name = HwpApp.StringManager.GetString("IDS_ExplorerFileDlgOpen");
            AddControlItem((uint)Control.OPEN, (uint)ToolCommandID.TOOL_OPEN, name);

            if (isViewerMode == false)
            {
                if (isPdf == false)
                {
                    name = HwpApp.StringManager.GetString("IDS_ExplorerFileDlgReadonly");
                    AddControlItem((uint)Control.OPEN, (uint)ToolCommandID.TOOL_READONLY, name);

                    name = HwpApp.StringManager.GetString("IDS_ExplorerFileDlgCopyOpen");
                    AddControlItem((uint)Control.OPEN, (uint)ToolCommandID.TOOL_COPYOPEN, name);
                }

                name = HwpApp.StringManager.GetString("IDS_ExplorerFileDlgCurrentWindow");
                AddCheck((uint)Control.CURRENT_WINDOW, name, false);
            }

            // The box shows checked only when the engine setting is ALWAY_NEW; every other stored
            // state shows unchecked.
            uint isNewDoc = 0;
            HwpEngineSiteCli.GetInstance().GetProperty((uint)esPropertyID.ePROP_KEEPCURRENTDOC, ref isNewDoc);

            SetCheckButtonState((uint)Control.CURRENT_WINDOW, (isNewDoc == (uint)HwpDef.HwpFileKeepCurrentDocState.ALWAY_NEW));

            CheckChanged += new CheckChangedHandler(CheckChangedHandler);

            string filter = string.Empty;

            if (isPdf == false)
            {
                filter = HwpApp.StringManager.GetString("IDS_OPEN_FILTER_DESC_ALLFILES");
                filter += HwpApp.StringManager.GetString("IDS_OPEN_FILTER_DESC_WORDFILES");
                filter += HwpApp.StringManager.GetString("IDS_OPEN_FILTER_DESC_DRAMEZA");

                // Appends the known formats to the three description strings; on failure
                // OnInitDialog returns false before any filter is set.
                if (HwpFrameUtil.GetFilters(ref filter, true, null, HwpFrame.formatList) == false)
                    return false;
            }
            else
            {
                filter = HwpApp.StringManager.GetString("IDS_FILE_OPEN_PDF_FILTER");
                openDlgFilterIndex = 0;
            }
            SetFilter(filter);

            SetDefaultExtension("hwp");
            SetFilterIndex(openDlgFilterIndex);

            // The start folder is chosen in this order: the recent-files app data folder for the
            // file-browser attribute, then lastFolder, then the work folder on its first
            // successful lookup, then the shared recent folder.
            if ((Attr & (uint)HwpDef.HwpFileOp.FILEBROWSER) != 0)
            {
                SetPathName(HwpApp.PathManager.AppDataRecentDir);
            }
            else
                if (lastFolder.Length != 0)
                {
                    SetPathName(lastFolder);
                }
                else
                    if (!isInitWorkFolder)
                    {
                        string workFolder = string.Empty;

                        if (HwpNativeUtilFuncCaller.GetHwpWorkFolder(ref workFolder) == true)
                        {
                            SetPathName(workFolder);
                            fileDlgRecentFolder = workFolder;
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

            if (isPdf)
            {
                string title = HwpApp.StringManager.GetString("IDS_FILE_OPEN_TITLE_PDF");
                SetTitle(title);
            }

            return true;
        }

        private void CheckChangedHandler(object sender, CheckChangedEventArgs e)
        {
            if (e.CtrlID == (uint)Control.CURRENT_WINDOW)
            {
                HwpEngineSiteCli engineSiteCli = HwpEngineSiteCli.GetInstance();

                // Unchecking stores FOLLOW_SETTING rather than the value read when the dialog
                // opened.
                uint isKeepCurrent = e.Checked ? (uint)HwpDef.HwpFileKeepCurrentDocState.ALWAY_NEW : (uint)HwpDef.HwpFileKeepCurrentDocState.FOLLOW_SETTING;

                engineSiteCli.SetProperty((uint)esPropertyID.ePROP_KEEPCURRENTDOC, isKeepCurrent);
            }
        }
    }
}

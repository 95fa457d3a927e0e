/*
 * Builds the application's file dialogs on an explorer-style file dialog, adding option
 * checkboxes, buttons and checks run when OK is pressed. ShowDialog is the entry point. In ActiveX
 * mode it disables the host window around the call, and it marshals to the WPF dispatcher when
 * called from another thread. ShowDialogFunc then runs OnInitDialog, picks a start folder, pushes
 * field values into the controls with UpdateData(false), shows the base dialog and reads the
 * controls back with UpdateData(true) only on OK. Subclasses override OnInitDialog to add controls
 * and hook events, and UpdateData to copy control states to and from public fields that callers
 * read after a true result.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using AlbeNia;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using BriraTor;


namespace Hwp.Dlg
{
    public abstract class HwpFileDialog : ExplorerStyleFileDlg
    {
        /// <summary>
        /// Has the same signature as ShowDialogFunc, so that method can be queued on the
        /// dispatcher.
        /// </summary>
        private delegate bool ShowDialogDelegate(IntPtr hWnd, bool showTryAgain);
        protected Talretec.Controls.Engine Engine { get; set; }        
        /// <summary>
        /// Shared by all instances and initialised to the current user's Personal (documents)
        /// folder.
        /// </summary>
        public static string fileDlgRecentFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

        public HwpFileDialog(Engine engine, IStringSiteCli stringSitecli, DIALOG_TYPE dialogType = DIALOG_TYPE.openFileDlg)
            : base(dialogType, stringSitecli)
        {
            SetAllowMultiSelect(false);
            Engine = engine;
            
            // Removes any remembered LastFolder value under the current user's key each time a
            // dialog is built. A missing key is skipped, and DeleteValue with false does not throw
            // when the value is absent.
            string strRegPath = "SOFTWARE\\TALRETEC\\ExplorerStyleFileDlg\\Hwp";
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegPath, true))
            {
                if (key != null)
                    key.DeleteValue("LastFolder", false);
            }
        }

        private bool ShowDialogFunc(System.IntPtr hWnd, bool showTryAgain)
        {
            // If a subclass returns false here, the dialog is never shown and ShowDialog returns
            // false.
            if (OnInitDialog() == false)
                return false;

            // With no folder set, the dialog starts in the work folder reported by the engine
            // utility.
            if (GetFolder() == null || GetFolder() == string.Empty)
            {
                string strTalretecLoc = string.Empty;
                HwpEngineWrapper.HwpEngineUtil.GetTalretecWorkFolder(ref strTalretecLoc);
                SetFolder(strTalretecLoc);
            }
            // Loads the controls from the fields before showing. They are read back only when the
            // user confirms, so a cancelled dialog leaves the fields as they were.
            this.UpdateData(false);
            if (base.ShowDialog(hWnd, showTryAgain) == true)
            {
                this.UpdateData(true);
                return true;
            }
            else
            {
                return false;
            }            
        }

        /// <summary>
        /// Shows without the try-again option, unless ActiveX mode turns it on.
        /// </summary>
        public override bool ShowDialog(IntPtr hWnd)
        {
            return ShowDialog(hWnd, false);
        }

        public override bool ShowDialog(IntPtr hWnd, bool showTryAgain)
        {
            // In ActiveX mode the host window is disabled while the dialog is up and try-again is
            // forced on; afterwards the window is re-enabled whatever the result.
            if (Engine != null && Engine.ActiveXMode)
            {
                Talretec.Controls.Native.NativeMethods.EnableWindow(hWnd, false);
                showTryAgain = true;
            }

            bool res = false;
            // On the UI thread the dialog runs directly. From any other thread, Dispatcher.Invoke
            // blocks until ShowDialogFunc has run at SystemIdle priority and returns its result
            // boxed as an object.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                res = ShowDialogFunc(hWnd, showTryAgain);
            }
            else
            {
                ShowDialogDelegate func = new ShowDialogDelegate(ShowDialogFunc);
                object result = Application.Current.Dispatcher.Invoke(func, System.Windows.Threading.DispatcherPriority.SystemIdle, hWnd, showTryAgain);

                // Any result that is not a boxed bool leaves res false.
                if (result != null && result is bool)
                    res = (bool)result;
            }

            if (Engine != null && Engine.ActiveXMode)
            {
                Talretec.Controls.Native.NativeMethods.EnableWindow(hWnd, true);
            }
            return res;
        }

        /// <summary>
        /// Hook for subclasses to add controls and handlers before the dialog shows; returning
        /// false cancels the show.
        /// </summary>
        protected virtual bool OnInitDialog()
        {
            return true;
        }

        /// <summary>
        /// Called with false before showing, to load the controls from the fields, and with true
        /// after OK, to store the control states back into the fields. The base class has no
        /// fields.
        /// </summary>
        protected virtual bool UpdateData(bool SaveAndValidate)
        {
            return true;
        }
    }

    /// <summary>
    /// Plain open or save dialog that refuses the selection if any chosen path fails the image
    /// filter check.
    /// </summary>
    public class FileDlg : HwpFileDialog
    {
        public FileDlg(Engine engine, DIALOG_TYPE dialogType)
            : base(engine, engine.Framework as IStringSiteCli, dialogType)
        {
            base.FileOkClick += new FileOkClickHandler(FileDlg_FileOkClick);
        }

        public FileDlg(Engine engine, DIALOG_TYPE dialogType, string title, string filter)
            : base(engine, engine.Framework as IStringSiteCli, dialogType)
        {
            // An empty title or filter leaves the base dialog's default in place.
            if (title.Length != 0)
                base.SetTitle(title);

            if (filter.Length != 0)
                base.SetFilter(filter);
            base.FileOkClick += new FileOkClickHandler(FileDlg_FileOkClick);
        }

        /// <summary>
        /// Checks each selected path in turn. The first path refused by the image filter check
        /// shows a security error and sets IsOk false, which stops the OK. If every path passes, or
        /// none is selected, IsOk is true.
        /// </summary>
        private void FileDlg_FileOkClick(object obj, FileOkClickEventArgs e)
        {
            int i = 0;
            int count = base.GetPathCount();
            for (i = 0; i < count; ++i)
            {
                if (BrineVo.DrawUtil.IsImageFilterEnabled(base.GetPathName(i)) == false)
                {
                    Engine.Framework.ErrorMessageUsingKey("IDS_TALRETEC_BASE_ERROR_PREVENT_BY_SECURITY");
                    e.IsOk = false;
                    return;
                }
            }

            e.IsOk = true;
            return;
        }
    }

    /// <summary>
    /// Insert-document dialog with five option checkboxes. UpdateData copies their states to and
    /// from the public flags, which all start true.
    /// </summary>
    public class InsertDocFileDlg : HwpFileDialog
    {
        public bool IsKeepCharShape = true;
        public bool IsKeepParaShape = true;
        public bool IsKeepStyle = true;
        public bool IsKeepPageLayout = true;
        public bool IsInsertBookmark = true;

        /// <summary>
        /// Ids under which the checkboxes are registered with the base dialog; reads and writes of
        /// check state use the same ids.
        /// </summary>
        private uint KeepCharShapeCheckId = 101;
        private uint KeepParaShapeCheckId = 102;
        private uint KeepStyleCheckId = 103;
        private uint KeepPageLayoutCheckId = 104;
        private uint InsertBookmarkId = 105;

        public InsertDocFileDlg(Engine engine, DIALOG_TYPE dialogType)
            : base(engine, engine.Framework as IStringSiteCli, dialogType)
        {
        }

        protected override bool OnInitDialog()
        {
            base.AddCheck(KeepCharShapeCheckId, Engine.StringManager.GetString("IDS_KeepCharShape", false), false);
            base.AddCheck(KeepParaShapeCheckId, Engine.StringManager.GetString("IDS_KeepParaShape", false), false);
            base.AddCheck(KeepStyleCheckId, Engine.StringManager.GetString("IDS_KeepStyle", false), false);
            base.AddCheck(KeepPageLayoutCheckId, Engine.StringManager.GetString("IDS_KeepPageLayout", false), false);
            base.AddCheck(InsertBookmarkId, Engine.StringManager.GetString("IDS_InsertIndex", false), false);
            base.SetOkButtonLabel(Engine.StringManager.GetString("IDS_InsertOk", false));

            // Restricts options that do not apply to the file type the user picks.
            base.TypeChanged += new TypeChangedHandler(OnFileTypeChanged);

            return true;
        }

        protected override bool UpdateData(bool SaveAndValidate)
        {
            if(SaveAndValidate)
            {
                IsKeepCharShape = base.GetCheckButtonState(KeepCharShapeCheckId);
                IsKeepParaShape = base.GetCheckButtonState(KeepParaShapeCheckId);
                IsKeepStyle = base.GetCheckButtonState(KeepStyleCheckId);
                IsKeepPageLayout = base.GetCheckButtonState(KeepPageLayoutCheckId);
                IsInsertBookmark = base.GetCheckButtonState(InsertBookmarkId);
            }
            else
            {
                base.SetCheckButtonState(KeepCharShapeCheckId, IsKeepCharShape);
                base.SetCheckButtonState(KeepParaShapeCheckId, IsKeepParaShape);
                base.SetCheckButtonState(KeepStyleCheckId, IsKeepStyle);
                base.SetCheckButtonState(KeepPageLayoutCheckId, IsKeepPageLayout);
                base.SetCheckButtonState(InsertBookmarkId, IsInsertBookmark);
            }
            return true;
        }

        private void OnFileTypeChanged(object sender, TypeChangedEventArgs e)
        {
            // The type string is matched by substring, so "htm" also matches "html". For txt, htm,
            // dbf and 2b types the page-layout check is set to CTRL_VISIBLE instead of
            // CTRL_ENABLEDVISIBLE.
            string fileType = base.GetSelectedFileType();
            // 쪽 정의
            if (fileType.Contains("txt") || fileType.Contains("htm") || fileType.Contains("dbf") || fileType.Contains("2b"))
            {
                base.SetControlState(KeepPageLayoutCheckId, CTRL_STATE.CTRL_VISIBLE);
            }
            else
            {
                base.SetControlState(KeepPageLayoutCheckId, CTRL_STATE.CTRL_ENABLEDVISIBLE);
            }
            // 글자 모양, 문단 모앙
            if (fileType.Contains("txt") || fileType.Contains("dbf") || fileType.Contains("2b"))
            {
                // Character shape, paragraph shape and style are restricted for txt, dbf and 2b
                // but not for htm. Example: an htm type restricts only page layout. The bookmark
                // check is never changed here.
                base.SetControlState(KeepCharShapeCheckId, CTRL_STATE.CTRL_VISIBLE);
                base.SetControlState(KeepParaShapeCheckId, CTRL_STATE.CTRL_VISIBLE);
                base.SetControlState(KeepStyleCheckId, CTRL_STATE.CTRL_VISIBLE);
            }
            else
            {
                base.SetControlState(KeepCharShapeCheckId, CTRL_STATE.CTRL_ENABLEDVISIBLE);
                base.SetControlState(KeepParaShapeCheckId, CTRL_STATE.CTRL_ENABLEDVISIBLE);
                base.SetControlState(KeepStyleCheckId, CTRL_STATE.CTRL_ENABLEDVISIBLE);
            }


        }
    }

    /// <summary>
    /// Save dialog with an extra Option button that edits depth and dpi through a separate options
    /// dialog; callers read the final depth and dpi properties.
    /// </summary>
    public class PrintToImageDlg : HwpFileDialog
    {
        public int depth { get; private set; }
        public int dpi { get; private set; }
        uint ImageOption = 101;


        public PrintToImageDlg(Engine engine, int depth, int dpi, DIALOG_TYPE dialogType)
            : base(engine, engine.Framework as IStringSiteCli, dialogType)
        {
            this.depth = depth;
            this.dpi = dpi;
        }

        protected override bool OnInitDialog()
        {
            base.AddButton(ImageOption, Engine.StringManager.GetString("IDS_Option", false));
            base.ButtonClick += new ButtonClickHandler(PrintToImageDlg_ButtonClick);
            return true;
        }

        void PrintToImageDlg_ButtonClick(object sender, ButtonClickEventArgs e)
        {
            if (e.CtrlID == ImageOption)
            {
                SaveImageOptionDlg siodlg = new SaveImageOptionDlg(Engine);
                // Depth travels in item 16 and dpi in item 17. Both are copied back only when the
                // options dialog returns true, so cancelling keeps the old values.
                TalretecParameterSet set = new TalretecParameterSet(1);

                set.SetInt(16, 5, this.depth);
                set.SetInt(17, 5, dpi);

                if (siodlg.ShowDialog(set) == true)
                {
                    this.depth = set.GetInt(16);
                    this.dpi = set.GetInt(17);
                }

                siodlg.Dispose();
            }
        }
    }

    /// <summary>
    /// Two checkboxes are bound to IsSaveStyle and IsSaveCommand; IsSaveMacro has no checkbox in
    /// this dialog.
    /// </summary>
    public class QCorrectFileDlg : HwpFileDialog
    {
        public bool IsSaveStyle = true;
        public bool IsSaveCommand = true;
        public bool IsSaveMacro = true;

        private uint StyleCheckId = 101;
        private uint CommandCheckId = 102;

        public QCorrectFileDlg(Engine engine, DIALOG_TYPE dialogType)
            : base(engine, engine.Framework as IStringSiteCli, dialogType)
        {
        }

        protected override bool OnInitDialog()
        {
            base.AddCheck(StyleCheckId, Engine.StringManager.GetString("IDS_SaveStyle", false), false);
            base.AddCheck(CommandCheckId, Engine.StringManager.GetString("IDS_SaveCommand", false), false);

            return true;
        }

        protected override bool UpdateData(bool SaveAndValidate)
        {
            if (SaveAndValidate)
            {
                IsSaveStyle = base.GetCheckButtonState(StyleCheckId);
                IsSaveCommand = base.GetCheckButtonState(CommandCheckId);
            }
            else
            {
                base.SetCheckButtonState(StyleCheckId, IsSaveStyle);
                base.SetCheckButtonState(CommandCheckId, IsSaveCommand);
            }

            return true;
        }
    }

    /// <summary>
    /// Refuses a chosen path equal to oldPath. It shows a same-path message and sets IsOk false;
    /// the comparison is exact string equality.
    /// </summary>
    public class SecFileDialog : HwpFileDialog
    {
        public string oldPath { get; private set; }

        public SecFileDialog(Engine engine, string oldPath, DIALOG_TYPE dialogType)
            : base(engine, engine.Framework as IStringSiteCli, dialogType)
        {
            this.oldPath = oldPath;
        }

        protected override bool OnInitDialog()
        {
            base.FileOkClick += new FileOkClickHandler(OnOK);

            return true;
        }

        private void OnOK(object obj, FileOkClickEventArgs e)
        {
            string path = base.GetPathName();
            bool isOk = false;

            if (path == oldPath)
            {
                Engine.Framework.InfoMessageUsingKey("IDS_SAME_PATH_ERROR", "IDS_CERT_ENCRYPTION_TITLE");
                isOk = false;
            }
            else
                isOk = true;

            e.IsOk = isOk;
        }
    }

    /// <summary>
    /// HasSaveNormalDocOption must be set before ShowDialog. OnInitDialog adds the checkbox only
    /// when it is true, and UpdateData skips it otherwise, leaving IsSaveNoramlDoc unchanged.
    /// </summary>
    public class UserInfoFileDialog : HwpFileDialog
    {
        public bool HasSaveNormalDocOption = false;
        public bool IsSaveNoramlDoc = false;

        private uint SaveDocCheckId = 101;

        public UserInfoFileDialog(Engine engine, DIALOG_TYPE dialogType)
            : base(engine, engine.Framework as IStringSiteCli, dialogType)
        {
        }

        protected override bool OnInitDialog() //  가상함수들은 설계에 따라 변경될 수 있어 외부에 오픈시 보호수준을 protect로 가져간다.
        {
            if (HasSaveNormalDocOption == true)
                base.AddCheck(SaveDocCheckId, Engine.StringManager.GetString("IDS_SaveNoramlDoc", false), false);

            return true;
        }

        protected override bool UpdateData(bool SaveAndValidate)
        {
            if (HasSaveNormalDocOption == true)
            {
                if (SaveAndValidate)
                {
                    IsSaveNoramlDoc = base.GetCheckButtonState(SaveDocCheckId);
                }
                else
                {
                    base.SetCheckButtonState(SaveDocCheckId, IsSaveNoramlDoc);
                }
            }

            return true;
        }
    }
}

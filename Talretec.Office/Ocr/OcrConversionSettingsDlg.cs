/*
 * Collects pictures, a recognition language and, for the two document types, a save folder, then
 * commits them to the OcrManager singleton when OK passes its checks. OnInitDialog finds the
 * widgets, hooks the two browse buttons on first init only, fills the language combo from
 * OcrManager and hides the save-folder row for the Picture type. The browse handlers update
 * selectedFiles and savePath, and UpdateTexts mirrors both into read-only edits. OnOK checks
 * pictures, folder and language in that order, then loads the pictures through
 * OcrManager.LoadImages. Only after that does it write the language and save path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Asks an office app's user for the pictures to recognize, the recognition language and (to
    /// make a document) the save folder; OK makes them OcrManager's pages and settings.
    /// </summary>
    public sealed class OcrConversionSettingsDlg : Dialog
    {
        /// <summary>
        /// What the recognized pictures become: text pasted into the document (Picture) or a
        /// document that is opened (the other two).
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Only Picture hides the save folder and skips its check; any other value counts as a
            /// document type.
            /// </summary>
            Picture = 0,
            OpenType_Picture = 1,
            CONVERT_TO_DRAMEZA_OFFICE_FILE = 2
        }

        /// <summary>
        /// Longest save folder path: room is left for the document's name.
        /// </summary>
        private const int MaxSavePathLength = 190;

        /// <summary>
        /// The fallback passed to OcrString.Get for the picture filter. The system dialog gets it
        /// with the trailing '|' trimmed; the framework dialog gets it as is.
        /// </summary>
        private const string DefaultImageFilter = "Pictures (*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff)|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff|";

        /// <summary>
        /// Holds the paths in the order the file dialog returned them, at most MaxImageCount
        /// entries. Each browse that returns files replaces the whole list.
        /// </summary>
        private readonly List<string> selectedFiles = new List<string>();
        /// <summary>
        /// Reloaded from OcrManager.SavePath on each init and written back only by OnOK, for
        /// document types.
        /// </summary>
        private string savePath;
        private Edit imagePathEdit;
        private Button selectImageButton;
        private Combo languageCombo;
        private Label savePathLabel;
        private Edit savePathEdit;
        private Button selectSavePathButton;
        private bool disposed;

        public OcrConversionSettingsDlg(Engine engine, Type type, string commandName)
            : base(engine, "ocr_conversion_settings_dlg.xml")
        {
            this.DialogType = type;
            this.CommandName = commandName;
        }

        public Type DialogType { get; private set; }

        /// <summary>
        /// The command that asked (it names the output format).
        /// </summary>
        public string CommandName { get; private set; }

        /// <summary>
        /// The user's pictures chosen so far.
        /// </summary>
        public IList<string> SelectedFiles
        {
            // A read-only view of the live list, so callers see later browses but cannot change
            // it.
            get { return this.selectedFiles.AsReadOnly(); }
        }

        private bool IsDocumentType
        {
            get { return this.DialogType != Type.Picture; }
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.selectImageButton != null)
                {
                    this.selectImageButton.Commanding -= new EventHandler(SelectImageButton_Commanding);
                }

                if (this.selectSavePathButton != null)
                {
                    this.selectSavePathButton.Commanding -= new EventHandler(SelectSavePathButton_Commanding);
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        protected override void OnInitDialog()
        {
            // Read before the base call so the browse handlers are hooked only on the first init.
            // Hooking again would add a second handler and open the dialog twice per click.
            bool isFirst = !IsInit;
            base.OnInitDialog();

            this.Caption = this.IsDocumentType
                ? OcrString.Get(Engine, "IDS_OcrConvertPictureCaption", "Convert Picture to Document")
                : OcrString.Get(Engine, "IDS_OcrImportTextCaption", "Import Text from Picture");

            this.imagePathEdit = Find("IDC_ImagePath", true) as Edit;
            this.selectImageButton = Find("IDC_SelectImage", true) as Button;
            this.languageCombo = Find("IDC_SelectLanguage", true) as Combo;
            this.savePathLabel = Find("IDC_SavePathLabel", true) as Label;
            this.savePathEdit = Find("IDC_SavePath", true) as Edit;
            this.selectSavePathButton = Find("IDC_SelectSavePath", true) as Button;

            if (isFirst)
            {
                if (this.selectImageButton != null)
                {
                    this.selectImageButton.Commanding += new EventHandler(SelectImageButton_Commanding);
                }

                if (this.selectSavePathButton != null)
                {
                    this.selectSavePathButton.Commanding += new EventHandler(SelectSavePathButton_Commanding);
                }
            }

            if (this.imagePathEdit != null)
            {
                // The picture and folder edits are read-only; their text only comes from the
                // browse buttons through UpdateTexts.
                this.imagePathEdit.IsEditable = false;
            }

            // OnOK reads the chosen language by using the combo's selected index as a key of
            // DetectedLanguages.
            OcrManager.Instance.InitLanguageCombo(Engine, this.languageCombo);

            // Collapse hides the whole save-folder row and frees its space for the Picture type.
            AttrType.Visibility savePathVisibility = this.IsDocumentType ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            foreach (Widget widget in new Widget[] { this.savePathLabel, this.savePathEdit, this.selectSavePathButton })
            {
                if (widget != null)
                {
                    widget.Visibility = savePathVisibility;
                }
            }

            if (this.savePathEdit != null)
            {
                this.savePathEdit.IsEditable = false;
            }

            this.savePath = OcrManager.Instance.SavePath;
            UpdateTexts();
        }

        protected override bool OnCheckValidateValue()
        {
            return MainPanel == null || base.OnCheckValidateValue();
        }

        /// <summary>
        /// Checks the choices and loads the pictures; stays open on a problem.
        /// </summary>
        protected override void OnOK()
        {
            OcrManager manager = OcrManager.Instance;

            // The checks run in the order pictures, folder, language, load. Each failure warns and
            // leaves the dialog open.
            if (this.selectedFiles.Count == 0)
            {
                Warn(OcrString.Get(Engine, "IDS_OcrSelectPictureMsg", "Choose the pictures to recognize."));
                return;
            }

            // Checked again here because the folder can vanish after it was chosen.
            if (this.IsDocumentType && (string.IsNullOrEmpty(this.savePath) || !Directory.Exists(this.savePath)))
            {
                Warn(OcrString.Get(Engine, "IDS_INVALID_SAVE_PATH", "The save folder does not exist."));
                return;
            }

            string language = null;
            // A missing combo, or an index with no entry, falls back to GetRecognitionLanguage; an
            // empty result from it means no language can be used.
            if (this.languageCombo == null || !manager.DetectedLanguages.TryGetValue(this.languageCombo.SelectedIndex, out language))
            {
                language = manager.GetRecognitionLanguage();
            }

            if (string.IsNullOrEmpty(language))
            {
                Warn(OcrString.Get(Engine, "IDS_OcrNoLanguageMsg", "No recognition language is installed."));
                return;
            }

            bool loaded;
            // The wait cursor is restored in finally, even if loading throws.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                loaded = manager.LoadImages(Engine, this.selectedFiles);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            if (!loaded)
            {
                Warn(OcrString.Get(Engine, "IDS_NotLoadPictureMsg", "The picture could not be loaded."));
                return;
            }

            // Language and folder are written only after the load succeeds, so a failed OK leaves
            // them as they were.
            manager.CurrentLanguage = language;
            manager.ConvertSettings[OcrManager.LanguageKey] = language;
            if (this.IsDocumentType)
            {
                manager.SavePath = this.savePath;
            }

            base.OnOK();
        }

        private void SelectImageButton_Commanding(object sender, EventArgs e)
        {
            string[] files = ShowOpenFileDialog();
            // A canceled or empty browse keeps the earlier selection.
            if (files == null || files.Length == 0)
            {
                return;
            }

            this.selectedFiles.Clear();
            // Empty paths are dropped before the cap, so the first MaxImageCount non-empty names
            // are kept in dialog order.
            this.selectedFiles.AddRange(files.Where(f => !string.IsNullOrEmpty(f)).Take(OcrManager.MaxImageCount));

            // The warning only reports the cap; the pictures kept above stay selected.
            if (files.Length > OcrManager.MaxImageCount)
            {
                string format = OcrString.GetFormat(Engine, "IDS_OcrMaxOpenImageCount", "Up to {0} pictures can be recognized at once.");
                Warn(string.Format(format, OcrManager.MaxImageCount));
            }

            UpdateTexts();
        }

        private void SelectSavePathButton_Commanding(object sender, EventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                folderDlg.ShowNewFolderButton = true;
                folderDlg.Description = OcrString.Get(Engine, "IDS_FolderDlg", "Choose the folder to save to.");
                // The browser opens on the current folder only when that folder still exists.
                if (!string.IsNullOrEmpty(this.savePath) && Directory.Exists(this.savePath))
                {
                    folderDlg.SelectedPath = this.savePath;
                }

                if (folderDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // A path longer than MaxSavePathLength characters is refused, and the earlier
                // folder is kept.
                if (folderDlg.SelectedPath.Length > MaxSavePathLength)
                {
                    Warn(OcrString.Get(Engine, "IDS_LimitedLengthMessage", "The folder path is too long."));
                    return;
                }

                this.savePath = folderDlg.SelectedPath;
            }

            UpdateTexts();
        }

        /// <summary>
        /// The file dialog of the office framework, or the system's when the app has none; null
        /// when canceled.
        /// </summary>
        private string[] ShowOpenFileDialog()
        {
            string title = OcrString.Get(Engine, "IDS_OpenDlg", "Open");
            string filter = OcrString.Get(Engine, "IDS_OcrImageFilter", DefaultImageFilter);

            // When the framework offers that string site, its own file dialog is used; otherwise
            // the system dialog below is used.
            AlbeNia.IStringSiteCli stringSite = Engine.Framework as AlbeNia.IStringSiteCli;
            if (stringSite != null)
            {
                AlbeNia.ExplorerStyleFileDlg fileDlg = new AlbeNia.ExplorerStyleFileDlg(AlbeNia.ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, stringSite);
                try
                {
                    fileDlg.SetAllowMultiSelect(true);
                    fileDlg.SetTitle(title);
                    fileDlg.SetFilter(filter);
                    // Owned by this dialog's window handle, so it opens over it.
                    if (!fileDlg.ShowDialog(GetHandle()))
                    {
                        return null;
                    }

                    // Every chosen path is read by index.
                    int count = fileDlg.GetPathCount();
                    string[] paths = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        paths[i] = fileDlg.GetPathName(i);
                    }
                    return paths;
                }
                finally
                {
                    // Disposed in finally on every path, including the canceled return.
                    fileDlg.Dispose();
                }
            }

            Microsoft.Win32.OpenFileDialog openDlg = new Microsoft.Win32.OpenFileDialog();
            openDlg.Multiselect = true;
            openDlg.Title = title;
            // The system dialog needs the filter as whole description|pattern pairs, so the
            // trailing '|' of the default is trimmed: 'a|b|' becomes 'a|b'.
            openDlg.Filter = filter.TrimEnd('|');
            // ShowDialog returns a nullable bool; only true counts as a choice.
            return openDlg.ShowDialog() == true ? openDlg.FileNames : null;
        }

        private void UpdateTexts()
        {
            if (this.imagePathEdit != null)
            {
                // Shows file names only, joined by '; ': C:\a\x.png and C:\b\y.jpg show as x.png;
                // y.jpg.
                this.imagePathEdit.Text = string.Join("; ", this.selectedFiles.Select(Path.GetFileName));
            }

            if (this.savePathEdit != null)
            {
                this.savePathEdit.Text = this.savePath ?? string.Empty;
            }
        }

        private void Warn(string message)
        {
            // Passing this dialog's handle keeps the message on top of it.
            Engine.Framework.WarningMessage(message, "", Framework.MB_OK, GetHandle());
        }
    }
}

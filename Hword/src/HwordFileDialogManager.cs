/*
 * Shows file open dialogs for the editor and keeps, for each dialog kind, the folder, filter
 * string, filter index, title and option flags that configure them. A lazily created shared
 * instance builds a table of HwordFileInfo entries keyed by the Type enum, with localized filters
 * and titles taken from the string manager. OnPopupDialog checks whether a kind opens or saves and
 * routes it to the matching popup method. The open path configures Dlg.HwordFileOpenDialog from
 * the table, copies the chosen files first when open-as-copy is ticked, and writes the chosen
 * folder and filter index back so the next dialog of that kind starts there. The table is rebuilt
 * when the application culture changes, which also resets those remembered values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Hword
{
    class HwordFileDialogManager
    {
        enum Ctrl
        {
            Tool,
            Save,
            Sheets,
            SaveAndOpen,
        }
        enum ToolItem
        {
            Password,
            Setting,
        }

        /// <summary>
        /// Backing field for Instance; it is created on the first read.
        /// </summary>
        private static HwordFileDialogManager s_Instance = null;

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Creates the shared manager on first access. The constructor is public as well, so other
        /// instances can exist, each with its own table.
        /// </summary>
        public static HwordFileDialogManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HwordFileDialogManager();
                }
                return s_Instance;
            }
        }
        /// <summary>
        /// Dialog kinds. InitFilterItem registers every one of them as a key in filterItems; a
        /// lookup for a kind missing from the table falls back to the defaults in the getters
        /// below.
        /// </summary>
        public enum Type
        {
            FileOpen,
            FileOpenPdf,
            FileSavePDF,
            FileSaveDOC,
            FileSave,
            FileSaveHWDT,
            FileSaveHWP,
            FileSaveTXT,
            FileSaveODT,
            FileSaveHTM,
            FileSaveHTML,
            FileSaveBlock,
            Image,
            InsertFile,
            OpenSubDic,
            OpenUserDic,
            SaveUserDic,
            NewDocument,
            OpenHyperlink,
            ChangeImage,
            FileOpenMailmerge,
            FileConvertBetweenFileAndJson,
        };
        /// <summary>
        /// Settings for each kind. SetFolderPath and SetFilterIndex change the entries in place, so
        /// remembered folders and filter indices live here until the table is rebuilt.
        /// </summary>
        Dictionary<Type, HwordFileInfo> filterItems = new Dictionary<Type, HwordFileInfo>();

        /// <summary>
        /// Culture the current table was built for; it is compared with the path manager's culture
        /// before each open dialog.
        /// </summary>
        private string userCultureName;

        /// <summary>
        /// Settings for one dialog kind. Filter and Title are resolved from resource IDs once, at
        /// construction, so they keep the language of that moment.
        /// </summary>
        private class HwordFileInfo
        {
            public int FilterIndex { get; set; }
            public string Filter { get; private set; }
            public string FolderPath { get; set; }
            public string Title { get; private set; }
            public bool IsOpen { get; private set; }
            public bool IsMulti { get; private set; }
            public bool IsReadOnly { get; private set; }
            public bool IsEnableOpenOption { get; private set; }
            public HwordFileInfo(string folderPath, string filterResID, int filterIndex, bool isAllFilter,
                string title, bool isOpen = true, bool isMulti = false, bool isReadOnly = false, bool isEnableOpenOption = false)
            {
                // A null or empty folder falls back to the user's documents folder.
                if (string.IsNullOrEmpty(folderPath))
                {
                    string userMyDocumentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    folderPath = userMyDocumentFolder;
                }
                FolderPath = folderPath;
                Filter = HwordApp.StringManager.GetString(filterResID);
                // Puts the all-files filter entry in front of the kind's own filter string; no
                // registration in InitFilterItem passes true.
                if (isAllFilter)
                {
                    string strTemp = HwordApp.StringManager.GetString("IDS_OPEN_FILE_FILTER_ALL");
                    StringBuilder sb = new StringBuilder();
                    sb.Clear();
                    sb.AppendFormat("{0}{1}", strTemp, this.Filter);
                    Filter = sb.ToString();
                }
                // Drops one trailing pipe so the filter does not end in an empty segment, e.g.
                // "A|*.a|" becomes "A|*.a".
                if (Filter[Filter.Length - 1] == '|')
                {
                    Filter = Filter.Substring(0, Filter.Length - 1);
                }
                FilterIndex = filterIndex;

                // With an empty title ID, Title stays null.
                if (!string.IsNullOrEmpty(title))
                {
                    Title = HwordApp.StringManager.GetString(title);
                }
                IsOpen = isOpen;
                IsMulti = isMulti;
                IsReadOnly = isReadOnly;
                IsEnableOpenOption = isEnableOpenOption;

                // Applied last, after the all-files prefix and the trailing-pipe trim.
                Filter = HwordUtil.RemoveHwpFilter(Filter);
            }
        }
        /// <summary>
        /// Result of a dialog. On a confirmed open, FileNames holds full paths and FileName is its
        /// first element. When open-as-copy was ticked these point at the new copies, while
        /// FileNamesExceptPath still holds the names the dialog reported for the selected files.
        /// </summary>
        public sealed class HwordFileDialogInfo
        {
            public string FileName { get; set; }
            public string[] FileNames { get; set; }
            public string FileNameExceptPath { get; set; }
            public string[] FileNamesExceptPath { get; set; }
            public bool ReadOnlyChecked { get; set; }
            public bool CopyOpenChecked { get; set; }
            public string Extension { get; set; }
            public int FilterIndex { get; set; }
            public bool SaveAndOpen { get; set; }
            public bool IsSavePerPage { get; set; }
            public HwordFileDialogInfo()
            {
            }
        }
        /// <summary>
        /// Builds the table before recording the culture, so a later InitString only rebuilds it if
        /// the culture changes afterwards.
        /// </summary>
        public HwordFileDialogManager()
        {
            this.InitFilterItem();
            userCultureName = HwordApp.PathManager.CultureName;
            IsReadOnly = false;
        }
        /// <summary>
        /// Same as the overload below with isMulti true, so the kind's IsMulti flag decides
        /// multi-select.
        /// </summary>
        public bool OnPopupDialog(Type type, string newFilePath, string newFileName, out HwordFileDialogInfo info, IntPtr owner)
        {
            bool isOpenType = IsOpen(type);
            bool isOK = false;
            if (isOpenType) 
            {
                isOK = PopupOpenDialog(type, newFilePath, true, owner, out info);
            } 
            else 
            {
                isOK = PopupSaveDialog(type, newFilePath, newFileName, owner, out info);
            }

            return isOK;
        }
        /// <summary>
        /// isMulti false forces single selection; true defers to the kind's IsMulti flag. Kinds
        /// whose IsOpen is false go to PopupSaveDialog.
        /// </summary>
        public bool OnPopupDialog(Type type, string newFilePath, string newFileName, bool isMulti, out HwordFileDialogInfo info, IntPtr owner)
        {
            bool isOpenType = IsOpen(type);
            bool isOK = false;
            if (isOpenType)
            {
                isOK = PopupOpenDialog(type, newFilePath, isMulti, owner, out info);
            }
            else
            {
                isOK = PopupSaveDialog(type, newFilePath, newFileName, owner, out info);
            }

            return isOK;
        }
        /// <summary>
        /// Returns true only when the culture differs from the recorded one, and records the new
        /// culture so the next call returns false.
        /// </summary>
        private bool CheckChangeUserCultureName()
        {
            if (userCultureName.Equals(HwordApp.PathManager.CultureName))
            {
                return false;
            }

            userCultureName = HwordApp.PathManager.CultureName;
            return true;
        }
        /// <summary>
        /// Clear must run before InitFilterItem because Dictionary.Add throws on an existing key.
        /// The rebuild also drops remembered folders and filter indices.
        /// </summary>
        private void InitString()
        {
            if (CheckChangeUserCultureName())
            {
                filterItems.Clear();

                InitFilterItem();
            }
        }
        /// <summary>
        /// Returns true only when the user confirms and the first path can be turned into a
        /// FileInfo. info is replaced with a new object on every call.
        /// </summary>
        private bool PopupOpenDialog(Type type, string newFilePath, bool isMulti, IntPtr owner, out HwordFileDialogInfo info)
        {
            // Must run before the lookups so the title and filter match the current culture.
            InitString();
            info = new HwordFileDialogInfo();
            Dlg.HwordFileOpenDialog dlg = new Dlg.HwordFileOpenDialog();

            dlg.SetTitle(this.GetTitle(type));
            // A non-empty caller path overrides the remembered folder for this call only; the
            // remembered folder is then updated from the chosen file.
            if (newFilePath.Length > 0)
            {
                dlg.SetFolder(newFilePath);
            }
            else
            {
                dlg.SetFolder(this.GetFolderPath(type));
            }
            dlg.SetFilter(this.GetFilter(type));
            dlg.SetFilterIndex(this.GetFilterIndex(type));
            if (IsEnableOpenOption(type))
            {
                dlg.EnableOpenOption();
            }
            // Only plain FileOpen gets a default extension.
            if (type == Type.FileOpen)
            {
                dlg.SetDefaultExtension("docx");
            }

            // For example, FileOpen with isMulti true allows multiple selection because its
            // IsMulti is true, while InsertFile with isMulti true stays single because its IsMulti
            // is false.
            if (isMulti)
            {
                dlg.SetAllowMultiSelect(IsMultiSelect(type));
            }
            else
            {
                dlg.SetAllowMultiSelect(isMulti);
            }

            IntPtr owner2 = owner;
            if (dlg.ShowDialog(owner2))
            {
                info.CopyOpenChecked = dlg.GetOpenAsCopyPref();
                info.ReadOnlyChecked = dlg.GetReadOnlyPref();
                int pathCount = dlg.GetPathCount();
                string[] fileNames = new string[pathCount];
                string[] fileNamesExceptPath = new string[pathCount];
                for (int i = 0; i < pathCount; i++)
                {
                    string filePath = dlg.GetPathName(i);
                    string fileNameExceptPath = dlg.GetFileName(i);
                    // Open-as-copy writes a copy of each chosen file to disk now and returns the
                    // copy's path, so the caller opens the copy instead of the selected file.
                    if (info.CopyOpenChecked)
                    {
                        filePath = MakeFileOpenAsCopy(filePath);
                    }
                    fileNames[i] = filePath;
                    fileNamesExceptPath[i] = fileNameExceptPath;

                    // Assigns the same arrays on each pass, so after the loop they hold every
                    // path.
                    info.FileNames = fileNames;
                    info.FileNamesExceptPath = fileNamesExceptPath;
                }
                info.FileName = info.FileNames[0];
                info.FileNameExceptPath = info.FileNamesExceptPath[0];
                // Remembers the folder of the first file and the dialog's final filter index for
                // this kind, so the next dialog of this kind starts there.
                try
                {
                    FileInfo fi = new FileInfo(info.FileName);
                    SetFolderPath(type, fi.DirectoryName);
                    SetFilterIndex(type, dlg.GetFilterIndex());
                }
                catch (PathTooLongException e)
                {
                    // A path too long for FileInfo shows an error and returns false, although info
                    // has already been filled.
                    HwordApp.Framework.ErrorMessageUsingKey("IDS_ERR_FILENAME_MAX_NUM", e.Message);
                    return false;
                }
                return true;
            }

            return false;
        }
        /// <summary>
        /// A kind missing from the table counts as an open dialog.
        /// </summary>
        private bool IsOpen(Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
            {
                return true;
            }
            return info.IsOpen;
        }
        /// <summary>
        /// This and the lookups below return a fixed default (false, an empty string or 0) for a
        /// kind missing from filterItems, and the setters ignore such a kind.
        /// </summary>
        private bool IsMultiSelect(Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
            {
                return false;
            }
            return info.IsMulti;
        }
        private string GetFilter(HwordFileDialogManager.Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
            {
                return "";
            }

            return info.Filter;
        }
        private int GetFilterIndex(HwordFileDialogManager.Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
            {
                return 0;
            }

            return info.FilterIndex;
        }
        private void SetFilterIndex(Type type, int index)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
            {
                return;
            }

            info.FilterIndex = index;
        }
        /// <summary>
        /// Public so callers can read or set the remembered folder of a kind outside a dialog.
        /// </summary>
        public string GetFolderPath(HwordFileDialogManager.Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
            {
                return "";
            }

            return info.FolderPath;
        }
        public void SetFolderPath(HwordFileDialogManager.Type type, string path)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
            {
                return;
            }

            info.FolderPath = path;
        }
        private string GetTitle(HwordFileDialogManager.Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
            {
                return "";
            }

            return info.Title;
        }
        private bool IsEnableOpenOption(HwordFileDialogManager.Type type)
        {
            HwordFileInfo info = null;
            if (!filterItems.TryGetValue(type, out info))
            {
                return false;
            }

            return info.IsEnableOpenOption;
        }
        /// <summary>
        /// Arguments after the title are isOpen, isMulti, isReadOnly and isEnableOpenOption, which
        /// default to true, false, false and false. Kinds that pass false for isOpen are routed to
        /// the save path.
        /// </summary>
        private void InitFilterItem()
        {
            // Only the two image kinds start in the user's pictures folder; the rest start in the
            // documents folder through HwordFileInfo.
            string myPictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

            // FileOpen is an open dialog with multi-select, the read-only flag and open options
            // all set, starting at filter index 2.
            filterItems.Add(Type.FileOpen, new HwordFileInfo("", "IDS_OPEN_FILE_FILTER", 2, false, "", true, true, true, true));
            filterItems.Add(Type.InsertFile, new HwordFileInfo("", "IDS_INSERT_FILE_FILTER", 1, false, "", true, false, true));
            filterItems.Add(Type.FileOpenPdf, new HwordFileInfo("", "IDS_PDF_FILTER", 1, false, "IDS_ConvertPDFToOffice", true, true, true));
            filterItems.Add(Type.FileSavePDF, new HwordFileInfo("", "IDS_PDF_FILTER", 0, false, "IDS_SaveAsPDFDlg", false));
            filterItems.Add(Type.FileSaveBlock, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER_BLOCK", 2, false, "IDS_SaveBlockDlg", false));
            filterItems.Add(Type.Image, new HwordFileInfo(myPictures, "IDS_OPEN_FILE_IMGFILTER", 1, false, "IDS_OpenImageTitle", true, true, false));
            filterItems.Add(Type.ChangeImage, new HwordFileInfo(myPictures, "IDS_OPEN_FILE_IMGFILTER", 1, false, "IDS_UNDO_CHANGE_PICTURE", true, true, false));
            filterItems.Add(Type.NewDocument, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER_WORD", 3, false, "IDS_MakeNewDocument", false));
            filterItems.Add(Type.FileOpenMailmerge, new HwordFileInfo("", "IDS_OPEN_FILE_FILTER_MAILMERGE", 2, false, "", true, true, true));
            filterItems.Add(Type.FileConvertBetweenFileAndJson, new HwordFileInfo("", "IDS_OPEN_FILE_FILTER", 2, false, "", true, false));
            filterItems.Add(Type.OpenSubDic, new HwordFileInfo("", "IDS_SpellSubDicFilter", 2, false, "IDS_ImportSubDic"));
            filterItems.Add(Type.OpenUserDic, new HwordFileInfo("", "IDS_SpellUserDicFilter", 2, false, "IDS_LoadCustomDic"));
            filterItems.Add(Type.SaveUserDic, new HwordFileInfo("", "IDS_SpellUserDicFilter", 1, false, "IDS_SaveCustomDic", false));
            filterItems.Add(Type.OpenHyperlink, new HwordFileInfo("", "IDS_OPEN_FILE_FILTER", 0, false, "IDS_Browse"));
            
            // SaveAs
            filterItems.Add(Type.FileSaveDOC, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER", 1, false, "IDS_SaveAsDlg", false));
            // These save-as kinds, with FileSaveDOC above, share one filter string and differ only
            // in the preselected filter index: DOC 1, FileSave 2, HWDT 3, HWP 4, TXT 5, ODT 7, HTM
            // 8, HTML 9.
            filterItems.Add(Type.FileSave, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER", 2, false, "IDS_SaveAsDlg", false));
            filterItems.Add(Type.FileSaveHWDT, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER", 3, false, "IDS_SaveAsDlg", false));
            filterItems.Add(Type.FileSaveHWP, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER", 4, false, "IDS_SaveAsDlg", false));
            filterItems.Add(Type.FileSaveTXT, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER", 5, false, "IDS_SaveAsDlg", false));
            filterItems.Add(Type.FileSaveODT, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER", 7, false, "IDS_SaveAsDlg", false));
            filterItems.Add(Type.FileSaveHTM, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER", 8, false, "IDS_SaveAsDlg", false));
            filterItems.Add(Type.FileSaveHTML, new HwordFileInfo("", "IDS_SAVE_FILE_FILTER", 9, false, "IDS_SaveAsDlg", false));
        }
        /// <summary>
        /// Builds a free name next to the original from the directory, the title, " - ", the
        /// localized copy header, a counter in parentheses and the extension. For example,
        /// C:\docs\report.docx with header H first tries C:\docs\report - H (1).docx and then (2)
        /// if that exists; the file is copied there and the new path is returned.
        /// </summary>
        public string MakeFileOpenAsCopy(string filePath)
        {
            string copyPath = "";

            string copyHeader = HwordApp.StringManager.GetString("IDS_COPY_NAME_HEADER");
            int i = 1;
            // The loop always runs at least once, so even the first copy gets "(1)".
            do
            {
                string fileTitle = Path.GetFileNameWithoutExtension(filePath);
                string fileExt = Path.GetExtension(filePath);
                string filePathExceptName = Path.GetDirectoryName(filePath);
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(@"{0}\{1} - {2} ({3}){4}", filePathExceptName, fileTitle, copyHeader, i++, fileExt);
                copyPath = sb.ToString();
            } while (File.Exists(copyPath));

            // Exceptions from File.Copy are not caught here and pass through PopupOpenDialog to
            // its caller.
            File.Copy(filePath, copyPath);
            return copyPath;
        }
          
        /// <summary>
        /// Both OnPopupDialog overloads call this for kinds whose IsOpen is false.
        /// </summary>
        private bool PopupSaveDialog(HwordFileDialogManager.Type type, string newFilePath, string newFileName, IntPtr owner, out HwordFileDialogInfo info)
        {
            info = null;

            return true;
        }
    }
}

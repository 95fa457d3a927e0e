using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Base of the open and save dialogs of a drive reached through a folder (the cloud office
    /// drive, cloud storage services): browses the folders below the drive's root, filters the
    /// files by type and gives the chosen path (GetPathName).
    /// </summary>
    public abstract class RemoteFolderFileDlg : Dialog
    {
        /// <summary>
        /// The engine the dialog runs on.
        /// </summary>
        protected Engine engine;

        /// <summary>
        /// The file type selected when the dialog opens.
        /// </summary>
        protected int defaultFileTypeIndex;

        private readonly bool isSave;
        private readonly List<KeyValuePair<string, string>> filters = new List<KeyValuePair<string, string>>();
        private string rootPath;
        private string currentPath;
        private string defaultExt;
        private string defaultFileName;
        private string pathName;
        private int fileTypeIndex = -1;

        private Edit folderEdit;
        private Button upButton;
        private List fileList;
        private Edit fileNameEdit;
        private Combo fileTypeCombo;
        private bool disposed;

        protected RemoteFolderFileDlg(Engine engine, string uxXmlFile, bool isSave)
            : base(engine, uxXmlFile)
        {
            this.engine = engine;
            this.isSave = isSave;
        }

        /// <summary>
        /// True while the dialog shows the root folder of the drive.
        /// </summary>
        public bool IsRootDir
        {
            get { return currentPath != null && rootPath != null && string.Equals(NormalizeFolder(currentPath), NormalizeFolder(rootPath), StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// The folder shown.
        /// </summary>
        public string CurrentFolder
        {
            get { return currentPath; }
        }

        /// <summary>
        /// The root folder of the drive, or null when the drive cannot be reached.
        /// </summary>
        protected abstract string GetRootPath();

        /// <summary>
        /// The folder the dialog showed last time, or null.
        /// </summary>
        protected abstract string GetLastFolder();

        protected abstract void SetLastFolder(string folder);

        /// <summary>
        /// Adds file types: "description|pattern|description|pattern...", patterns like
        /// "*.cell;*.xlsx". A text without '|' is one pattern described by itself.
        /// </summary>
        public void AddFilter(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return;
            }

            string[] parts = filter.Split('|');
            if (parts.Length == 1)
            {
                filters.Add(new KeyValuePair<string, string>(parts[0], parts[0]));
                return;
            }

            for (int i = 0; i + 1 < parts.Length; i += 2)
            {
                if (string.IsNullOrEmpty(parts[i + 1]))
                {
                    continue;
                }
                filters.Add(new KeyValuePair<string, string>(parts[i], parts[i + 1]));
            }
        }

        /// <summary>
        /// The extension added to a typed name that has none and matches no file type.
        /// </summary>
        public void SetDefaultExt(string ext)
        {
            defaultExt = string.IsNullOrEmpty(ext) || ext.StartsWith(".") ? ext : "." + ext;
        }

        public void SetDefaultFileName(string fileName)
        {
            defaultFileName = fileName;
            if (fileNameEdit != null)
            {
                fileNameEdit.Text = fileName ?? string.Empty;
            }
        }

        /// <summary>
        /// The full path chosen with OK, or null.
        /// </summary>
        public string GetPathName()
        {
            return pathName;
        }

        /// <summary>
        /// The file type (filter index, from 0) selected when the dialog closed with OK.
        /// </summary>
        public int GetFileTypeIndex()
        {
            return fileTypeIndex >= 0 ? fileTypeIndex : GetFileTypeComboSelectedIndex();
        }

        /// <summary>
        /// The index of the first file type whose patterns include the extension, or -1.
        /// </summary>
        public virtual int GetFileTypeIndex(string ext)
        {
            if (string.IsNullOrEmpty(ext))
            {
                return -1;
            }

            List<string> extList = GetSupportedExtList();
            for (int i = 0; i < extList.Count; i++)
            {
                if (extList[i].Split(';').Any(e => string.Equals(e, ext, StringComparison.OrdinalIgnoreCase)))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The extensions of each file type, in the order of the file type list: "*.cell;*.nxl"
        /// gives ".cell;.nxl", "*.*" gives ".*".
        /// </summary>
        public List<string> GetSupportedExtList()
        {
            List<string> result = new List<string>();
            foreach (KeyValuePair<string, string> filter in filters)
            {
                IEnumerable<string> exts = filter.Value.Split(';').Select(p => p.Trim()).Where(p => p.Length > 0).Select(p => p.StartsWith("*") ? p.Substring(1) : p);
                result.Add(string.Join(";", exts));
            }
            return result;
        }

        public void SetFileTypeComboSelectedIndex(int index)
        {
            if (fileTypeCombo == null || index < 0 || index >= filters.Count)
            {
                return;
            }
            fileTypeCombo.SelectedIndex = index;
        }

        public int GetFileTypeComboSelectedIndex()
        {
            if (fileTypeCombo == null)
            {
                return filters.Count > 0 ? 0 : -1;
            }
            return fileTypeCombo.SelectedIndex;
        }

        /// <summary>
        /// Finds the controls, fills the file types and shows the last folder (or the root).
        /// </summary>
        public virtual void OnInit()
        {
            if (folderEdit == null)
            {
                folderEdit = Find("IDC_FolderPath") as Edit;
                upButton = Find("IDC_UpFolder") as Button;
                fileList = Find("IDC_FileList") as List;
                fileNameEdit = Find("IDC_FileName") as Edit;
                fileTypeCombo = Find("IDC_FileTypeCombo") as Combo;

                if (upButton != null)
                {
                    upButton.Commanding += new EventHandler(upButton_Commanding);
                }
                if (fileList != null)
                {
                    fileList.Commanding += new EventHandler(fileList_Commanding);
                    fileList.ItemDoubleClick += new MouseButtonEventHandler(fileList_ItemDoubleClick);
                }
            }

            if (fileTypeCombo != null)
            {
                fileTypeCombo.Commanding -= new EventHandler(fileTypeCombo_Commanding);
                fileTypeCombo.Clear();
                foreach (KeyValuePair<string, string> filter in filters)
                {
                    fileTypeCombo.Add(new Data(filter.Key));
                }
                if (filters.Count > 0)
                {
                    fileTypeCombo.SelectedIndex = defaultFileTypeIndex >= 0 && defaultFileTypeIndex < filters.Count ? defaultFileTypeIndex : 0;
                }
                fileTypeCombo.Commanding += new EventHandler(fileTypeCombo_Commanding);
            }

            if (fileNameEdit != null)
            {
                fileNameEdit.Text = defaultFileName ?? string.Empty;
            }

            rootPath = GetRootPath();
            string lastFolder = GetLastFolder();
            ShowFolder(IsInRoot(lastFolder) && Directory.Exists(lastFolder) ? lastFolder : rootPath);
        }

        /// <summary>
        /// Another file type: the list shows its files, and a name being saved gets its
        /// extension.
        /// </summary>
        public virtual void OnSelectionChangedFileTypeCombo(object sender, EventArgs e)
        {
            if (isSave && fileNameEdit != null && string.IsNullOrEmpty(fileNameEdit.Text) == false)
            {
                string ext = GetFirstExt(GetFileTypeComboSelectedIndex());
                if (ext != null)
                {
                    fileNameEdit.Text = Path.ChangeExtension(fileNameEdit.Text, ext);
                }
            }
            ShowFolder(currentPath);
        }

        /// <summary>
        /// The drive must be reachable; otherwise the user is told and the dialog does not open.
        /// </summary>
        protected override bool OnCheck()
        {
            string root = GetRootPath();
            if (string.IsNullOrEmpty(root) || Directory.Exists(root) == false)
            {
                Engine.Framework.WarningMessageUsingKey("IDS_NETWORK_ERROR_OFFLINE", "");
                return false;
            }
            return base.OnCheck();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            OnInit();
        }

        /// <summary>
        /// A selected folder with no name typed is opened; otherwise the typed name is checked
        /// (an opened file must exist, an existing file to save over is confirmed) and kept.
        /// </summary>
        protected override void OnOK()
        {
            string name = fileNameEdit != null ? (fileNameEdit.Text ?? string.Empty).Trim() : string.Empty;
            if (name.Length == 0)
            {
                string selected = GetSelectedPath();
                if (selected != null && Directory.Exists(selected))
                {
                    ShowFolder(selected);
                    return;
                }
                if (isSave || selected == null)
                {
                    return;
                }
                name = Path.GetFileName(selected);
            }

            string path = Path.Combine(currentPath, name);
            if (Directory.Exists(path))
            {
                ShowFolder(path);
                if (fileNameEdit != null)
                {
                    fileNameEdit.Text = string.Empty;
                }
                return;
            }

            if (isSave)
            {
                path = AddExtension(path);
                if (IsInRoot(path) == false)
                {
                    return;
                }
                if (File.Exists(path))
                {
                    string message = string.Format(Engine.StringManager.GetString("IDS_FILE_OVERWRITE", false), Path.GetFileName(path));
                    if (Engine.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_YESNO) != Talretec.Controls.Framework.IDYES)
                    {
                        return;
                    }
                }
            }
            else
            {
                if (File.Exists(path) == false && string.IsNullOrEmpty(Path.GetExtension(path)) && string.IsNullOrEmpty(defaultExt) == false)
                {
                    path = path + defaultExt;
                }
                if (File.Exists(path) == false)
                {
                    Engine.Framework.WarningMessageUsingKey("IDS_FILE_NOT_FOUND", "");
                    return;
                }
            }

            pathName = path;
            fileTypeIndex = GetFileTypeComboSelectedIndex();
            SetLastFolder(currentPath);
            base.OnOK();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (upButton != null)
                {
                    upButton.Commanding -= new EventHandler(upButton_Commanding);
                    upButton = null;
                }
                if (fileList != null)
                {
                    fileList.Commanding -= new EventHandler(fileList_Commanding);
                    fileList.ItemDoubleClick -= new MouseButtonEventHandler(fileList_ItemDoubleClick);
                    fileList = null;
                }
                if (fileTypeCombo != null)
                {
                    fileTypeCombo.Commanding -= new EventHandler(fileTypeCombo_Commanding);
                    fileTypeCombo = null;
                }
                folderEdit = null;
                fileNameEdit = null;
                engine = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Shows the folders and the files of the selected type of a folder below the root.
        /// </summary>
        protected void ShowFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder) || IsInRoot(folder) == false || Directory.Exists(folder) == false)
            {
                folder = rootPath;
            }
            currentPath = folder;

            if (folderEdit != null)
            {
                folderEdit.Text = GetDisplayFolder(folder);
            }
            if (upButton != null)
            {
                upButton.IsEnabled = IsRootDir == false;
            }
            if (fileList == null || string.IsNullOrEmpty(folder) || Directory.Exists(folder) == false)
            {
                OnFolderChanged();
                return;
            }

            fileList.Clear();
            foreach (string directory in Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.CurrentCultureIgnoreCase))
            {
                fileList.Add(new Data(Path.GetFileName(directory) + Path.DirectorySeparatorChar, null, directory));
            }

            string[] exts = GetExts(GetFileTypeComboSelectedIndex());
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.CurrentCultureIgnoreCase))
            {
                if (MatchesExts(file, exts))
                {
                    fileList.Add(new Data(Path.GetFileName(file), null, file));
                }
            }
            OnFolderChanged();
        }

        /// <summary>
        /// Runs after another folder is shown.
        /// </summary>
        protected virtual void OnFolderChanged()
        {
            if (fileList != null)
            {
                fileList.SelectedIndex = -1;
            }
        }

        private string GetDisplayFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(rootPath))
            {
                return string.Empty;
            }
            string relative = NormalizeFolder(folder).Substring(NormalizeFolder(rootPath).Length);
            return Path.DirectorySeparatorChar + relative.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        private bool IsInRoot(string path)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(rootPath))
            {
                return false;
            }
            string root = NormalizeFolder(rootPath);
            string full = NormalizeFolder(path);
            return string.Equals(full, root, StringComparison.OrdinalIgnoreCase) ||
                full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        private static string NormalizeFolder(string path)
        {
            return Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        private string GetSelectedPath()
        {
            if (fileList == null || fileList.SelectedItem == null)
            {
                return null;
            }
            return fileList.SelectedItem.Tag as string;
        }

        /// <summary>
        /// The extensions of a file type, without "*": { ".cell", ".nxl" }; none means all files.
        /// </summary>
        private string[] GetExts(int index)
        {
            List<string> extList = GetSupportedExtList();
            if (index < 0 || index >= extList.Count)
            {
                return new string[0];
            }
            return extList[index].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Where(e => e != ".*" && e != "*").ToArray();
        }

        private static bool MatchesExts(string file, string[] exts)
        {
            if (exts.Length == 0)
            {
                return true;
            }
            string ext = Path.GetExtension(file);
            return exts.Any(e => string.Equals(e, ext, StringComparison.OrdinalIgnoreCase));
        }

        private string GetFirstExt(int index)
        {
            string[] exts = GetExts(index);
            return exts.Length > 0 && exts[0].StartsWith(".") && exts[0].Contains("*") == false ? exts[0] : null;
        }

        /// <summary>
        /// A name to save without an extension of the selected type gets the type's first
        /// extension (or the default extension).
        /// </summary>
        private string AddExtension(string path)
        {
            string[] exts = GetExts(GetFileTypeComboSelectedIndex());
            if (MatchesExts(path, exts) && string.IsNullOrEmpty(Path.GetExtension(path)) == false)
            {
                return path;
            }
            string ext = GetFirstExt(GetFileTypeComboSelectedIndex()) ?? defaultExt;
            return string.IsNullOrEmpty(ext) ? path : path + ext;
        }

        private void upButton_Commanding(object sender, EventArgs e)
        {
            if (IsRootDir == false && currentPath != null)
            {
                ShowFolder(Path.GetDirectoryName(NormalizeFolder(currentPath)));
            }
        }

        private void fileList_Commanding(object sender, EventArgs e)
        {
            string selected = GetSelectedPath();
            if (selected != null && File.Exists(selected) && fileNameEdit != null)
            {
                fileNameEdit.Text = Path.GetFileName(selected);
            }
        }

        private void fileList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            string selected = GetSelectedPath();
            if (selected == null)
            {
                return;
            }
            if (Directory.Exists(selected))
            {
                ShowFolder(selected);
                return;
            }
            if (fileNameEdit != null)
            {
                fileNameEdit.Text = Path.GetFileName(selected);
            }
            OnOK();
        }

        private void fileTypeCombo_Commanding(object sender, EventArgs e)
        {
            OnSelectionChangedFileTypeCombo(sender, e);
        }
    }
}

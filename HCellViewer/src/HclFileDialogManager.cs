using System;
using System.Collections.Generic;
using System.IO;
using AlbeNia;
using HclAppModule;
using Talretec.Office.Util;

namespace Hcl
{
    /// <summary>
    /// Opens the app's file dialogs. Each kind of dialog keeps its own title, filter, last folder
    /// and last filter, so the next dialog of that kind starts where the user left off.
    /// </summary>
    public sealed class HclFileDialogManager
    {
        public enum Type
        {
            /// <summary>Open workbooks (Open command).</summary>
            OPEN,
            /// <summary>Open workbooks from the recent documents page.</summary>
            OPEN_RECENT,
            /// <summary>Open pictures to be converted to a workbook.</summary>
            FUNCTION_INSERTPICTURE,
            /// <summary>Save the selected picture to a file.</summary>
            SAVE_IMAGE,
        }

        /// <summary>
        /// What the user chose: the paths (FileName is the first) and the open options.
        /// </summary>
        public sealed class HclFileDialogInfo
        {
            public string FileName { get; set; }
            public string[] FileNames { get; set; }
            public bool ReadOnlyChecked { get; set; }
            public bool CopyOpenChecked { get; set; }
            public int FilterIndex { get; set; }
        }

        private enum Ctrl
        {
            Open = 1,
        }

        private enum Item
        {
            Open = 1,
            ReadOnly = 2,
            AsCopy = 3,
        }

        private static HclFileDialogManager s_Instance = null;

        private readonly Dictionary<Type, string> folders = new Dictionary<Type, string>();
        private readonly Dictionary<Type, int> filterIndexes = new Dictionary<Type, int>();

        public static HclFileDialogManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HclFileDialogManager();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// Shows the dialog of the kind. filterIndex (1-based, 0 for the last one used) and
        /// fileName (the name a save dialog suggests) are optional. True when the user confirmed
        /// a path; info then holds the choice.
        /// </summary>
        public bool OnPopupDialog(ref HclFileDialogInfo info, HclMarker marker, IntPtr parent, Type type, int filterIndex = 0, string fileName = null)
        {
            bool isOpen = type != Type.SAVE_IMAGE;
            ExplorerStyleFileDlg dlg = new ExplorerStyleFileDlg(isOpen ? ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg : ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, HclApp.Framework);
            try
            {
                dlg.SetTitle(HclApp.StringManager.GetString(GetTitleKey(type), false));
                dlg.SetFilter(GetFilter(type));
                dlg.SetFolder(GetFolder(type));
                int lastIndex;
                dlg.SetFilterIndex(filterIndex > 0 ? filterIndex : (filterIndexes.TryGetValue(type, out lastIndex) ? lastIndex : 1));
                if (!string.IsNullOrEmpty(fileName))
                {
                    dlg.SetFileName(fileName);
                }

                if (type == Type.OPEN || type == Type.OPEN_RECENT)
                {
                    dlg.EnableOpenDropDown();
                    dlg.AddControlItem((uint)Ctrl.Open, (uint)Item.Open, HclApp.StringManager.GetString("IDS_ExplorerFileDlgOpen", false));
                    dlg.AddControlItem((uint)Ctrl.Open, (uint)Item.ReadOnly, HclApp.StringManager.GetString("IDS_ExplorerFileDlgReadonly", false));
                    dlg.AddControlItem((uint)Ctrl.Open, (uint)Item.AsCopy, HclApp.StringManager.GetString("IDS_ExplorerFileDlgCopyOpen", false));
                }
                if (isOpen)
                {
                    dlg.SetAllowMultiSelect(true);
                }

                if (!dlg.ShowDialog(parent) || dlg.GetPathCount() <= 0)
                {
                    return false;
                }

                string[] paths = new string[dlg.GetPathCount()];
                for (int i = 0; i < paths.Length; i++)
                {
                    paths[i] = dlg.GetPathName(i);
                }

                info = new HclFileDialogInfo();
                info.FileNames = paths;
                info.FileName = paths[0];
                info.FilterIndex = dlg.GetFilterIndex();
                if (type == Type.OPEN || type == Type.OPEN_RECENT)
                {
                    info.ReadOnlyChecked = dlg.GetReadOnlyPref();
                    info.CopyOpenChecked = dlg.GetOpenAsCopyPref();
                }

                folders[type] = Path.GetDirectoryName(info.FileName);
                filterIndexes[type] = info.FilterIndex;
                return true;
            }
            finally
            {
                dlg.Dispose();
            }
        }

        /// <summary>
        /// The open dialog the engine asks for (with its own filter and title): the chosen paths
        /// go into pathList, the read-only and copy choices into openAttr (0x40, 0x400).
        /// </summary>
        public static bool GetOpenFilename(ref List<string> pathList, ref uint openAttr, HclMarker marker, IntPtr parent, string fileFilter, int filterIndex, string dialogTitle, bool allowMultiSelect)
        {
            ExplorerStyleFileDlg dlg = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, HclApp.Framework);
            try
            {
                dlg.SetTitle(dialogTitle);
                dlg.SetFilter(fileFilter);
                dlg.SetFilterIndex(filterIndex);
                dlg.SetFolder(Instance.GetFolder(Type.OPEN));
                dlg.SetAllowMultiSelect(allowMultiSelect);
                if (!dlg.ShowDialog(parent) || dlg.GetPathCount() <= 0)
                {
                    return false;
                }

                pathList = pathList ?? new List<string>();
                pathList.Clear();
                for (int i = 0; i < dlg.GetPathCount(); i++)
                {
                    pathList.Add(dlg.GetPathName(i));
                }
                if (dlg.GetReadOnlyPref())
                    openAttr |= 0x40u;
                if (dlg.GetOpenAsCopyPref())
                    openAttr |= 0x400u;
                Instance.folders[Type.OPEN] = Path.GetDirectoryName(pathList[0]);
                return true;
            }
            finally
            {
                dlg.Dispose();
            }
        }

        /// <summary>
        /// The save-as dialog the engine asks for: the chosen path and filter come back in path
        /// and filterIndex; saveAttr is the engine's and is left as it is.
        /// </summary>
        public static bool GetSaveAsFilename(ref string path, ref uint saveAttr, ref int filterIndex, HclMarker marker, IntPtr parent, string initialFileName, string fileFilter, string dialogTitle)
        {
            ExplorerStyleFileDlg dlg = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, HclApp.Framework);
            try
            {
                dlg.SetTitle(dialogTitle);
                dlg.SetFilter(fileFilter);
                dlg.SetFilterIndex(filterIndex);
                string folder = Path.GetDirectoryName(initialFileName ?? string.Empty);
                dlg.SetFolder(string.IsNullOrEmpty(folder) ? Instance.GetFolder(Type.OPEN) : folder);
                dlg.SetFileName(Path.GetFileName(initialFileName ?? string.Empty));
                if (!dlg.ShowDialog(parent) || dlg.GetPathCount() <= 0)
                {
                    return false;
                }

                path = dlg.GetPathName(0);
                filterIndex = dlg.GetFilterIndex();
                return true;
            }
            finally
            {
                dlg.Dispose();
            }
        }

        /// <summary>
        /// The last folder of the kind; the user's documents folder at first.
        /// </summary>
        private string GetFolder(Type type)
        {
            string folder;
            if (folders.TryGetValue(type, out folder) && !string.IsNullOrEmpty(folder))
            {
                return folder;
            }
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        private static string GetTitleKey(Type type)
        {
            switch (type)
            {
                case Type.SAVE_IMAGE:
                    return "IDS_SavePictureDlg";
                case Type.FUNCTION_INSERTPICTURE:
                    return "IDS_OpenPictureDlg";
                default:
                    return "IDS_OpenDlg";
            }
        }

        private static string GetFilter(Type type)
        {
            switch (type)
            {
                case Type.SAVE_IMAGE:
                    return HclApp.StringManager.GetString("IDS_SaveImageFileFilter", false);
                case Type.FUNCTION_INSERTPICTURE:
                    return ImageFilterUtil.GetLoadedImageFilter(HclApp.StringManager);
                default:
                    return HclApp.StringManager.GetString("IDS_OpenWorkbookFileFilter", false);
            }
        }
    }
}

// Stand-in for the native explorer-style file dialog of the office utility engine
// (TalretecOfficeUtil) behind AlbeNia.ExplorerStyleFileDlg. It keeps the dialog's settings and the
// custom items (checks, menus, edit boxes, control states) in plain state, and shows the plain
// Windows Forms open / save / folder dialog; the custom items are not drawn. The file-ok listener
// is called when the user confirms a choice and can reject it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CExplorerStyleFileDlg { public void* m_pImpl; }

/// <summary>The control states of the dialog's custom items (inactive, enabled, visible, both).</summary>
public enum CONTROLSTATE { CDCS_INACTIVE = 0, CDCS_ENABLED = 1, CDCS_VISIBLE = 2, CDCS_ENABLEDVISIBLE = 3 }

/// <summary>Holds the managed site that the dialog reads strings from.</summary>
public struct StringSiteProxy { public NativeCellF site; }

/// <summary>Holds the managed callback the dialog calls when the user confirms a file; it returns false to reject.</summary>
public struct FileOkClickListener { public NativeCellF callback; }

public struct ItemSelectedListener { public int unused; }
public struct TypeChangedListener { public int unused; }
public struct CheckChangedListener { public int unused; }
public struct ButtonClickListener { public int unused; }
public struct FileSelectionChangeListener { public int unused; }

namespace TalretecOfficeUtil
{
    /// <summary>The settings, custom items and results of one dialog.</summary>
    public sealed class FileDlgState
    {
        public int Type;
        public string Title, OkButtonLabel, Filter, Folder, FileName, DefaultExtension;
        public int FilterIndex = 1;
        public bool MultiSelect, MruFolder, OpenDropDown;
        public uint ProminentCtrl;
        public int VisualGroups;
        public List<string> Paths = new List<string>();
        public readonly Dictionary<uint, bool> Checks = new Dictionary<uint, bool>();
        public readonly Dictionary<uint, CONTROLSTATE> States = new Dictionary<uint, CONTROLSTATE>();
        public readonly Dictionary<uint, string> Texts = new Dictionary<uint, string>();
        public readonly Dictionary<uint, uint> SelectedItems = new Dictionary<uint, uint>();
        public Func<bool> FileOk;
    }

    public unsafe partial class Natives
    {
        // dialog types of AlbeNia.ExplorerStyleFileDlg.DIALOG_TYPE
        const int FilePickerDlg = 1, FolderPickerDlg = 2, SaveFileDlg = 3;
        /// <summary>HRESULT_FROM_WIN32(ERROR_CANCELLED), the result when the user cancels.</summary>
        const int E_CANCELLED = unchecked((int)0x800704C7);

        static FileDlgState Dlg(CExplorerStyleFileDlg* dlg) => (FileDlgState)GCHandle.FromIntPtr((IntPtr)dlg->m_pImpl).Target;

        public static CExplorerStyleFileDlg* FileDlgCreate(int type)
        {
            CExplorerStyleFileDlg* dlg = Alloc<CExplorerStyleFileDlg>();
            dlg->m_pImpl = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(new FileDlgState { Type = type }));
            return dlg;
        }

        public static void FileDlgDestroy(CExplorerStyleFileDlg* dlg)
        {
            GCHandle.FromIntPtr((IntPtr)dlg->m_pImpl).Free();
            delete(dlg, (uint)sizeof(CExplorerStyleFileDlg));
        }

        public static void FileDlgSetFileOkListener(CExplorerStyleFileDlg* dlg, FileOkClickListener* listener) =>
            Dlg(dlg).FileOk = (Func<bool>)NativeCellF.Get(&listener->callback);

        // ---- settings
        public static int FileDlgSetTitle(CExplorerStyleFileDlg* dlg, ushort* title) { Dlg(dlg).Title = Text(title); return 0; }
        public static int FileDlgSetOkButtonLabel(CExplorerStyleFileDlg* dlg, ushort* label) { Dlg(dlg).OkButtonLabel = Text(label); return 0; }
        /// <summary>Pairs of description and pattern separated by '|'; trailing separators are dropped.</summary>
        public static int FileDlgSetFilter(CExplorerStyleFileDlg* dlg, ushort* filter) { Dlg(dlg).Filter = Text(filter)?.TrimEnd('|'); return 0; }
        public static int FileDlgSetFolder(CExplorerStyleFileDlg* dlg, ushort* folder) { Dlg(dlg).Folder = Text(folder); return 0; }
        public static int FileDlgSetFileName(CExplorerStyleFileDlg* dlg, ushort* name) { Dlg(dlg).FileName = Text(name); return 0; }
        public static int FileDlgSetDefaultExtension(CExplorerStyleFileDlg* dlg, ushort* ext) { Dlg(dlg).DefaultExtension = Text(ext); return 0; }
        /// <summary>Only the multi-select option (512) is kept.</summary>
        public static int clo(CExplorerStyleFileDlg* dlg, uint option, bool on) { if (option == 512u) Dlg(dlg).MultiSelect = on; return 0; }
        public static void cla(CExplorerStyleFileDlg* dlg, bool isMRU) => Dlg(dlg).MruFolder = isMRU;
        public static int cku(CExplorerStyleFileDlg* dlg) => Dlg(dlg).FilterIndex;
        public static int ckt(CExplorerStyleFileDlg* dlg, int index) { Dlg(dlg).FilterIndex = index; return 0; }
        public static int cli(CExplorerStyleFileDlg* dlg) { Dlg(dlg).OpenDropDown = true; return 0; }
        /// <summary>The plain dialog offers no read-only or copy open mode, so neither is preferred.</summary>
        public static bool clh(CExplorerStyleFileDlg* dlg) => false;
        public static bool clg(CExplorerStyleFileDlg* dlg) => false;

        // ---- custom items
        static int AddItem(CExplorerStyleFileDlg* dlg, uint ctrlID, string text)
        {
            FileDlgState state = Dlg(dlg);
            state.Texts[ctrlID] = text;
            state.States[ctrlID] = CONTROLSTATE.CDCS_ENABLEDVISIBLE;
            return 0;
        }
        public static int FileDlgAddCheck(CExplorerStyleFileDlg* dlg, uint ctrlID, ushort* label, bool isChecked) { Dlg(dlg).Checks[ctrlID] = isChecked; return AddItem(dlg, ctrlID, Text(label)); }
        public static int FileDlgAddItem(CExplorerStyleFileDlg* dlg, uint ctrlID, ushort* text) => AddItem(dlg, ctrlID, Text(text));
        public static int cme(CExplorerStyleFileDlg* dlg, uint ctrlID) => AddItem(dlg, ctrlID, null);
        public static int cly(CExplorerStyleFileDlg* dlg, uint ctrlID) => AddItem(dlg, ctrlID, null);
        public static int clx(CExplorerStyleFileDlg* dlg, uint ctrlID) => AddItem(dlg, ctrlID, null);
        public static int clv(CExplorerStyleFileDlg* dlg, uint ctrlID) { Dlg(dlg).ProminentCtrl = ctrlID; return 0; }
        public static int FileDlgStartVisualGroup(CExplorerStyleFileDlg* dlg, uint ctrlID, ushort* label) { Dlg(dlg).VisualGroups++; return AddItem(dlg, ctrlID, Text(label)); }
        public static int clt(CExplorerStyleFileDlg* dlg) { Dlg(dlg).VisualGroups--; return 0; }
        /// <summary>An item of a control is kept as the control id and item id in one key.</summary>
        public static int FileDlgAddControlItem(CExplorerStyleFileDlg* dlg, uint ctrlID, uint itemID, ushort* label) => AddItem(dlg, ctrlID << 16 | itemID, Text(label));
        public static int cls(CExplorerStyleFileDlg* dlg, uint ctrlID, uint itemID, CONTROLSTATE state) { Dlg(dlg).States[ctrlID << 16 | itemID] = state; return 0; }
        public static int clr(CExplorerStyleFileDlg* dlg, uint ctrlID, CONTROLSTATE state) { Dlg(dlg).States[ctrlID] = state; return 0; }
        public static CONTROLSTATE FileDlgGetControlState(CExplorerStyleFileDlg* dlg, uint ctrlID) =>
            Dlg(dlg).States.TryGetValue(ctrlID, out CONTROLSTATE state) ? state : CONTROLSTATE.CDCS_INACTIVE;
        public static int clq(CExplorerStyleFileDlg* dlg, uint ctrlID, bool isChecked) { Dlg(dlg).Checks[ctrlID] = isChecked; return 0; }
        public static bool FileDlgGetCheckButtonState(CExplorerStyleFileDlg* dlg, uint ctrlID) => Dlg(dlg).Checks.TryGetValue(ctrlID, out bool on) && on;
        public static int clm(CExplorerStyleFileDlg* dlg, uint ctrlID, uint itemID) { Dlg(dlg).SelectedItems[ctrlID] = itemID; return 0; }
        public static ushort* FileDlgGetItemText(CExplorerStyleFileDlg* dlg, uint ctrlID) => Dlg(dlg).Texts.TryGetValue(ctrlID, out string text) ? Str(text ?? "") : null;

        // ---- results
        public static int clf(CExplorerStyleFileDlg* dlg) => Dlg(dlg).Paths.Count;
        public static ushort* cld(CExplorerStyleFileDlg* dlg, int index) { List<string> paths = Dlg(dlg).Paths; return index >= 0 && index < paths.Count ? Str(paths[index]) : null; }
        /// <summary>The folder of the first chosen path, before a choice the folder the dialog starts in.</summary>
        public static ushort* cky(CExplorerStyleFileDlg* dlg)
        {
            FileDlgState state = Dlg(dlg);
            if (state.Paths.Count == 0) return string.IsNullOrEmpty(state.Folder) ? null : Str(state.Folder);
            return Str(state.Type == FolderPickerDlg ? state.Paths[0] : Path.GetDirectoryName(state.Paths[0]));
        }
        /// <summary>The description of the chosen filter (FilterIndex counts from 1).</summary>
        public static ushort* FileDlgGetSelectedFileTypeName(CExplorerStyleFileDlg* dlg)
        {
            FileDlgState state = Dlg(dlg);
            string[] parts = (state.Filter ?? "").Split('|');
            int i = state.FilterIndex * 2 - 2;
            return i >= 0 && i < parts.Length ? Str(parts[i]) : null;
        }

        /// <summary>The pattern of the chosen filter (FilterIndex counts from 1), e.g. "*.pdf".</summary>
        public static ushort* FileDlgGetSelectedFileType(CExplorerStyleFileDlg* dlg)
        {
            FileDlgState state = Dlg(dlg);
            string[] parts = (state.Filter ?? "").Split('|');
            int i = state.FilterIndex * 2 - 1;
            return i > 0 && i < parts.Length ? Str(parts[i]) : null;
        }

        /// <summary>Zero-based number of the first filter whose patterns (";"-separated) hold fileType, or -1.</summary>
        public static int FileDlgFindFilter(CExplorerStyleFileDlg* dlg, ushort* fileType, bool ignoreCase)
        {
            string[] parts = (Dlg(dlg).Filter ?? "").Split('|');
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            for (int i = 1; i < parts.Length; i += 2)
                foreach (string pattern in parts[i].Split(';'))
                    if (string.Equals(pattern.Trim(), Text(fileType), comparison)) return i / 2;
            return -1;
        }

        sealed class OwnerWindow : IWin32Window { public IntPtr Handle { get; set; } }
        static IWin32Window OwnerOf(void* hWnd) => hWnd == null ? null : new OwnerWindow { Handle = (IntPtr)hWnd };

        /// <summary>Shows the dialog; returns 0 when the user chose, E_CANCELLED when cancelled.</summary>
        public static int clj(CExplorerStyleFileDlg* dlg, HWND__* owner, bool showTryAgain)
        {
            FileDlgState state = Dlg(dlg);
            IWin32Window window = OwnerOf(owner);
            if (state.Type == FolderPickerDlg)
            {
                using (var folderDlg = new FolderBrowserDialog { Description = state.Title ?? "", SelectedPath = state.Folder ?? "" })
                {
                    if (folderDlg.ShowDialog(window) != DialogResult.OK) return E_CANCELLED;
                    state.Paths = new List<string> { folderDlg.SelectedPath };
                    return 0;
                }
            }
            FileDialog fileDlg = state.Type == SaveFileDlg ? new SaveFileDialog()
                : new OpenFileDialog { Multiselect = state.MultiSelect && state.Type != FilePickerDlg };
            using (fileDlg)
            {
                if (!string.IsNullOrEmpty(state.Title)) fileDlg.Title = state.Title;
                if (!string.IsNullOrEmpty(state.Filter)) { fileDlg.Filter = state.Filter; fileDlg.FilterIndex = state.FilterIndex; }
                fileDlg.InitialDirectory = state.Folder ?? "";
                fileDlg.FileName = state.FileName ?? "";
                fileDlg.DefaultExt = state.DefaultExtension ?? "";
                fileDlg.FileOk += (sender, e) =>
                {
                    state.Paths = new List<string>(fileDlg.FileNames);
                    state.FilterIndex = fileDlg.FilterIndex;
                    if (state.FileOk != null && !state.FileOk()) e.Cancel = true;
                };
                if (fileDlg.ShowDialog(window) != DialogResult.OK) { state.Paths.Clear(); return E_CANCELLED; }
                state.Paths = new List<string>(fileDlg.FileNames);
                state.FilterIndex = fileDlg.FilterIndex;
                return 0;
            }
        }
    }
}

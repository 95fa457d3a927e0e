using System;
using System.Runtime.InteropServices;

namespace AlbeNia
{
    public delegate void ItemSelectedHandler(object sender, ItemSelectedEventArgs e);
    public delegate void TypeChangedHandler(object sender, TypeChangedEventArgs e);
    public delegate void CheckChangedHandler(object sender, CheckChangedEventArgs e);
    public delegate void ButtonClickHandler(object sender, ButtonClickEventArgs e);
    public delegate void FileOkClickHandler(object sender, FileOkClickEventArgs e);
    public delegate void FileSelectionChangeHandler(object sender, FileSelectionChangeEventArgs e);

    public partial class ExplorerStyleFileDlg
    {
        /// <summary>
        /// Creates the native dialog of the given type. stringSite is the site the dialog reads
        /// its strings from; it may be null.
        /// </summary>
        public unsafe ExplorerStyleFileDlg(DIALOG_TYPE dialogType, IStringSiteCli stringSite)
        {
            handle = GCHandle.Alloc(this, GCHandleType.Weak);
            nativePointer = Module1.FileDlgCreate((int)dialogType);
            m_stringSite = Module1.Alloc<StringSiteProxy>();
            NativeCellF.Set(&m_stringSite->site, stringSite);
            fileOkClickListener = Module1.Alloc<FileOkClickListener>();
            NativeCellF.Set(&fileOkClickListener->callback, OnFileOk(GCHandle.ToIntPtr(handle)));
            Module1.FileDlgSetFileOkListener(nativePointer, fileOkClickListener);
        }

        /// <summary>
        /// The callback the native dialog runs when the user confirms a choice. It reaches the
        /// dialog through its weak handle, so the native side does not keep the dialog alive. A
        /// handler that sets IsOk to false keeps the dialog open.
        /// </summary>
        private static Func<bool> OnFileOk(IntPtr dlgHandle)
        {
            return () =>
            {
                ExplorerStyleFileDlg dlg = GCHandle.FromIntPtr(dlgHandle).Target as ExplorerStyleFileDlg;
                return dlg == null || dlg.FireFileOkClick(dlg);
            };
        }

        public bool FireFileOkClick(Object sender)
        {
            FileOkClickEventArgs e = new FileOkClickEventArgs(true);
            if (m_FileOkClickHandler != null)
                m_FileOkClickHandler(sender, e);
            return e.IsOk;
        }

        /// <summary>
        /// The native teardown. A second call does nothing.
        /// </summary>
        private unsafe void DestroyNative()
        {
            if (nativePointer != null)
            {
                Module1.FileDlgDestroy(nativePointer);
                nativePointer = null;
            }
            if (m_stringSite != null)
            {
                Module1.delete(m_stringSite, (uint)sizeof(StringSiteProxy));
                m_stringSite = null;
            }
            if (fileOkClickListener != null)
            {
                Module1.delete(fileOkClickListener, (uint)sizeof(FileOkClickListener));
                fileOkClickListener = null;
            }
        }

        public unsafe int SetTitle(String title)
        {
            fixed (char* p = title)
                return Module1.FileDlgSetTitle(nativePointer, (ushort*)p);
        }

        /// <summary>
        /// Pairs of description and pattern separated by '|', e.g. "Text (*.txt)|*.txt".
        /// </summary>
        public unsafe int SetFilter(String filter)
        {
            fixed (char* p = filter)
                return Module1.FileDlgSetFilter(nativePointer, (ushort*)p);
        }

        /// <summary>
        /// The folder the dialog starts in.
        /// </summary>
        public unsafe int SetFolder(String folder)
        {
            fixed (char* p = folder)
                return Module1.FileDlgSetFolder(nativePointer, (ushort*)p);
        }

        /// <summary>
        /// The dialog starts at path: a folder, or a file (its folder and name).
        /// </summary>
        public int SetPathName(String path)
        {
            if (string.IsNullOrEmpty(path) || System.IO.Directory.Exists(path))
                return SetFolder(path);
            SetFileName(System.IO.Path.GetFileName(path));
            return SetFolder(System.IO.Path.GetDirectoryName(path));
        }

        public unsafe int SetFileName(String fileName)
        {
            fixed (char* p = fileName)
                return Module1.FileDlgSetFileName(nativePointer, (ushort*)p);
        }

        /// <summary>
        /// The extension added to a typed name that has none, without the dot.
        /// </summary>
        public unsafe int SetDefaultExtension(String extension)
        {
            fixed (char* p = extension)
                return Module1.FileDlgSetDefaultExtension(nativePointer, (ushort*)p);
        }

        /// <summary>
        /// The name and extension of a chosen path, without its folder.
        /// </summary>
        public String GetFileName(int index = 0)
        {
            String path = GetPathName(index);
            return path == null ? null : System.IO.Path.GetFileName(path);
        }

        /// <summary>
        /// The pattern of the chosen file type, e.g. "*.pdf".
        /// </summary>
        public unsafe String GetSelectedFileTypeName()
        {
            return MarshalUtil.ToNetString(Module1.FileDlgGetSelectedFileTypeName(nativePointer));
        }

        public unsafe String GetSelectedFileType()
        {
            return MarshalUtil.ToNetString(Module1.FileDlgGetSelectedFileType(nativePointer));
        }

        /// <summary>
        /// The zero-based number of the first filter entry whose patterns hold fileType (e.g.
        /// "*.pdf"), or -1.
        /// </summary>
        public unsafe int GetFilterIndex(String fileType, bool ignoreCase)
        {
            fixed (char* p = fileType)
                return Module1.FileDlgFindFilter(nativePointer, (ushort*)p, ignoreCase);
        }

        /// <summary>
        /// The caption of the dialog's OK button.
        /// </summary>
        public unsafe int SetOkButtonLabel(String label)
        {
            fixed (char* p = label)
                return Module1.FileDlgSetOkButtonLabel(nativePointer, (ushort*)p);
        }

        /// <summary>
        /// Adds a push button; its clicks come as ButtonClick with ctrlID.
        /// </summary>
        public unsafe int AddButton(uint ctrlID, String label)
        {
            fixed (char* p = label)
                return Module1.FileDlgAddItem(nativePointer, ctrlID, (ushort*)p);
        }

        public unsafe int AddCheck(uint ctrlID, String label, bool isChecked)
        {
            fixed (char* p = label)
                return Module1.FileDlgAddCheck(nativePointer, ctrlID, (ushort*)p, isChecked);
        }

        public unsafe bool GetCheckButtonState(uint ctrlID)
        {
            return Module1.FileDlgGetCheckButtonState(nativePointer, ctrlID);
        }

        /// <summary>
        /// Adds a menu button; its entries are added with AddControlItem.
        /// </summary>
        public unsafe int AddMenu(uint ctrlID, String label)
        {
            fixed (char* p = label)
                return Module1.FileDlgAddItem(nativePointer, ctrlID, (ushort*)p);
        }

        /// <summary>
        /// Adds an entry to a menu, combo box or radio button list.
        /// </summary>
        public unsafe int AddControlItem(uint ctrlID, uint itemID, String label)
        {
            fixed (char* p = label)
                return Module1.FileDlgAddControlItem(nativePointer, ctrlID, itemID, (ushort*)p);
        }

        public unsafe int AddEditBox(uint ctrlID, String text)
        {
            fixed (char* p = text)
                return Module1.FileDlgAddItem(nativePointer, ctrlID, (ushort*)p);
        }

        public unsafe String GetEditBoxText(uint ctrlID)
        {
            return MarshalUtil.ToNetString(Module1.FileDlgGetItemText(nativePointer, ctrlID));
        }

        /// <summary>
        /// Controls added until EndVisualGroup are shown as one group under label.
        /// </summary>
        public unsafe int StartVisualGroup(uint ctrlID, String label)
        {
            fixed (char* p = label)
                return Module1.FileDlgStartVisualGroup(nativePointer, ctrlID, (ushort*)p);
        }

        public unsafe CTRL_STATE GetControlState(uint ctrlID)
        {
            return (CTRL_STATE)Module1.FileDlgGetControlState(nativePointer, ctrlID);
        }
    }
}

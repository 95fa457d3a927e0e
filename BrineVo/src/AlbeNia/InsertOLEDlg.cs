/*
 * Keeps one native OLE insert-object structure. The constructor allocates it and sets it to create
 * a new object. UpdateData(false) fills its file buffer and class-id exclusion list, and
 * UpdateData(true) turns the flags, class id and path it holds into SelectedOLEInfo.
 */
using System;
using System.Runtime.InteropServices;

namespace AlbeNia
{
    public partial class InsertOLEDlg
    {
        /// <summary>
        /// Bits of dwFlags from which UpdateData(true) works out the selection type and draw
        /// aspect.
        /// </summary>
        private const uint IOF_SELECTCREATENEW = 0x1, IOF_SELECTCREATEFROMFILE = 0x2, IOF_CHECKLINK = 0x4, IOF_CHECKDISPLAYASICON = 0x10;
        private const uint MAX_PATH = 260;

        /// <summary>
        /// Creates the dialog owned by the window hWndOwner.
        /// </summary>
        public unsafe InsertOLEDlg(IntPtr hWndOwner) : this()
        {
            // cbStruct holds the structure's size, the same 112 bytes allocated here.
            oleObject = (tagOLEUIINSERTOBJECTW*)Module1.@new(112u);
            oleObject->cbStruct = 112u;
            oleObject->dwFlags = IOF_SELECTCREATENEW;
            oleObject->hWndOwner = (HWND__*)hWndOwner.ToPointer();
        }

        /// <summary>
        /// save false copies the excluded class ids and a file buffer into the native structure;
        /// save true reads the user's choice back into SelectedOLEInfo.
        /// </summary>
        private unsafe void UpdateData(bool save)
        {
            if (!save)
            {
                if (oleObject->lpszFile == null)
                {
                    // The buffer is made only once: MAX_PATH UTF-16 units of 2 bytes, 520 bytes in
                    // all, while cchFile counts characters, not bytes.
                    oleObject->lpszFile = (ushort*)Module1.@new(MAX_PATH * 2);
                    oleObject->cchFile = MAX_PATH;
                }
                // Any array from an earlier call is released before a new one is built.
                if (oleObject->lpClsidExclude != null)
                    Module1.cmu(oleObject->lpClsidExclude);
                int count = classIdExclude == null ? 0 : classIdExclude.Count;
                // A null or empty list gives a null pointer and a count of 0.
                oleObject->lpClsidExclude = count == 0 ? null : (Guid*)Module1.@new((uint)(count * sizeof(Guid)));
                for (int i = 0; i < count; i++)
                    oleObject->lpClsidExclude[i] = classIdExclude[i];
                oleObject->cClsidExclude = (uint)count;
                return;
            }

            uint flags = oleObject->dwFlags;
            OLEInfo info = SelectedOLEInfo;
            info.GUID = oleObject->clsid;
            // Without the from-file bit the choice is a new item, even if the link bit is set. 0x6
            // (from file and link) gives LinkToFile, and 0x2 alone gives InsertFormFile.
            if ((flags & IOF_SELECTCREATEFROMFILE) == 0)
                info.SelectedType = (int)OLEInfo.OleSelectionTypeFlag.CreateNewItem;
            else if ((flags & IOF_CHECKLINK) != 0)
                info.SelectedType = (int)OLEInfo.OleSelectionTypeFlag.LinkToFile;
            else
                info.SelectedType = (int)OLEInfo.OleSelectionTypeFlag.InsertFormFile;
            info.DrawAspect = (int)((flags & IOF_CHECKDISPLAYASICON) != 0 ? OLEInfo.DrawAspectType.DVASPECT_ICON : OLEInfo.DrawAspectType.DVASPECT_CONTENT);
            info.FilePath = MarshalUtil.ToNetString(oleObject->lpszFile);
        }
    }
}

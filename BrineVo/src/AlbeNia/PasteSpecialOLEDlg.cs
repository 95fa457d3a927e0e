/*
 * Wraps a native Paste Special dialog. The caller offers formats with AddFormat, may set a
 * caption, then calls ShowDialog and reads SelectedOLEInfo. Each format goes to the native dialog
 * and is also recorded in two parallel managed lists, so the index the native side reports can be
 * mapped back to the managed details. The native object is created in the constructor and freed
 * once, by Dispose or by the finalizer.
 */
using System;
using System.Security.Permissions;

namespace AlbeNia
{
    /// <summary>
    /// The Paste Special dialog: the user picks one of the offered clipboard formats.
    /// </summary>
    public class PasteSpecialOLEDlg : MarshalByRefObject, IDisposable
    {
        public unsafe PasteSpecialOLEDlg(IntPtr hWndOwner)
        {
            nativePointer = Module1.PasteSpecialCreate((HWND__*)hWndOwner.ToPointer());
        }

        ~PasteSpecialOLEDlg() { Dispose(false); }

        // MarshalByRefObject
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override Object InitializeLifetimeService() { return null; }

        /// <summary>
        /// Offers a format. "%s" in description stands for the format's name; link marks a
        /// paste-link entry.
        /// </summary>
        public unsafe void AddFormat(uint clipboardFormatId, uint tymed, String description, bool enableIcon, bool link)
        {
            fixed (char* p = description)
                Module1.PasteSpecialAddFormat(nativePointer, clipboardFormatId, tymed, (ushort*)p, enableIcon, link);
            // formats and links are appended together and in the order the native dialog received
            // the entries, so position i in each list describes the same offered entry.
            formats.Add(new ClipboardFormat { ClipboardFormatId = clipboardFormatId, tymed = tymed, description = description });
            links.Add(link);
        }

        public unsafe void SetCaption(String caption)
        {
            fixed (char* p = caption)
                Module1.PasteSpecialSetCaption(nativePointer, (ushort*)p);
        }

        /// <summary>
        /// Returns true when the user chose a format; SelectedOLEInfo then holds it.
        /// </summary>
        public unsafe bool ShowDialog()
        {
            // Any result other than 1 counts as no choice and leaves SelectedOLEInfo as it was.
            if (Module1.PasteSpecialShow(nativePointer) != 1u)
                return false;
            // This index is used directly in both lists, so it must be a position in AddFormat
            // call order.
            int index = Module1.PasteSpecialGetSelected(nativePointer);
            // For example, an entry added with link true gives SelectedType PasteLink. The draw
            // aspect is always content.
            selectedOleInfo = new OLEPasteInfo
            {
                ClipboardFormat = (int)formats[index].ClipboardFormatId,
                FormatName = formats[index].description,
                SelectedType = (int)(links[index] ? OLEPasteInfo.OlePasteSelectionTypeFlag.PasteLink : OLEPasteInfo.OlePasteSelectionTypeFlag.PasteNormal),
                DrawAspect = (int)OLEInfo.DrawAspectType.DVASPECT_CONTENT
            };
            return true;
        }

        /// <summary>
        /// The user's choice; null until ShowDialog returns true.
        /// </summary>
        public OLEPasteInfo SelectedOLEInfo
        {
            get { return selectedOleInfo; }
        }

        /// <summary>
        /// disposing is not checked, so both Dispose and the finalizer take the same path and free
        /// the native dialog.
        /// </summary>
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (nativePointer != null)
            {
                Module1.PasteSpecialDestroy(nativePointer);
                // Clearing the pointer makes a later Dispose or finalizer run do nothing.
                nativePointer = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe CPasteSpecialDlg* nativePointer;
        private readonly System.Collections.Generic.List<ClipboardFormat> formats = new System.Collections.Generic.List<ClipboardFormat>();
        private readonly System.Collections.Generic.List<bool> links = new System.Collections.Generic.List<bool>();
        private OLEPasteInfo selectedOleInfo;
    }
}

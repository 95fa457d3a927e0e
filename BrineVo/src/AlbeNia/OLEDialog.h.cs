using System;
using System.Collections.Generic;
using System.Security.Permissions;

namespace AlbeNia
{
    /// <summary>
    /// Class InsertOLEDlg is used to show information about the element of ole object.
    /// </summary>
    public partial class InsertOLEDlg : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Set no-using class Ids on the list box on the ole dialog.
        /// </summary>
        /// <param name="classIds">A list of the class IDs</param>
        public void SetClassIdExclude(List<Guid> classIds)
        {
            // A null list is ignored and the previous exclusion list is kept. The list is stored
            // by reference, so later changes by the caller are seen.
            if (classIds != null)
            {
                classIdExclude = classIds;
            }
        }
        /// <summary>
        /// Show the ole dialog
        /// </summary>
        /// <returns>success or fail</returns>
        public unsafe bool ShowDialog()
        {
            // UpdateData(false) pushes the current settings to the native structure first. Results
            // are read back only when the native call returns exactly 1.
            UpdateData(false);
            if (Module1.OleUIInsertObjectW(oleObject) == 1u)
            {
                UpdateData(true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Get the ole information that the user has been selected on the ole dialog.
        /// </summary>
        public OLEInfo SelectedOLEInfo
        {
            get
            {
                // Created lazily, so the property never returns null, even before the dialog has
                // been shown.
                if (selectedOleInfo == null)
                {
                    selectedOleInfo = new OLEInfo();
                }
                return selectedOleInfo;
            }
        }

        // MarshalByRefObject
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override Object InitializeLifetimeService() { return null; }

        private unsafe tagOLEUIINSERTOBJECTW* oleObject;
        private OLEInfo selectedOleInfo;

        private List<Guid> classIdExclude;
        private unsafe ushort* oleFilePath;

        /// <summary>
        /// The private constructor means instances come only from factory code in this class.
        /// </summary>
        private InsertOLEDlg()
        {
        }

        ~InsertOLEDlg() { Dispose(false); }

        private void Destruct() { Cleanup(); }

        /// <summary>
        /// The two native buffers referenced at offsets 52 and 64 are freed before the 112-byte
        /// block that holds them is deleted. Setting oleObject to null makes a second call a no-op.
        /// </summary>
        private unsafe void Cleanup()
        {
            if (oleObject != null)
            {
                void* file = *(void**)((byte*)oleObject + 52);
                if (file != null)
                {
                    Module1.cmu(file);
                }
                void* excludedClassIds = *(void**)((byte*)oleObject + 64);
                if (excludedClassIds != null)
                {
                    Module1.cmu(excludedClassIds);
                }
                Module1.delete(oleObject, 112u);
                oleObject = null;
            }

            if (selectedOleInfo != null)
            {
                // OLEInfo does not implement IDisposable, so this cast yields null for it, and
                // only the reference is dropped.
                IDisposable disposable = selectedOleInfo as IDisposable;
                if (disposable != null)
                    disposable.Dispose();

                selectedOleInfo = null;
            }
        }

        /// <summary>
        /// Both paths run the same Cleanup, because everything it frees is native memory.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Destruct();
            }
            else
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Clipboard Format
    /// </summary>
    public class ClipboardFormat
    {
        /// <summary>
        /// Plain data holder for a clipboard format id, its storage medium and its description.
        /// </summary>
        private uint clipboardFormatId;
        private uint tymedid;
        private String descrip;

        /// <summary>
        /// Tymed value
        /// </summary>
        public enum TYMED
        {
            HGLOBAL = 1,
            FILE = 2,
            ISTREAM = 4,
            ISTORAGE = 8,
            GDI = 16,
            MFPICT = 32,
            ENHMF = 64,
            Null = 0
        }

        /// <summary>
        /// DataFormat type
        /// </summary>
        public enum TYPE
        {
            TEXT = 1,
            BITMAP = 2,
            METAFILEPICT = 3,
            UNICODETEXT = 13,
            TIFF = 6,
            DIB = 8
        }
        public uint ClipboardFormatId
        {
            get { return clipboardFormatId; }
            set { clipboardFormatId = value; }
        }
        public uint tymed
        {
            get { return tymedid; }
            set { tymedid = value; }
        }
        public String description
        {
            get { return descrip; }
            set { descrip = value; }
        }

        public ClipboardFormat()
        {
        }

        /// <summary>
        /// The OLE formats are registered clipboard formats: their ids come from the system by name.
        /// </summary>
        static ClipboardFormat()
        {
            Native = Register("Native");
            OwnerLink = Register("OwnerLink");
            ObjectLink = Register("ObjectLink");
            EmbeddedObject = Register("Embedded Object");
            EmbedSource = Register("Embed Source");
            LinkSource = Register("Link Source");
            ObjectDescriptor = Register("Object Descriptor");
            LinkSourceDescriptor = Register("Link Source Descriptor");
            FileName = Register("FileName");
            FileNameW = Register("FileNameW");
            RichTextFormat = Register("Rich Text Format");
            RichTextAndObjects = Register("RichEdit Text and Objects");
        }

        private static uint Register(String name)
        {
            return (uint)System.Windows.DataFormats.GetDataFormat(name).Id;
        }

        /// <summary>
        /// Clipboard data format Id on the Native part.
        /// </summary>
        public static uint Native;

        /// <summary>
        /// CF_OWNERLINK
        /// </summary>
        public static uint OwnerLink;

        /// <summary>
        /// CF_OBJECTLINK
        /// </summary>
        public static uint ObjectLink;

        /// <summary>
        /// EmbeddedObject
        /// </summary>
        public static uint EmbeddedObject;

        /// <summary>
        /// EmbedSource
        /// </summary>
        public static uint EmbedSource;

        /// <summary>
        /// LinkSource
        /// </summary>
        public static uint LinkSource;

        /// <summary>
        /// ObjectDescriptor
        /// </summary>
        public static uint ObjectDescriptor;

        /// <summary>
        /// LinkSourceDescriptor
        /// </summary>
        public static uint LinkSourceDescriptor;

        /// <summary>
        /// CF_HDROP
        /// </summary>
        public static uint FileName;

        /// <summary>
        /// FileName
        /// </summary>
        public static uint FileNameW;

        /// <summary>
        /// RTF 
        /// </summary>
        public static uint RichTextFormat;

        /// <summary>
        /// RTF with embedded objects
        /// </summary>
        public static uint RichTextAndObjects;
    }
}

/*
 * Plain data holders for the choices made when inserting or pasting an OLE object. Each property
 * only stores and returns its backing field, with no validation. The numeric properties are plain
 * ints rather than the nested enum types, so callers cast between the two. OLEPasteInfo adds the
 * clipboard format id and format name to the inherited fields.
 */
using System;

namespace AlbeNia
{
    /// <summary>
    /// OLE 삽입시 선택에 따른 구조
    /// </summary>
    public class OLEInfo
    {
        /// <summary>
        /// Typed as ValueType, so any value type can be stored here boxed, and the field is null
        /// until it is set.
        /// </summary>
        private ValueType _GUID;
        private int _SelectedType;
        private int _DrawAspect;
        private string _FilePath;
        private string _IconPath;
        private int _IconMM;
        private int _IconWidth;
        private int _IconHeight;

        public ValueType GUID
        {
            get
            {
                return _GUID;
            }
            set
            {
                _GUID = value;
            }
        }
        public int SelectedType
        {
            get
            {
                return _SelectedType;
            }
            set
            {
                _SelectedType = value;
            }
        }
        public int DrawAspect
        {
            get
            {
                return _DrawAspect;
            }
            set
            {
                _DrawAspect = value;
            }
        }

        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                _FilePath = value;
            }
        }
        public string IconPath
        {
            get
            {
                return _IconPath;
            }
            set
            {
                _IconPath = value;
            }
        }
        public int IconMM
        {
            get
            {
                return _IconMM;
            }
            set
            {
                _IconMM = value;
            }
        }
        public int IconWidth
        {
            get
            {
                return _IconWidth;
            }
            set
            {
                _IconWidth = value;
            }
        }
        public int IconHeight
        {
            get
            {
                return _IconHeight;
            }
            set
            {
                _IconHeight = value;
            }
        }

        /// <summary>
        /// Values are 1, 2, 4 and 8, so a DrawAspect of zero matches none of them.
        /// </summary>
        public enum DrawAspectType
        {
            DVASPECT_CONTENT = 1,
            DVASPECT_THUMBNAIL = 2,
            DVASPECT_ICON = 4,
            DVASPECT_DOCPRINT = 8
        }
        /// <summary>
        /// Values are consecutive integers starting at 0, so a default SelectedType of zero reads
        /// as CreateNewItem.
        /// </summary>
        public enum OleSelectionTypeFlag
        {
            CreateNewItem = 0,
            InsertFormFile = 1,
            LinkToFile = 2,
        }
    }

    /// <summary>
    /// Paste Infomation
    /// </summary>
    public class OLEPasteInfo  : OLEInfo
    {
        /// <summary>
        /// Stored as a signed int, so a format id above 2147483647 comes back negative after a cast
        /// from uint.
        /// </summary>
        private int _ClipboardFormat;
        private string _FormatName;

        public int ClipboardFormat
        {
            get
            {
                return _ClipboardFormat;
            }
            set
            {
                _ClipboardFormat = value;
            }
        }
        public string FormatName
        {
            get
            {
                return _FormatName;
            }
            set
            {
                _FormatName = value;
            }
        }

        /// <summary>
        /// Numbering starts at 1, so zero matches no member.
        /// </summary>
        public enum OlePasteSelectionTypeFlag
        {
            PasteLink = 1,
            PasteNormal = 2,
            PasteStatic = 3,
            PasteOther = 4,
        }
    }
}

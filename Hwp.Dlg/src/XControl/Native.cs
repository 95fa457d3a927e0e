namespace Hwp.XControl
{
    /// <summary>
    /// Codes of the native dialog code and of the Windows controls it was written for, as the
    /// control helpers exchange them with it; an instance is a dialog's way to call its native
    /// dialog code by method name.
    /// </summary>
    public abstract class Native
    {
        // check state (BST_UNCHECKED, BST_CHECKED, BST_INDETERMINATE)
        public const int TALRETEC_CHECK_OFF = 0;
        public const int TALRETEC_CHECK_ON = 1;
        public const int TALRETEC_CHECK_GRAY = 2;

        // colour button markers: values with the high bit set are no colour
        public const int HCW_COLOR_NONE = unchecked((int)0xFFFFFFFF);
        public const int HCW_COLOR_DONTCARE = unchecked((int)0xFFFFFFFE);

        // spin units
        public const int UNIT_NORMAL = 0;
        public const int UNIT_POINT = 1;
        public const int UNIT_MILI = 2;
        public const int UNIT_CENTI = 3;
        public const int UNIT_INCH = 4;
        public const int UNIT_PICA = 5;
        public const int UNIT_PIXEL = 6;
        public const int UNIT_GEUP = 7;
        public const int UNIT_PERCENT = 8;
        public const int UNIT_SECOND = 9;
        public const int UNIT_CHARACTER = 10;

        // spin flags: the unit may be given in characters, counted in CHARACTER_CONST steps
        public const int FLAG_SUPPORT_CHARACTER = 0x0001;
        public const int CHARACTER_CONST = 100;

        // line style combo options and the first line style codes
        public const int NORMAL = 0;
        public const int MULTILINE = 1;
        public const int EXTENDED = 2;
        public const int SOLID_DOUBLESLIM = 3;
        public const int HNCDR_LS_NULL = 0;
        public const int HNCDR_LS_SOLID = 1;

        // list item image index drawn by the owner
        public const int OWNER_DRAW_IMAGE = -2;

        // rich edit text of mixed character shapes
        public const int TALRETEC_CS_IRREGULAR = -1;

        // date picker range flags
        public const int GDTR_MIN = 0x0001;
        public const int GDTR_MAX = 0x0002;

        // file dialog flag
        public const int OFN_ALLOWMULTISELECT = 0x00000200;

        // list view
        public const int LVFI_STRING = 0x0002;
        public const int LVFI_PARTIAL = 0x0008;
        public const int LVIF_IMAGE = 0x0002;
        public const int LVIS_SELECTED = 0x0002;
        public const int LVNI_ALL = 0x0000;
        public const int LVNI_SELECTED = 0x0002;
        public const int LVS_EX_CHECKBOXES = 0x0004;

        // window messages
        public const int WM_ACTIVATE = 0x0006;
        public const int WA_INACTIVE = 0;
        public const int WA_ACTIVE = 1;
        public const int WA_CLICKACTIVE = 2;
        public const int VK_RETURN = 0x0D;

        /// <summary>
        /// Runs a method of the dialog's native code; false when nothing handled it.
        /// </summary>
        public abstract bool Invoke(string method, ref BriraTor.TalretecParameterSet args, ref BriraTor.TalretecParameterSet result);

        public bool Invoke(string method, BriraTor.TalretecParameterSet args = null, BriraTor.TalretecParameterSet result = null)
        {
            return Invoke(method, ref args, ref result);
        }
    }
}

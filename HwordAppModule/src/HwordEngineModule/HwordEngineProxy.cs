/*
 * Names the integer codes that CHwordEngineProxy.GetFileType casts straight from the engine, so
 * each member's value must match the engine's code.
 */
namespace HwordEngineModule
{
    /// <summary>
    /// Names of the engine's file-type codes (CHwordEngineProxy.GetFileType).
    /// </summary>
    public static class HwordEngineProxy
    {
        public enum HwordFileType
        {
            FT_NONEXISTENT = 0,
            FT_INVALIDFILE = 1,
            FT_UNKNOWOFFICE = 2,
            FT_DOCX = 3,
            FT_TEXT_UTF8 = 4,
            FT_TEXT = 5,
            FT_PDF = 6,
            FT_HWT = 7,
            FT_DOTX = 8,
            FT_HWPX = 9,
            /// <summary>
            /// From here the values continue implicitly: FT_DOCX_LOCK is 10, FT_DOTX_LOCK 11, and
            /// so on up to FT_LOCKED_OFFICE_FILE at 28, so inserting a member shifts every later
            /// code.
            /// </summary>
            FT_DOCX_LOCK,
            FT_DOTX_LOCK,
            FT_HWPX_LOCK,
            FT_XLSX_LOCK,
            FT_PPTX_LOCK,
            FT_CELL_LOCK,
            FT_SHOW_LOCK,
            FT_SHEET_LOCK,
            FT_POSTX,
            FT_POSTX_LOCK,
            FT_PHWPX,
            FT_PHWPX_LOCK,
            FT_SYDRM,
            FT_SYDRM_LOCK,
            FT_SYDRM_BCX,
            FT_SYDRM_BCX_LOCK,
            FT_INBOX,
            FT_INBOX_LOCK,
            FT_LOCKED_OFFICE_FILE,
        }
    }
}

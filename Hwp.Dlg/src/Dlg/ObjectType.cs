/*
 * Hyperlink target kinds count up from BOOKMARK at 0 to HYPERLINK at 5.
 */
namespace Hwp.Dlg
{
    internal enum ObjectType
    {
        /// <summary>
        /// Both DONTCARE values are negative, outside the 0–5 range.
        /// </summary>
        HWPHYPERLINK_TARGET_DOCUMENT_DONTCARE = -2,
        HWPHYPERLINK_TARGET_OBJECT_DONTCARE = -1,
        HWPHYPERLINK_TARGET_BOOKMARK = 0,
        HWPHYPERLINK_TARGET_OUTLINE,
        HWPHYPERLINK_TARGET_TABLE,
        HWPHYPERLINK_TARGET_FIGURE,
        HWPHYPERLINK_TARGET_EQUATION,
        HWPHYPERLINK_TARGET_HYPERLINK
    }
}

/*
 * Numbers hyperlink insert and modify actions: plain ones are 0–1, revision ones 2–3.
 */
namespace Hwp.Dlg
{
    internal enum HyperlinkActionMode
    {
        HYPERLINK_INSERT_ACTION = 0,
        HYPERLINK_MODIFY_ACTION = 1,
        REVISION_HYPERLINK_INSERT_ACTION = 2,
        REVISION_HYPERLINK_MODIFY_ACTION = 3
    }
}

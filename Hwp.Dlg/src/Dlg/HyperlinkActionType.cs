/*
 * Separates plain hyperlinks from revision hyperlinks, implicitly numbered 0 and 1.
 */
namespace Hwp.Dlg
{
    internal enum HyperlinkActionType
    {
        HYPERLINK,
        REVISION_HYPERLINK
    }
}

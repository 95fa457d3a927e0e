/*
 * Identifiers count up from ROOT at 1 to EQUATION at 6, while DONTCARE is -1.
 */
namespace Hwp.Dlg
{
    internal enum OBJECT_INSTID
    {
        HWPOBJECT_ROOT = 1,
        HWPOBJECT_BOOKMARK,
        HWPOBJECT_OUTLINE,
        HWPOBJECT_TABLE,
        HWPOBJECT_FIGURE,
        HWPOBJECT_EQUATION,
        HWPOBJECT_INSTID_DONTCARE = -1
    }
}

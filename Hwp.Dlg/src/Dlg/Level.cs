/*
 * Two levels, ROOT and PARENT, implicitly valued 0 and 1.
 */
namespace Hwp.Dlg
{
    internal enum Level
    {
        ROOT,
        PARENT
    }
}

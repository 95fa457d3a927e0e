/*
 * Names three tabs (file, HWP document and email), implicitly numbered 0 to 2.
 */
namespace Hwp.Dlg
{
    internal enum HyperlinkDlgTab
    {
        FILE,
        HWP_DOCUMENT,
        EMAIL
    }
}

/*
 * Dialog whose behavior comes only from the base class and hwp_bookmark_dlg.xml.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class BookmarkDlg : Dialog
    {
        public BookmarkDlg(Engine engine)
            : base(engine, "hwp_bookmark_dlg.xml", "BookmarkDlg")
        {
        }
    }
}

/*
 * Table-to-text dialog with no behavior of its own, created by the base class from a layout file
 * and a name.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class TableToTextDlg : Dialog
    {
        //------------------------------------------------------------------------------------------
        public TableToTextDlg(Engine engine)
            : base(engine, "hwp_table_to_text_dlg.xml", "TableToTextDlg")
        {
        }
    }
}

/*
 * Table line attribute dialog built from its layout. It blocks the InsertItem method on the line
 * width combo through the base class.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class TableLineAttributeDlg : Dialog
    {
        public TableLineAttributeDlg(Engine engine)
            : base(engine, "hwp_table_line_on_side_dlg.xml", "TableLineAttributeDlg")
        {
            AddForbiddenMethod("IDC_COMBO_TABLELINE_WIDTH", "InsertItem");
        }
    }
}

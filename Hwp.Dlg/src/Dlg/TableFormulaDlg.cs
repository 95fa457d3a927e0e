/*
 * Table formula dialog with no logic of its own, built by the base class from its layout file and
 * dialog name.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class TableFormulaDlg : Dialog
    {
        //------------------------------------------------------------------------------------------
        public TableFormulaDlg(Engine engine)
            : base(engine, "hwp_table_formula_dlg.xml", "TableFormulaDlg")
        {
        }
    }
}

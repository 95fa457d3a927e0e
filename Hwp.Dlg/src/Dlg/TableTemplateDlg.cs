/*
 * Table template dialog that only gives its layout file and dialog name to the base class and adds
 * no behavior of its own.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class TableTemplateDlg : Dialog
    {
        //------------------------------------------------------------------------------------------
        public TableTemplateDlg(Engine engine)
            : base(engine, "hwp_table_template_dlg.xml", "TableTemplateDlg")
        {
        }
    }
}

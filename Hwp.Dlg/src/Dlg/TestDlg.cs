/*
 * Parameter-set dialog built from the print dialog layout with no further setup.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.UI;

namespace Hwp.Dlg
{
    internal sealed class TestDlg : ParameterSetDlg
    {
        public TestDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_print_dlg.xml")
        {
        }
    }
}

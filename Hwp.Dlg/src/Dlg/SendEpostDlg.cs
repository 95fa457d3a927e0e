/*
 * Creates a dialog from hwp_sheet_epost_dlg.xml under the id SendEpostDlg, adding nothing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class SendEpostDlg : Hwp.XControl.Dialog
    {
        public SendEpostDlg(Engine engine) : base(engine, "hwp_sheet_epost_dlg.xml", "SendEpostDlg")
        {
        }
    }
}

/*
 * Builds the address-list selection dialog from hwp_select_address_list_dlg.xml and calls
 * RemoveForbiddenMethod for InsertColumn and SetColumnWidth.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class SelectAddrListDlg : Hwp.XControl.Dialog
    {
        public SelectAddrListDlg(Engine engine) : base(engine, "hwp_select_address_list_dlg.xml", "SelectAddrListDlg")
        {
            RemoveForbiddenMethod("InsertColumn");
            RemoveForbiddenMethod("SetColumnWidth");
        }
    }
}

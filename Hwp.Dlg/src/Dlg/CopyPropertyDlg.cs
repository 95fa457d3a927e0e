/*
 * Dialog that only loads the CopyPropertyDlg layout from hwp_shape_copy_paste_dlg.xml, leaving all
 * behaviour to the base dialog.
 */
using HwpEngineWrapper;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Hwp.XControl;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    sealed class CopyPropertyDlg : Hwp.XControl.Dialog
    {
        public CopyPropertyDlg( Engine engine )
            : base( engine, "hwp_shape_copy_paste_dlg.xml", "CopyPropertyDlg" )
        {
        }
    }
}

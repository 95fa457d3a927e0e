/*
 * Dialog bound to the CopyShapeFormatDlg layout in hwp_copy_shape_format_dlg.xml. It adds no
 * behaviour beyond what the base Dialog provides.
 */
using Hwp.XControl;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwpEngineWrapper;

namespace Hwp.Dlg
{
    sealed class CopyShapeFormatDlg : Hwp.XControl.Dialog
    {
        public CopyShapeFormatDlg( Engine engine )
            : base( engine, "hwp_copy_shape_format_dlg.xml", "CopyShapeFormatDlg" )
        {
        }
    }
}

/*
 * Creates a dialog from common_quick_correct_add_method_dlg_hwp.xml under the id
 * QCorrectAddMethodDlg, adding nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class QCorrectAddMethodDlg : Hwp.XControl.Dialog 
    {
        public QCorrectAddMethodDlg(Engine engine) : base(engine, "common_quick_correct_add_method_dlg_hwp.xml", "QCorrectAddMethodDlg")
        {
        }
    }
}

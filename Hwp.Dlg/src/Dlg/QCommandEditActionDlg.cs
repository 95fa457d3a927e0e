/*
 * Creates a dialog from common_quick_command_edit_action_dlg_hwp.xml under the id
 * QCommandEditActionDlg, adding nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class QCommandEditActionDlg : Hwp.XControl.Dialog 
    {
        public QCommandEditActionDlg(Engine engine) : base(engine, "common_quick_command_edit_action_dlg_hwp.xml", "QCommandEditActionDlg")
        {
        }
    }
}

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;

namespace Hwp.Dlg
{
    /// <summary>
    /// 사용자 양식 대화 상자.
    /// </summary>
    internal sealed class DialogSettingDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Layout comes from the named XML resource; the string is the dialog's identifier within
        /// it.
        /// </summary>
        public DialogSettingDlg(Engine engine) : base(engine, "hwp_dialog_setting_dlg.xml", "DialogSettingDlg")
        {
        }
    }

    /// <summary>
    /// 사용자 양식 이름 설정 대화 상자.
    /// </summary>
    internal sealed class DialogSettingEditDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Same pattern as the list dialog, bound to the name editing layout.
        /// </summary>
        public DialogSettingEditDlg(Engine engine) : base(engine, "hwp_dialog_setting_edit_dlg.xml", "DialogSettingEditDlg")
        {
        }
    }
}

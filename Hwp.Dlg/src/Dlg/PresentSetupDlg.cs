/*
 * Builds the presentation setup dialog from hwp_sheet_present_setup_dlg.xml, forbidding AddString
 * on the background page's gradient-type list and registering its four gradient buttons with group
 * number 1.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class PresentSetupDlg : Hwp.XControl.Dialog
    {
        public PresentSetupDlg(Engine engine) : base(engine, "hwp_sheet_present_setup_dlg.xml", "PresentSetupDlg")
        {
            AddForbiddenMethod("PresentBackgroundDlg::IDC_PRSNT_GRADTYPE", "AddString");

            AddGroupButton("PresentBackgroundDlg::IDC_PRSNT_GRAD1", 1);
            AddGroupButton("PresentBackgroundDlg::IDC_PRSNT_GRAD2", 1);
            AddGroupButton("PresentBackgroundDlg::IDC_PRSNT_GRAD3", 1);
            AddGroupButton("PresentBackgroundDlg::IDC_PRSNT_GRAD4", 1);
        }
    }
}

/*
 * Save-as-new-version dialog whose layout comes from XML. It restricts list edits on the SNTP
 * server combo and picks a different help page when opened with the view-version caption.
 */
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Views;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    sealed class SaveAsNewVersionDlg : Dialog
    {
        public SaveAsNewVersionDlg(Engine engine) :
            base(engine, "hwp_save_as_new_version_dlg.xml", "SaveAsNewVersionDlg")
        {
            // ResetContent and InsertString are forbidden on the SNTP server combo, so those calls
            // cannot clear or insert its entries.
            AddForbiddenMethod("IDC_SNTP_SERVER_COMBO", "ResetContent");
            AddForbiddenMethod("IDC_SNTP_SERVER_COMBO", "InsertString");
            AddVisibilityCollapseControl(XControl.Dialog.AllControls);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Compared after base initialisation has run; any other caption keeps the default help
            // path.
            if (this.Caption == Engine.StringManager.GetString("IDS_SeeVersionInfo", false))
            {
                this.Help = "/file/version_information/version_information(view).htm";
            }
        }
    }
}

/*
 * Holds two layout-driven dialogs. CertSigValidateInfoDlg shows a signature validation result when
 * asked through user-defined methods. UDM_VarifyCert sets the valid picture and localized
 * valid-certificate text, and UDM_NoVarifyCert sets the invalid picture and not-valid text.
 * CertBookDlg adds nothing beyond its XML layout and name.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Controls = Talretec.Controls;
using BriraTor;
using XControl = Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class CertSigValidateInfoDlg : XControl.Dialog
    {
        public CertSigValidateInfoDlg(Engine engine)
            : base(engine, "hwp_cert_sig_validate_dlg_info.xml", "CertSigValidateInfoDlg")
        {
        }

        /// <summary>
        /// Returns true for the two handled names and false for any other. Both branches cast with
        /// as, so the layout is expected to give IDC_PIC_VALID and IDC_STTC_SIG_VAL_RES as Label
        /// widgets.
        /// </summary>
        protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "UDM_VarifyCert")
            {
                Label validLabel = this.Find("IDC_PIC_VALID", true) as Label;
                validLabel.Image = Engine.ImageManager.GetImage("dlg_sig_valid.png");

                Label validInfoLabel = this.Find("IDC_STTC_SIG_VAL_RES", true) as Label;
                validInfoLabel.Caption = Engine.StringManager.GetString("IDS_ValidCertInfo", ContainerType.Dialog, false);

                return true;
            }
            else if (method == "UDM_NoVarifyCert")
            {
                Label validLabel = this.Find("IDC_PIC_VALID", true) as Label;
                validLabel.Image = Engine.ImageManager.GetImage("dlg_sig_invalid.png");

                Label validInfoLabel = this.Find("IDC_STTC_SIG_VAL_RES", true) as Label;
                validInfoLabel.Caption = Engine.StringManager.GetString("IDS_NotValidCertInfo", ContainerType.Dialog, false);

                return true;
            }

            return false;
        }
    }

    public class CertBookDlg : XControl.Dialog
    {
        public CertBookDlg(Engine engine)
            : base(engine, "hwp_cert_book_dlg.xml", "CertBookDlg")
        {
        }
    }
}

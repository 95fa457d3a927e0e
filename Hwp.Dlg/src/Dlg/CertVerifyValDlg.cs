/*
 * Dialog loaded from hwp_cert_verify_val_dlg.xml that reports a verification result as a picture
 * only. UDM_VarifyCert shows the valid image and UDM_NoVarifyCert the invalid image on
 * IDC_PIC_VALID.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Controls = Talretec.Controls;
using BriraTor;
using XControl = Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class CertVerifyValDlg : XControl.Dialog
    {
        public CertVerifyValDlg(Engine engine)
            : base(engine, "hwp_cert_verify_val_dlg.xml", "CertVerifyValDlg")
        {
        }

        /// <summary>
        /// Unlike the info dialog, no caption text is changed here. Unhandled method names return
        /// false.
        /// </summary>
        protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "UDM_VarifyCert")
            {
                Label validLabel = this.Find("IDC_PIC_VALID", true) as Label;
                validLabel.Image = Engine.ImageManager.GetImage("dlg_sig_valid.png");
                return true;
            }
            else if (method == "UDM_NoVarifyCert")
            {
                Label validLabel = this.Find("IDC_PIC_VALID", true) as Label;
                validLabel.Image = Engine.ImageManager.GetImage("dlg_sig_invalid.png");
                return true;
            }

            return false;
        }
    }
}

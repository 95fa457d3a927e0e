/*
 * Upload status dialog loaded from XML that marks one extra method as usable asynchronously.
 */
using HwpDialogModule;
namespace Hwp.Dlg
{
    sealed class SendWebServerStatusDlg : Hwp.XControl.Dialog
    {
        public SendWebServerStatusDlg(Talretec.Controls.Engine engine) :
            base(engine, "hwp_ftp_upload_status_dlg.xml", "SendWebServerStatusDlg")
        {
        }

        /// <summary>
        /// SetWindowText is reported as async-capable; every other method name is decided by the
        /// base.
        /// </summary>
        protected override bool IsMethodThatSupportAsync(string method)
        {
            if (method == "SetWindowText")
            {
                return true;
            }
            return base.IsMethodThatSupportAsync(method);
        }
    }
}

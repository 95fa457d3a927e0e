/*
 * Declares an upload dialog defined entirely by its XML layout.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class SendWebServerDlg : Dialog
    {
        public SendWebServerDlg(Engine engine) :
            base(engine, "hwp_ftp_upload_dlg.xml", "SendWebServerDlg")
        {
        }
    }
}

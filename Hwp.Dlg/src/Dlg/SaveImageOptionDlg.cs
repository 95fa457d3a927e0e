/*
 * Public dialog that only pairs the base class with hwp_save_image_option_dlg.xml and the name
 * SaveImageOptionDlg.
 */
using Talretec.Controls;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    public class SaveImageOptionDlg : Dialog
    {
        public SaveImageOptionDlg(Engine engine)
            : base(engine, "hwp_save_image_option_dlg.xml", "SaveImageOptionDlg")
        {
        }
    }
}

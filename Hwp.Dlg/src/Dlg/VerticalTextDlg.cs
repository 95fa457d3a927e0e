/*
 * Vertical text dialog that groups its radio buttons. Portrait and landscape form group 1, and the
 * three direction types form group 2.
 */
using Talretec.Foundation.UI;
using Talretec.Controls;

namespace Hwp.Dlg
{
    internal sealed class VerticalTextDlg : Hwp.XControl.Dialog
    {
        public VerticalTextDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_vertical_text_dlg.xml", "VerticalTextDlg")
        { 
            AddGroupButton("IDC_RADIO_PORTRAIT", 1);
            AddGroupButton("IDC_RADIO_LANDSCAPE", 1);

            AddGroupButton("IDC_RADIO_DIRECTION_TYPE_1", 2);
            AddGroupButton("IDC_RADIO_DIRECTION_TYPE_2", 2);
            AddGroupButton("IDC_RADIO_DIRECTION_TYPE_3", 2);
        }
    }
}

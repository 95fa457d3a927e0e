/*
 * Dialog that only loads the CreateXmlNodeDlg layout from hwp_create_xml_node_dlg.xml and relies
 * on the base Dialog for everything else.
 */
using Hwp.XControl;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;

namespace Hwp.Dlg
{
    sealed class CreateXmlNodeDlg : Hwp.XControl.Dialog
    {
        public CreateXmlNodeDlg(Engine engine) : base(engine, "hwp_create_xml_node_dlg.xml", "CreateXmlNodeDlg")
        {
        }
    }
}

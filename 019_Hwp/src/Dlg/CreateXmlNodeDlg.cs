using Hwp.XControl;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Controls.Sets;
using Hwp.Xml;
using Talretec.Controls.XmlDesign;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.XmlDesign.Dlg;

namespace Hwp.Dlg
{
    /// <summary>
    /// Fixed dialog; its layout and controls come from hwp_create_xml_node_dlg.xml.
    /// </summary>
    sealed class CreateXmlNodeDlg : Hwp.XControl.Dialog
    {
        public CreateXmlNodeDlg(Engine engine) : base(engine, "hwp_create_xml_node_dlg.xml", "CreateXmlNodeDlg")
        {
        }
    }
}

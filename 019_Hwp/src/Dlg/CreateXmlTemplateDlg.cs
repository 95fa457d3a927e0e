using Hwp.XControl;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.ViewEvents;
using Talretec.Controls.Widgets;
using Talretec.Controls.Sets;
using Talretec.Office.Dlg;
using Talretec.Controls.XmlDesign;
using Talretec.Foundation.Interface;
using Talretec.Controls.XmlDesign.Dlg;

namespace Hwp.Dlg
{
    /// <summary>
    /// createXmlTemplateDlg.cs
    /// </summary>
    sealed class CreateXmlTemplateDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Fixed dialog with no code-behind; its layout and controls come from
        /// hwp_create_xml_template_dlg.xml.
        /// </summary>
        public CreateXmlTemplateDlg(Engine engine)
            : base(engine, "hwp_create_xml_template_dlg.xml", "CreateXmlTemplateDlg")
        {
        }
    }
}

/*
 * Dialog that loads the CreateXmlTemplateDlg layout from hwp_create_xml_template_dlg.xml. It has
 * no code of its own beyond passing the engine and layout names to the base Dialog.
 */
using Hwp.XControl;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    /// <summary>
    /// createXmlTemplateDlg.cs
    /// </summary>
    sealed class CreateXmlTemplateDlg : Hwp.XControl.Dialog
    {
        public CreateXmlTemplateDlg(Engine engine)
            : base(engine, "hwp_create_xml_template_dlg.xml", "CreateXmlTemplateDlg")
        {
        }
    }
}

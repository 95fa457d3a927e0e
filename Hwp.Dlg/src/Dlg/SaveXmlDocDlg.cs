/*
 * Declares the XML document save dialog, defined solely by its XML layout and dialog id.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    sealed class SaveXmlDocDlg : Dialog
    {
        public SaveXmlDocDlg(Engine engine) :
            base(engine, "hwp_save_xml_doc_dlg.xml", "SaveXmlDocDlg")
        {
        }
    }
}

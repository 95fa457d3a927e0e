/*
 * Dialog defined entirely by hwp_compatible_document.xml; the class only passes the layout file
 * and dialog name to the base.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using XmlLoader = Talretec.Frame.Loader.Loader;

namespace Hwp.Dlg
{
    internal sealed class CompatibleDocumentDlg : XControl.Dialog
    {
        public CompatibleDocumentDlg(Engine engine)
            : base(engine, "hwp_compatible_document.xml", "CompatibleDocumentDlg")
        {
        }
    }
}

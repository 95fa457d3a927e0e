/*
 * Creates a dialog from hwp_paste_html_dlg.xml under the id PasteHtmlDlg, adding nothing to the
 * base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using HwpEngineWrapper;

namespace Hwp.Dlg
{
    internal sealed class PasteHtmlDlg : Hwp.XControl.Dialog 
    {
        public PasteHtmlDlg(Engine engine) : base(engine, "hwp_paste_html_dlg.xml", "PasteHtmlDlg")
        {
        }
    }
}

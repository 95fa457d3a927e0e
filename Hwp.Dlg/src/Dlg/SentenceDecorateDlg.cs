/*
 * Builds a dialog from hwp_sentence_decorate_dlg.xml, passing a new SentenceDecorateDlg_CommonPage
 * where other dialogs pass a name. That page type adds nothing to DialogPage.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    internal sealed class SentenceDecorateDlg_CommonPage : DialogPage
    {
        public SentenceDecorateDlg_CommonPage()
        {
        }
    }

    internal sealed class SentenceDecorateDlg : Dialog
    {
        public SentenceDecorateDlg(Engine engine)
            : base(engine, "hwp_sentence_decorate_dlg.xml", new SentenceDecorateDlg_CommonPage())
        {
        }
    }
}

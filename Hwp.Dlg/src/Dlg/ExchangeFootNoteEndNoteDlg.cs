using Talretec.Controls;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    /// <summary>
    /// 각주/미주 모양 바꾸기 대화 상자.
    /// </summary>
    internal sealed class ExchangeFootNoteEndNoteDlg : XControl.Dialog
    {
        /// <summary>
        /// Uses the note exchange layout.
        /// </summary>
        public ExchangeFootNoteEndNoteDlg(Engine engine) : base(engine, "hwp_note_exchange_dlg.xml", "ExchangeFootNoteEndNoteDlg")
        {
        }
    }
}

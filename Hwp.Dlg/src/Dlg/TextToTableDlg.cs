/*
 * Text-to-table dialog built purely from its layout file and name.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class TextToTableDlg : Dialog
    {
        public TextToTableDlg(Engine engine)
            : base(engine, "hwp_text_to_table_dlg.xml", "TextToTableDlg")
        {
        }
    }
}

/*
 * Dialog built from its XML layout. Its constructor registers IDC_BUTTON_PASTE for collapsed
 * visibility.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class BlockSumDlg : Dialog
    {
        public BlockSumDlg(Engine engine)
            : base(engine, "hwp_block_sum_dlg.xml", "BlockSumDlg")
        {
            AddVisibilityCollapseControl("IDC_BUTTON_PASTE");
        }
    }
}

/*
 * Table swap dialog whose constructor places six swap and rotate radio buttons in group 1, so they
 * act as a single group.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class TableSwapDlg : Dialog
    {
        public TableSwapDlg(Engine engine)
            : base(engine, "hwp_table_swap_dlg.xml", "TableSwapDlg")
        {
            // All six ids are passed the same group id, 1.
            AddGroupButton("IDC_RADIO_TABLESWAP_Y", 1);
            AddGroupButton("IDC_RADIO_TABLESWAP_X", 1);
            AddGroupButton("IDC_RADIO_TABLESWAP_XY", 1);
            AddGroupButton("IDC_RADIO_TABLESWAP_R270", 1);
            AddGroupButton("IDC_RADIO_TABLESWAP_R180", 1);
            AddGroupButton("IDC_RADIO_TABLESWAP_R90", 1);
        }
    }
}

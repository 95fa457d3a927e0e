/*
 * Builds the cell-paste dialog from hwp_paste_cell_dlg.xml and registers its seven placement
 * radios, from IDC_INSERT_TOP through IDC_INSERT_TABLE, all with group number 1.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using HwpEngineWrapper;

namespace Hwp.Dlg
{
    internal sealed class PasteCellDlg : Hwp.XControl.Dialog 
    {
        public PasteCellDlg(Engine engine) : base(engine, "hwp_paste_cell_dlg.xml", "PasteCellDlg")
        {
            AddGroupButton("IDC_INSERT_TOP", 1);
            AddGroupButton("IDC_INSERT_LEFT", 1);
            AddGroupButton("IDC_INSERT_RIGHT", 1);
            AddGroupButton("IDC_INSERT_BOTTOM", 1);
            AddGroupButton("IDC_OVERWIRTE", 1);
            AddGroupButton("IDC_OVERWIRTE_CONTENT", 1);
            AddGroupButton("IDC_INSERT_TABLE", 1);
        }
    }
}

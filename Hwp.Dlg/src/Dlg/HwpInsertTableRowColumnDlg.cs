/*
 * Opens the table row/column insert dialog from a common layout and leaves all behavior to a new
 * HwpInsertTableRowColumnPage instance.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    /// <summary>
    /// 표 줄/칸 추가하기 대화 상자.
    /// </summary>
    internal sealed class HwpInsertTableRowColumnDlg : Dialog
    {
        public HwpInsertTableRowColumnDlg(Engine engine) : base(engine, "common_insert_table_row_column_dlg_hwp.xml", new HwpInsertTableRowColumnPage())
        {
        }
	}
}

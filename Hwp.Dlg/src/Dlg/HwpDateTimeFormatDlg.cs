/*
 * Opens the common date/time format layout under the name HwpDateTimeFormatDlg, with no further
 * setup.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hwp.XControl;

namespace Hwp.Dlg
{
    /// <summary>
    /// 날짜/시간 형식 대화 상자.
    /// </summary>
    internal sealed class HwpDateTimeFormatDlg : Hwp.XControl.Dialog
    {
        public HwpDateTimeFormatDlg(Talretec.Controls.Engine engine) : base(engine, "common_date_time_format_dlg_hwp.xml", "HwpDateTimeFormatDlg")
        {
        }
    }
}

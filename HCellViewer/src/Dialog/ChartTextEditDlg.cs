using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Hcl.Actor;
using Hcl.Actor.Chart;

namespace Hcl.Dialog
{
    /// <summary>
    /// Edits the view direction of a chart text in item CHART_DLG_TEXT_VIEW_DIRECTION, in the
    /// order of CHART_TEXT_VIEW_DIRECTION_TYPE (horizontal, vertical down, stacked, vertical up);
    /// ChartTextEditDlgActor turns the engine's writing mode and angle into it.
    /// </summary>
    internal class ChartTextEditDlg : HclParameterSetDlg
    {
        private static readonly string[] directionCaptions =
        {
            "IDS_ChartTextHorizontal", "IDS_ChartTextVerticalDown", "IDS_ChartTextStacked", "IDS_ChartTextVerticalUp",
        };

        public ChartTextEditDlg(Engine engine)
            : base(engine, "hcell_chart_text_edit_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Combo direction = Find("IDC_ViewDirection", true) as Combo;
            if (direction == null)
            {
                return;
            }
            foreach (string caption in directionCaptions)
            {
                direction.Add(new Data(HclApp.StringManager.GetString(caption, false)));
            }
            Binder.BindSelect(direction, Set, ParameterId.CHART_DLG_TEXT_VIEW_DIRECTION, (int)EnumOpCode.en_chart_dlg_text_view_direction);
        }
    }
}

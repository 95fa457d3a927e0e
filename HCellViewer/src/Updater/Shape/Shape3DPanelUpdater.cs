/*
 * Shows or hides two panels, IDC_Shape3DPanel and IDC_Chart3DPanel, inside the updated widget,
 * using the current HclFrame's UIHelper. If the widget, frame, helper or either panel is missing,
 * no visibility is changed. While a chart form is selected, the shape panel is hidden and the
 * chart panel is shown only for forms 2, 3, 5, 6, 7 and 8. With no chart form (-1), the chart
 * panel is hidden and the shape panel shows only when 3D rendering has started and UIHelper
 * reports Sp3D enabled.
 */
namespace Hcl.Updater.Shape
{
    internal class Shape3DPanelUpdater : HclUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return;

            Talretec.Controls.Panels.Linear shape3DPanel = widget.Find("IDC_Shape3DPanel", true) as Talretec.Controls.Panels.Linear;
            if (shape3DPanel == null)
                return;

            Talretec.Controls.Panels.Linear chart3DPanel = widget.Find("IDC_Chart3DPanel", true) as Talretec.Controls.Panels.Linear;
            if (chart3DPanel == null)
                return;

            int selectedChartForm = uIHelper.GetSelectedChartForm();
            // Only -1 counts as no selection, so any other value, even another negative one, takes
            // the chart branch.
            if (selectedChartForm != -1)
            {
                shape3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                // A form outside the listed cases, for example 4, goes to default, so both panels
                // end up hidden.
                switch (selectedChartForm)
                {
                    case 2:
                    case 3:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        chart3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                        break;
                    default:
                        chart3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                        break;
                }
            }
            else
            {
                if (!BrineVo.Render3DUtil.IsStarted() || !uIHelper.IsEnableSp3D())
                {
                    shape3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                }
                else
                {
                    shape3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                }
                chart3DPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
            }
        }
    }
}

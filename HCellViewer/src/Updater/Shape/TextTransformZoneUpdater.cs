/*
 * When asked for visibility, hides the widget while a chart form is selected, meaning any value
 * other than -1, and shows it otherwise. A missing frame or helper leaves its visibility
 * unchanged.
 */
namespace Hcl.Updater.Shape
{
    internal class TextTransformZoneUpdater : HclUpdater
    {
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return;

            if (uIHelper.GetSelectedChartForm() != -1)
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
            else
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
        }
    }
}

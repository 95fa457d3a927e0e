/*
 * Shows chart parameter item 40963 of the current frame, multiplied by 100, in a numeric widget.
 * First it enables or disables the widget by comparing the selected chart form with the series
 * count. The value is written only when the widget ends up enabled.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class PieExplosionUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // The widget stays enabled only when the selected form minus 100 equals the series
            // count minus 1. Example: form 102 with 3 series passes, while form 101 with 3 series
            // disables it and skips the value.
            if ((uiHelper.GetSelectedChartForm() - 100) != uiHelper.GetChartSeriesCount() - 1)
            {
                (widget as Widget).IsEnabled = false;
                return;
            }

            (widget as Widget).IsEnabled = true;
            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.Chart, -1, -1);
            if (paramSet == null)
                return;

            float fValue = 0;
            if (paramSet.ItemExist(40963))
            {
                fValue = paramSet.GetFloat(40963);
                // Example: a stored 0.25 shows as 25.
                fValue *= 100;
            }

            var number = widget as ITalretecNumberEditable;
            if (number != null)
                number.Value = fValue;

            paramSet.Dispose();
            paramSet = null;
        }
    }
}

/*
 * Fills a split-value editor from chart parameters of the current frame. For the widget with id
 * IDC_SplitEdit1, when it is a Spin, the maximum is first set to the chart's category count. Then
 * the first present item among 40973, 40974 and 40975 is read as a double. Items 40973 and 40975
 * go to a numeric widget's Value, and 40974 goes to a text widget as a string.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class SplitEditUpdater : HclUpdater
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

            // The maximum is set before the parameter set is fetched, so it applies even when no
            // parameter set comes back. Example: 12 categories cap the spin at 12.
            if (widget.Id == "IDC_SplitEdit1")
            {
                Spin edit = widget as Spin;
                if (edit != null)
                    edit.Max = (double)uiHelper.GetChartCategoryCount();
            }

            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.Chart, -1, -1);
            if (paramSet == null)
                return;

            // Only one branch runs. If none of the three items exists, the widget keeps its
            // previous value.
            if (paramSet.ItemExist(40973))
            {
                double dValue = paramSet.GetDouble(40973);
                var number = widget as ITalretecNumberEditable;
                if (number != null)
                    number.Value = dValue;
            }
            else if (paramSet.ItemExist(40974))
            {
                double dValue = paramSet.GetDouble(40974);
                var text = widget as ITalretecTextEditable;
                if (text != null)
                    text.Text = dValue.ToString();
            }
            else if (paramSet.ItemExist(40975))
            {
                double dValue = paramSet.GetDouble(40975);
                var number = widget as ITalretecNumberEditable;
                if (number != null)
                    number.Value = dValue;
            }

            paramSet.Dispose();
            paramSet = null;
        }
    }
}

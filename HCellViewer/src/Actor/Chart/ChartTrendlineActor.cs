/*
 * Adds a trendline to the selected chart. The shared OnExecute classifies the chart form, asks
 * which series to use when needed, then runs the base parameter action. The option subclass also
 * switches the format pane to the trendline tab. The linear, exponential, forecast and
 * moving-average actors add no code of their own.
 */
using HclAppModule;
using BrineVo;
using BriraTor;

namespace Hcl.Actor.Chart
{
    class ChartTrendlineBaseActor : ChartAnalyzeLineBaseActor
    {
        /// <summary>
        /// Forms 100–359 and 10000–35999 skip the series dialog; on other charts with several
        /// series, cancelling the dialog returns false. Example: form 12000 with the option actor
        /// skips both the dialog and the base action, opens the tab and returns true.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSet set)
        {
            bool isOption = this is ChartTrendlineOptionActor; // 추세선 기타 옵션

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper is null)
            {
                return false;
            }

            int chartForm = uiHelper.GetSelectedChartForm();
            bool isPivotChartFilter = false, isRadarChart = false;
            if (chartForm >= 100 && chartForm < 360)
            {
                isPivotChartFilter = true;
            }
            else if (chartForm >= 10000 && chartForm < 36000)
            {
                isRadarChart = true;
            }

            bool result = true;
            if (!(isPivotChartFilter || isRadarChart) && uiHelper.GetChartSeriesCount() > 1)
            {
                result = ShowSelectSeriesDlg(set, true);
                if (!result)
                {
                    return result;
                }
            }

            if (!(isRadarChart && isOption))
            {
                // With one series, key 28673 is forced to 0. This is the slot ShowSelectSeriesDlg
                // fills with the chosen series when there are several.
                if (uiHelper.GetChartSeriesCount() == 1)
                {
                    set.SetUInt(28673, 9, 0);
                }

                result = base.OnExecute(set);
            }

            if (isOption)
            {
                ShowWorkspace(true);
            }

            return result;
        }
    }

    /// <summary>
    /// 추세선 - 없음
    /// </summary>
    class ChartTrendlineNoneActor : HclParamActor
    {
    }

    /// <summary>
    /// 추세선 - 선형추세선
    /// </summary>
    class ChartTrendlineLinearActor : ChartTrendlineBaseActor
    {
    }

    /// <summary>
    /// 추세선 - 지수추세선
    /// </summary>
    class ChartTrendlineExpActor : ChartTrendlineBaseActor
    {
    }

    /// <summary>
    /// 추세선 - 선형 예측 추세선
    /// </summary>
    class ChartTrendlineLinearForecastActor : ChartTrendlineBaseActor
    {
    }

    /// <summary>
    /// 추세선 - 이동평균추세선
    /// </summary>
    class ChartTrendlineMovingAvgActor : ChartTrendlineBaseActor
    {
    }

    /// <summary>
    /// 추세선 기타 옵션
    /// </summary>
    class ChartTrendlineOptionActor : ChartTrendlineLinearActor
    {

    }
}

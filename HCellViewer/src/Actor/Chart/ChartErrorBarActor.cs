using HclAppModule;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;
using BrineVo;
using BriraTor;

namespace Hcl.Actor.Chart
{
    // 차트 오차 막대

    /// <summary>
    /// 오차 막대 - 없음
    /// </summary>
    class ChartErrorBarNoneActor : HclParamActor
    {
    }

    /// <summary>
    /// 오차 막대 - 표준 오차
    /// </summary>
    class ChartErrorBarStandardActor : HclParamActor
    {
    }

    /// <summary>
    /// 오차 막대 - 백분율
    /// </summary>
    class ChartErrorBarPercentActor : HclParamActor
    {
    }

    /// <summary>
    /// 오차 막대 - 표준편차
    /// </summary>
    class ChartErrorBarDeviationActor : HclParamActor
    {
    }

    /// <summary>
    /// 오차 막대 부가 옵션
    /// </summary>
    class ChartErrorBarOptionActor : ChartAnalyzeLineBaseActor
    {
        /// <summary>
        /// Opens the error-bar tab of the format pane after adding error bars, asking for a series
        /// first when needed.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSet set)
        {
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
            bool isPivotStockBarTypeChartFilter = false;
            bool isStockBarTypeChartFilter = false;
            // Forms 100 to 359 skip the series dialog; forms 36000 to 39999 also skip adding error
            // bars and only open the pane.
            if (chartForm >= 100 && chartForm < 360)
            {
                isPivotStockBarTypeChartFilter = true;
            }
            else if (chartForm >= 36000 && chartForm < 40000)
            {
                isStockBarTypeChartFilter = true;
            }

            bool result = true;
            if (!(isPivotStockBarTypeChartFilter || isStockBarTypeChartFilter) && uiHelper.GetChartSeriesCount() > 1)
            {
                // Cancelling the dialog returns false before anything is changed or shown.
                result = ShowSelectSeriesDlg(set, false); // 계열 선택 후 '확인'버튼 누르지 않으면 return
                if (!result)
                {
                    return result;
                }
            }

            if (!isStockBarTypeChartFilter)
            {
                result = base.OnExecute(set);
            }

            // The pane is opened whatever base.OnExecute returned.
            ShowWorkspace(false);

            return result;
        }
    }

    /// <summary>
    /// 선 - 없음
    /// </summary>
    class ChartLineNoneActor : HclParamActor
    {
    }

    /// <summary>
    /// 하강선
    /// </summary>
    class ChartDropLineActor : HclParamActor
    {
    }

    /// <summary>
    /// 고저선
    /// </summary>
    class ChartHightLowLineActor : HclParamActor
    {
    }

    /// <summary>
    /// 계열선
    /// </summary>
    class ChartSeriesLineActor : HclParamActor
    {
    }

    /// <summary>
    /// 하강선 및 고저선
    /// </summary>
    class ChartDropHightLowLineActor : HclParamActor
    {
    }

    /// <summary>
    /// 상승/하강 막대
    /// </summary>
    class ChartUpDownBarActor : HclParamActor
    {
    }

    /// <summary>
    /// 상승/하강 막대 - 없음
    /// </summary>
    class ChartUpDownBarNoneActor : HclParamActor
    {
    }

    // 기타옵션
    /// <summary>
    /// 상승/하강 막대 기타 옵션
    /// </summary>
    class ChartUpDownBarOptionActor : HclParamActor
    {
        /// <summary>
        /// The format pane is shown only after the base command succeeds; a missing pane or tab
        /// makes the command report false.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSet set)
        {
            bool result = base.OnExecute(set);
            if (result)
            {
                FrameWindow frame = HclDlgApp.FrameManager.CurrentFrame;
                if (frame != null)
                {
                    WorkspaceManager manager = frame.WorkspaceManager;
                }

                if (frame == null)
                {
                    return false;
                }

                WorkspaceItem workspaceitem = frame.WorkspaceManager.Find("IDC_ObjectProperty", false) as WorkspaceItem;
                if (workspaceitem != null)
                {
                    workspaceitem.VisibilityStatus = AttrType.Visibility.Show;
                }

                if (workspaceitem == null)
                {
                    return false;
                }

                ITalretecView view = workspaceitem.Find("IDC_ShapeProperty", true);
                Talretec.Controls.Widgets.Tab tab = null;
                if (view is Talretec.Controls.Widgets.Tab)
                {
                    tab = view as Talretec.Controls.Widgets.Tab;
                }

                if (tab is null)
                {
                    return false;
                }
            }

            return result;
        }
    }
}

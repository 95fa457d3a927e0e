/*
 * Links two text boxes in the chart options dialog to tick-label settings in the current frame's
 * CategoryAxisType parameter set. Both updaters follow HclApp.Instance.Current to its UIHelper and
 * then to the parameter set, stop early when any link is null, and dispose the set before
 * returning once they have it.
 */
using Talretec.Foundation.Interface;
using HclAppModule;
using BriraTor;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

/*
        내용: 차트 옵션창 지정한 간격마다 표시 체크박스 연동
*/
namespace Hcl.Updater.Chart
{
    /// <summary>
    /// HCL 지정한 간격마다 표시 체크박스 연동
    /// </summary>
    class SpecifyIntervalUnitUpdater : HclUpdater
	{


		protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }
            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }
            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }
            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.CategoryAxisType, -1, -1);
            if (paramSet == null)
            {
                return;
            }


            // The interval box is editable only when TICK_LABEL_INTERVAL_TYPE exists and is not 1;
            // a missing type or a type of 1 disables it.
            bool bNoChange = false;
            if(paramSet.ItemExist(CHART_OPTION.TICK_LABEL_INTERVAL.TICK_LABEL_INTERVAL_TYPE) 
                && paramSet.GetUInt(CHART_OPTION.TICK_LABEL_INTERVAL.TICK_LABEL_INTERVAL_TYPE) != 1)
            {
                bNoChange = true;

            }


            // Shows "0" when no interval unit is stored; the text is filled even when the box is
            // disabled.
            int interval = 0;
            if(paramSet.ItemExist(CHART_OPTION.TICK_LABEL_INTERVAL.TICK_LABEL_INTERVAL_UNIT))
            {
                interval =     paramSet.GetUInt(CHART_OPTION.TICK_LABEL_INTERVAL.TICK_LABEL_INTERVAL_UNIT);
            }

            // Widgets that are not text-editable get neither text nor enabled state, but the set
            // is still disposed.
            ITalretecTextEditable edit = widget as ITalretecTextEditable;

            if (edit != null)
            {
                edit.IsEnabled = bNoChange;
                edit.Text = interval.ToString();
            }


            paramSet.Dispose();
            paramSet = null;

        }
    }


    /// <summary>
    /// HCL 축으로부터의 거리 연동
    /// </summary>
    class DistanceFromAxisUpdater : HclUpdater
    {
        /// <summary>
        /// 역 3D 템플릿 여부에 따라서 사용여부 설정/ 입력값 설정
        /// </summary>
        /// <param name="widget">text</param>
        /// <param name="flag">value</param>
        /// 
        protected override void OnUpdate(Widget widget, int flag)
        {

            if (widget == null)
            {
                return;
            }

            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.CategoryAxisType, -1, -1);
            if (paramSet == null)
            {
                return;
            }

            
                // Without a stored distance the method disposes the set and returns, leaving both
                // the widget's text and its enabled state as they were.
                if (paramSet.ItemExist(CHART_OPTION.TICK_LABEL_INTERVAL.DISTANCE_FROM_THE_AXIS))
                {

                    int distance = paramSet.GetUInt(CHART_OPTION.TICK_LABEL_INTERVAL.DISTANCE_FROM_THE_AXIS);


                    ITalretecTextEditable edit = widget as ITalretecTextEditable;

                    if (edit != null)
                    {
                        edit.Text = distance.ToString();
                    }

                }
                else
                {
                    paramSet.Dispose();
                    paramSet = null;
                    return;
                }

                // The enabled state is set on the widget itself rather than through the
                // text-editable interface, so it applies even to widgets that are not
                // text-editable.
                if (helper.Is3DChart())
                {
                    widget.IsEnabled = false;
                }
                else
                {
                    widget.IsEnabled = true;
                }




                paramSet.Dispose();
                paramSet = null;

            
            
        }
    }
}

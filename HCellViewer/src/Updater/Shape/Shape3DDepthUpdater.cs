/*
 * Enables or disables the widget depending on whether a chart form is selected in the current
 * frame.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Office.UI;
using BriraTor;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    class Shape3DDepthUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == (object)widget)
            {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            UIHelper uiHelper = null;
            if (null == (object)frame)
            {
                return;
            }
            uiHelper = frame.GetUIHelper();
            if (null == (object)uiHelper)
            {
                return;
            }
            // The widget is enabled only when GetSelectedChartForm returns -1; any other value
            // disables it. With no widget, frame or helper, the enabled state is left unchanged.
            widget.IsEnabled = (-1 == uiHelper.GetSelectedChartForm() ? true : false);
        }
    }
}

/*
 * Shows the widget while the chart form reported by the current frame's UIHelper is one of a fixed
 * set of codes, or falls from 1000 up to 9999. It collapses the widget otherwise. With no current
 * frame or UIHelper, the widget's visibility is left as it was.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Office.UI;
using Talretec.Office.Util;

using Hcl.Define;

using HclAppModule;


namespace Hcl.Updater.Format
{
	class ChartTextBoxZoneUpdater : HclUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			HclFrame Frame = HclApp.Instance.Current;      
			if (null == Frame) return;             
			HclAppModule.UIHelper UIHelper = Frame.GetUIHelper();
			if (null == UIHelper) return;
			
			int selChartForm = UIHelper.GetSelectedChartForm();
			if (0 == selChartForm
				|| 1 == selChartForm
				|| 4 == selChartForm
				|| 9 == selChartForm
				|| 10 == selChartForm
				|| 13 == selChartForm
				|| 14 == selChartForm
				|| 17 == selChartForm
				|| 18 == selChartForm
				|| 19 == selChartForm
				|| 22 == selChartForm
				|| 23 == selChartForm
				|| 26 == selChartForm
				|| 27 == selChartForm)
			{
				widget.Visibility = AttrType.Visibility.Show;
				return;
			}

			// The lower bound is inclusive and the upper exclusive: 1000 and 9999 show, while
			// 10000 collapses. So does a value such as 2 that is not in the list above.
			if ((selChartForm >= 1000) && (10000 > selChartForm))
			{
				widget.Visibility = AttrType.Visibility.Show;
				return;
			}
			else
			{
				widget.Visibility = AttrType.Visibility.Collapse;
				return;
			}
		}
	}
}

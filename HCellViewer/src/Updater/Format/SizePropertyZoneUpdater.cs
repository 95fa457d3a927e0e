/*
 * Sets visibility from the selected chart form: forms 2 and -1 give Visibility value 1, and every
 * other form gives value 3. A missing frame or helper leaves visibility unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class SizePropertyZoneUpdater : HclUpdater
{
  protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null)
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    int num = uiHelper.GetSelectedChartForm();
    if (num == 2 || num == -1)
      widget.Visibility = (AttrType.Visibility) 1;
    else
      widget.Visibility = (AttrType.Visibility) 3;
  }
}

/*
 * Sets visibility from the selected chart form: only -1 gives Visibility value 1, and others give
 * 3, so form 2 differs from SizePropertyZoneUpdater. A missing frame or helper changes nothing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class TextBoxZoneUpdater : HclUpdater
{
  protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null)
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    if (uiHelper.GetSelectedChartForm() != -1)
      widget.Visibility = (AttrType.Visibility) 3;
    else
      widget.Visibility = (AttrType.Visibility) 1;
  }
}

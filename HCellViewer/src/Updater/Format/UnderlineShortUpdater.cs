/*
 * Enabled only when a frame and a helper exist and GetSelectedChartForm returns -1; any other form
 * disables it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class UnderlineShortUpdater : HclActionUpdater
{
  protected override bool OnIsEnabled()
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null)
      return false;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    return uiHelper != null && uiHelper.GetSelectedChartForm() == -1;
  }
}

/*
 * Runs the button through HclColorButtonUpdater with value 100, but disables it when
 * GetSelectedChartForm is not -1, and a missing frame or helper changes nothing.
 */
using Hcl.Updater.Shape;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class TextFillColorUpdater : HclColorButtonUpdater
{
  public TextFillColorUpdater()
    : base(100U /*0x64*/)
  {
  }

  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null)
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    // Only the widget whose Id is IDS_TextFillColor still gets the base update when the chart form
    // is not -1.
    if (uiHelper.GetSelectedChartForm() != -1 && widget.Id != "IDS_TextFillColor")
      widget.IsEnabled = false;
    else
      base.OnUpdate(widget, flag);
  }
}

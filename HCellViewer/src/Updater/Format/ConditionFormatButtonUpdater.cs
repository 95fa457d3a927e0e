/*
 * Enabled only when a current frame exists and that frame reports action 54548 as enabled.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class ConditionFormatButtonUpdater : HclUpdater
{
  protected override bool OnIsEnabled()
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    return hclFrame != null && hclFrame.IsEnabledAction(54548);
  }
}

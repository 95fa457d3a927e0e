/*
 * Shows the current font size in a SpinCombo, converted from points into the combo's own base unit
 * and ratio.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class FontSizeComboUpdater : FontNameSizeComboUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null || !(widget is SpinCombo spinCombo))
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    // The helper value is divided by 100 and treated as points, so 1100 becomes 11.0; a result of
    // zero or less sets IsDontCare instead.
    double logical = uiHelper.GetCurrentFontSize() / 100.0;
    if (logical > 0.0)
    {
      double num = UnitTypeConverter.ToLogical(logical, UnitType.Point, spinCombo.BaseUnit, spinCombo.Ratio);
      spinCombo.Cur = num;
    }
    else
      spinCombo.IsDontCare = true;
  }
}

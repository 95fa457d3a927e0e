/*
 * Shows the current line spacing in a SpinCombo, converted from points into the combo's base unit
 * and ratio.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class LineSpaceComboUpdater : HclUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null || !(widget is SpinCombo spinCombo))
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    // The value is divided by 100 as with font size, so 1200 gives 12.0, but zero or negative
    // results are converted and shown as they are.
    double logical = uiHelper.GetCurrentLineSpacing() / 100.0;
    double num = UnitTypeConverter.ToLogical(logical, UnitType.Point, spinCombo.BaseUnit, spinCombo.Ratio);
    spinCombo.Cur = num;
  }
}

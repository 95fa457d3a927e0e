/*
 * Derives the item's checked and enabled state from the current format info set, then disposes
 * that set.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class FitCellUpdater : HclCheckableUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null)
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    BriraTor.TalretecParameterSet parameterSet = uiHelper.GetFormatInfoSet();
    if (parameterSet == null)
      return;
    // The defaults are unchecked and enabled, and a missing frame, helper or set returns before
    // the widget is touched.
    bool? isChecked = false;
    bool isEnabled = true;
    // Item 16643 at 1 together with item 16387 at 1 disables the item and clears its check.
    if (parameterSet.ItemExist(16643) && parameterSet.GetInt(16643) == 1 && parameterSet.GetInt(16387) == 1)
    {
      isChecked = false;
      isEnabled = false;
    }
    // This runs after the disable step, so 16645 at 1 with 16389 at 1 leaves the item checked yet
    // disabled.
    if (parameterSet.ItemExist(16645) && parameterSet.GetInt(16645) == 1)
      isChecked = parameterSet.GetInt(16389) == 1;
    (widget as ITalretecCheckable).IsChecked = isChecked;
    widget.IsEnabled = isEnabled;
    if (parameterSet == null)
      return;
    parameterSet.Dispose();
    parameterSet = null;
  }
}

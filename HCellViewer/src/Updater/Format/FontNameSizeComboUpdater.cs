/*
 * Shared base for the font name and font size combos; it changes only the enable path.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class FontNameSizeComboUpdater : HclUpdater
{
  protected override void CheckEnableAndUpdate(
    HclCommand command,
    Talretec.Controls.Widgets.Widget widget,
    int flag)
  {
    // Without a current frame or DocProxy there is nothing to update.
    HclAppModule.HclDocProxy docProxy = HclApp.Instance.Current?.DocProxy;
    if (docProxy == null)
      return;
    // When neither protection flag 4 nor flag 1 is on, the normal base check runs; otherwise the
    // widget is forced enabled and the virtual OnUpdate is called directly, which skips the base
    // check.
    if (!docProxy.GetEnableSheetProtection(4) && !docProxy.GetEnableSheetProtection(1))
    {
      base.CheckEnableAndUpdate(command, widget, flag);
    }
    else
    {
      widget.IsEnabled = true;
      this.OnUpdate(widget, flag);
    }
  }
}

/*
 * Checks the item when the angle read by TextRotationUpdater is 135, so the base read has to run
 * before the comparison.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class AngleClockWiseUpdater : TextRotationUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    base.OnUpdate(widget, flag);
    (widget as ITalretecCheckable).IsChecked = this.angle == 135;
    HclAppModule.HclDocProxy docProxy = HclApp.Instance.Current?.DocProxy;
    if (docProxy == null)
      return;
    // Any selected object disables the item; otherwise IsEnabled is left as it was.
    if (docProxy.IsObjectSelected((int)HclAppModule.ObjId.Any, false))
      widget.IsEnabled = false;
  }
}

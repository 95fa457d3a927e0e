/*
 * Checks the item when the angle read by TextRotationUpdater is 180, and leaves its enabled state
 * as it is.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class RotateTextDownUpdater : TextRotationUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    base.OnUpdate(widget, flag);
    (widget as ITalretecCheckable).IsChecked = this.angle == 180;
  }
}

/*
 * Checks the item when the angle from TextRotationUpdater equals byte.MaxValue, which is 255, and
 * leaves its enabled state alone.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class VerticalTextUpdater : TextRotationUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    base.OnUpdate(widget, flag);
    (widget as ITalretecCheckable).IsChecked = this.angle == byte.MaxValue;
  }
}

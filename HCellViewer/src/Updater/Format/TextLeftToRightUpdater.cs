/*
 * Checks the item when the direction read by TextDiretionUpdater is 1, and leaves its enabled
 * state as it is.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class TextLeftToRightUpdater : TextDiretionUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    base.OnUpdate(widget, flag);
    (widget as ITalretecCheckable).IsChecked = this.diretion == 1;
  }
}

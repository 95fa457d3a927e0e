/*
 * Sets SelectedIndex to -1 on every update for select-editable widgets, and leaves widgets without
 * ITalretecSelectEditable untouched.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class ConditionFormatIconSetsUpdater : HclUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    if (!(widget is ITalretecSelectEditable))
      return;
    (widget as ITalretecSelectEditable).SelectedIndex = -1;
  }
}

/*
 * Checks the button when the direction read by TextDiretionUpdater equals app property 145, and
 * enables it by the same selection rule as CellTextRotationButtonUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class TextDirectionButtonUpdater : TextDiretionUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    base.OnUpdate(widget, flag);
    // Starts at 0 because it is passed by ref into the property read.
    int appDirection = 0;
    HclDlgApp.Instance.AppProperty.GetProperty(145U, ref appDirection);
    (widget as ITalretecCheckable).IsChecked = this.diretion == appDirection;
    HclAppModule.HclDocProxy docProxy = HclApp.Instance.Current?.DocProxy;
    if (docProxy == null)
      return;
    if (docProxy.IsObjectSelected(10, false) || docProxy.IsObjectSelected(0, false) || !string.IsNullOrEmpty(docProxy.GetSelection(false)))
      widget.IsEnabled = true;
    else
      widget.IsEnabled = false;
  }
}

/*
 * Enables the button only while DocProxy reports object 10 or object 0 selected, or returns a
 * non-empty selection string, and disables it in every other case.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class CellTextRotationButtonUpdater : HclUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    // Without a current frame or DocProxy there is nothing to update.
    HclAppModule.HclDocProxy docProxy = HclApp.Instance.Current?.DocProxy;
    if (docProxy == null)
      return;
    // A null or empty string from GetSelection(false) counts as no selection.
    if (docProxy.IsObjectSelected(10, false) || docProxy.IsObjectSelected(0, false) || !string.IsNullOrEmpty(docProxy.GetSelection(false)))
      widget.IsEnabled = true;
    else
      widget.IsEnabled = false;
  }
}

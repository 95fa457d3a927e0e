using HclEngineWrapper;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

/// <summary>
/// Selects the list entry matching the engine's current border style index.
/// </summary>
internal class CellBorderStyleListUpdater : HclUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    if (HclApp.Instance.Current == null)
      return;
    int styleIndex = 0;
    // The index from property 127 is used as is; the widget must implement ITalretecSelectEditable.
    HclAppModule.HclEngineProxy.GetInstance().GetAppProperty().GetProperty(127, ref styleIndex);
    (widget as ITalretecSelectEditable).SelectedIndex = styleIndex;
  }
}

/*
 * Enables the panel only when some object is selected and UIHelper can supply an objects format
 * set, then passes on to the base update.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class TextBoxPanelUpdater : HclUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    // Requires a current frame and a non-null DocProxy.
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null)
      return;
    HclAppModule.HclDocProxy docProxy = hclFrame.DocProxy;
    if (docProxy == null)
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    bool enable = false;
    if (docProxy.IsObjectSelected((int)HclAppModule.ObjId.Any, false))
    {
      // The set is only checked for being non-null, and it is disposed right away.
      BriraTor.TalretecParameterSet objectsFormatSet = uiHelper.GetObjectsFormatSet();
      if (objectsFormatSet == null)
      {
        enable = false;
      }
      else
      {
        enable = true;
        if (objectsFormatSet != null)
        {
          objectsFormatSet.Dispose();
          objectsFormatSet = null;
        }
      }
    }
    widget.IsEnabled = enable;
    // Runs after IsEnabled is set; the early returns above skip this call and leave the widget
    // unchanged.
    base.OnUpdate(widget, flag);
  }
}

/*
 * Reads the rotation angle, format item 16390, into the protected angle field, which subclasses
 * compare after they call this base method.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class TextRotationUpdater : HclCheckableUpdater
{
  protected int angle;

  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null)
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    BriraTor.TalretecParameterSet formatSet = uiHelper.GetFormatInfoSet();
    // On any early return the field keeps its last value, which is 0 on a fresh instance.
    if (formatSet == null)
      return;
    this.angle = formatSet.GetUInt(16390);
    formatSet.Dispose();
  }
}

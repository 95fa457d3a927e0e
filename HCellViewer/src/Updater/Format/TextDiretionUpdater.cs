/*
 * Reads the text direction, format item 16391, into the protected diretion field, which subclasses
 * compare after they call this base method.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class TextDiretionUpdater : HclCheckableUpdater
{
  protected int diretion;

  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null)
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    BriraTor.TalretecParameterSet formatSet = uiHelper.GetFormatInfoSet();
    // With no frame, helper or set, the field keeps its last value, which is 0 on a fresh
    // instance.
    if (formatSet == null)
      return;
    this.diretion = formatSet.GetUInt(16391);
    formatSet.Dispose();
  }
}

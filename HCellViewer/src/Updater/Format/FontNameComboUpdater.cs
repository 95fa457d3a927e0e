/*
 * Shows the current font name in a FontNameCombo and sets its type icon to 6 or 13, depending on
 * what UIHelper.IsSafeFont says about that name.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class FontNameComboUpdater : FontNameSizeComboUpdater
{
  private const int fontImageIndex = 6;

  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    HclFrame hclFrame = HclApp.Instance.Current;
    if (hclFrame == null || !(widget is FontNameCombo fontNameCombo))
      return;
    HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
    if (uiHelper == null)
      return;
    string name = "";
    // While the dropdown is open the text is not overwritten and name stays empty, so the icon is
    // also left alone.
    if (!fontNameCombo.IsDropDownOpen)
    {
      name = uiHelper.GetCurrentFont();
      fontNameCombo.Text = name;
    }
    if (name.Length > 0)
    {
      if (uiHelper.IsSafeFont(name))
        fontNameCombo.SetTypeIcon(fontImageIndex);
      else
        fontNameCombo.SetTypeIcon(13);
    }
    // This is reached only when a frame, a helper and a FontNameCombo are all present, and the
    // combo is then always enabled.
    fontNameCombo.IsEnabled = true;
  }
}

/*
 * Shows the engine's border color, app property 103, in a color picker and copies the same color
 * onto the nearest enclosing ColorButton, if there is one.
 */
using Hcl.Define;
using HclEngineWrapper;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class CellBorderColorListUpdater : HclUpdater
{
  protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
  {
    // Starts at 0 and is passed by ref to the property read, which happens before the widget type
    // is checked.
    uint borderColor = 0;
    HclAppModule.HclEngineProxy.GetInstance().GetAppProperty().GetProperty(103, ref borderColor);
    if (!(widget is Talretec.Controls.Widgets.ColorPicker colorPicker))
      return;
    // The value 0xDFFFFFFF maps to a null color, and that null is then also copied to the parent
    // button.
    if (borderColor == 3758096383U /*0xDFFFFFFF*/)
      colorPicker.CurrentColor = null;
    else
      colorPicker.CurrentColor = new ColorInfo(HclUtil.IntToColor(borderColor));
    ColorButton parentColorButton = this.GetParentColorButton(widget);
    if (parentColorButton == null)
      return;
    parentColorButton.ColorInfo = colorPicker.CurrentColor;
  }

  /// <summary>
  /// Walks up the Parent chain and returns the closest ColorButton ancestor, or null once the chain
  /// ends without one; being virtual, subclasses can replace the lookup.
  /// </summary>
  protected virtual ColorButton GetParentColorButton(Talretec.Controls.Widgets.Widget widget)
  {
    for (ITalretecView talretecView = widget.Parent; talretecView != null; talretecView = talretecView.Parent)
    {
      if (talretecView is ColorButton)
        return talretecView as ColorButton;
    }
    return null;
  }
}

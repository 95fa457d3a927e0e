/*
 * Configures HclColorPickerUpdater with parameter type 28; everything else is inherited from it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class TextColorUpdater : HclColorPickerUpdater
{
  public TextColorUpdater()
    : base((HclAppModule.ParameterType) 28)
  {
  }
}

/*
 * Configures HclColorPickerUpdater with parameter type 9; everything else is inherited from it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class CellHatchColorListUpdater : HclColorPickerUpdater
{
  public CellHatchColorListUpdater()
    : base((HclAppModule.ParameterType) 9)
  {
  }
}

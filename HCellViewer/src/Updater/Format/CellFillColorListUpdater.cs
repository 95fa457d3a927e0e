/*
 * Configures HclColorPickerUpdater with parameter type 2; everything else is inherited from it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class CellFillColorListUpdater : HclColorPickerUpdater
{
  public CellFillColorListUpdater()
    : base((HclAppModule.ParameterType) 2)
  {
  }
}

/*
 * Passes 107 to HclColorButtonUpdater and adds no other behavior of its own.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class CellHatchColorUpdater : HclColorButtonUpdater
{
  public CellHatchColorUpdater()
    : base(107U /*0x6B*/)
  {
  }
}

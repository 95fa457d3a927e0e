/*
 * Passes 101 to HclColorButtonUpdater and adds no other behavior of its own.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class CellFillColorUpdater : HclColorButtonUpdater
{
  public CellFillColorUpdater()
    : base(101U /*0x65*/)
  {
  }
}

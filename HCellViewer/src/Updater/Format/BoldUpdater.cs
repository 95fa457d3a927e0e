/*
 * Adds no members; all behavior is inherited from HclActionUpdater unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class BoldUpdater : HclActionUpdater
{
}

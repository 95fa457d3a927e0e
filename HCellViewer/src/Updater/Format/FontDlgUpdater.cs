/*
 * Adds no members; all behavior is inherited from ShowCellFormatDlgUpdater unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class FontDlgUpdater : ShowCellFormatDlgUpdater
{
}

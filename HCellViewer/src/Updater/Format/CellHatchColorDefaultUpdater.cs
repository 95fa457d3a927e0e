/*
 * Declares nothing of its own; HclCheckableUpdater supplies all of its behavior.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;

namespace Hcl.Updater.Format;

internal class CellHatchColorDefaultUpdater : HclCheckableUpdater
{
}

/*
 * Declares nothing of its own; HclUpdater supplies all of its behavior.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hcl.Updater.Format;

internal class ConditionFormatStessDuplicateDlgUpdater : HclUpdater
{
}

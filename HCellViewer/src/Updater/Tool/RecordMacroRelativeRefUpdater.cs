/*
 * Declares a checkable updater that inherits HclCheckableUpdater unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    internal class RecordMacroRelativeRefUpdater : HclCheckableUpdater
    {
    }
}

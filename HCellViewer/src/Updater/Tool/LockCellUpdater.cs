/*
 * Declares a checkable updater with no overrides.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    internal class LockCellUpdater : HclCheckableUpdater
    {
    }
}

/*
 * Declares three DocAuth dialog updaters, each inheriting HclUpdater with no overrides.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    internal class DocAuthRegisterDlgUpdater : HclUpdater
    {
    }

    internal class DocAuthUpdateDlgUpdater : HclUpdater
    {
    }

    internal class DocAuthHistoryDlgUpdater : HclUpdater
    {
    }
}

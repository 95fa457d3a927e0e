/*
 * Declares an updater that adds nothing to HclUpdater.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    class AllowEditRangesDlgUpdater : HclUpdater
    {
    }
}

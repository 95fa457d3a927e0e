/*
 * Declares an updater that overrides nothing, so HclUpdater's behaviour applies unchanged.
 */
using Talretec.Controls.Widgets;


namespace Hcl.Updater.Data
{
    class PivotLayoutTableUpdater : HclUpdater
    {
    }
}

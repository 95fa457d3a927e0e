/*
 * Declares an updater that overrides nothing, so HclUpdater's behaviour applies unchanged.
 */
using HclAppModule;

namespace Hcl.Updater.Data
{
    class DataSortDlgUpdater : HclUpdater
    {
    }
}

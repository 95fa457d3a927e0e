/*
 * An updater with no overrides, so all its behaviour comes from HclUpdater.
 */
namespace Hcl.Updater.Edit
{
    class InsertRowNextUpdater : HclUpdater
    {
    }
}

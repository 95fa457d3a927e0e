/*
 * A checkable updater with no overrides; HclCheckableUpdater supplies all its behaviour.
 */
namespace Hcl.Updater.Edit
{
    class CopyPropertyUpdater : HclCheckableUpdater
    {
    }
}

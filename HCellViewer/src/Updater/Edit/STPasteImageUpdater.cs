/*
 * An action updater with no overrides; HclActionUpdater supplies all its behaviour.
 */
namespace Hcl.Updater.Edit
{

    class STPasteImageUpdater : HclActionUpdater
    {
    }
}

/*
 * Adds no behaviour, so the base HclUpdater defaults apply to adding catalog items.
 */
using Talretec.Controls.Widgets;

namespace Hcl.Updater.UserCatalog
{
    class AddUsertCatalogItemUpdater : HclUpdater
    {
        public AddUsertCatalogItemUpdater()
        {
        }
    }

}

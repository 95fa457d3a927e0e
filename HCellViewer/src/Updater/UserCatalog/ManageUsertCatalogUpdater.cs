/*
 * Enables catalog management only when a current frame has finished loading and its layout manager
 * shows the base layout.
 */
using Talretec.Controls.Widgets;
using Hcl.Define;

namespace Hcl.Updater.UserCatalog
{
    class ManageUsertCatalogUpdater: HclUpdater
    {
        #region override OnIsEnabled
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if(frame.FrameLoaded == false)
            {
                return false;
            }

            if (frame.LayoutManager == null)
            {
                return false;
            }

            // Any other active layout type disables management even for a loaded frame.
            if (frame.LayoutManager.GetActiveLayoutType() != HclDef.FrameLayout.TYPE_BASE)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}

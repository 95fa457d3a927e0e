/*
 * Prepares the default parameters for adding an item to the user catalog. It first runs the
 * UserCatalogWorkspace actor, then finds the IDC_UserCatalogLinear panel. Each expander's open
 * state is recorded in the catalog proxy under the panel's hash code, with the expander holding
 * the IDC_UserCatalog list forced open. The filled set names group 0, an item position equal to
 * catalog 0's current item count, the panel hash and the localized catalog title.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Hcl;

using BriraTor;

using HclAppModule;

using Talretec.Controls.Panels;

namespace Hcl.Actor.UserCatalog
{
    internal class AddUsertCatalogItemActor : HclParamActor
    {

        protected override bool OnGetDefault(TalretecParameterSet set)
		{
			if (set == null)
				return false;

			HclFrame frame = HclApp.Instance.Current as HclFrame;
			if (frame == null)
				return false;

			if (frame.GetUIHelper() == null)
				return false;
			HclApp.ActorManager.Run("UserCatalogWorkspace", null);


			Linear linear = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
			if (linear == null)
				return false;
			// The hash code tags which panel the stored open states belong to; the same value goes
			// into 28675 below.
			HclWSUserCatalogProxy.GetInstance().SetUserHashCode(linear.GetHashCode());
            for (int i = 0; i < linear.Children.Count; i++)
            {
                Expander expander = linear.GetAt(i) as Expander;
                if (expander != null)
                {
                    List list = expander.Child as List;

                    // The expander holding the catalog list is recorded as open whatever its
                    // current state, so a collapsed IDC_UserCatalog list is stored as expanded.
                    if (list != null && list.Id != null && list.Id == "IDC_UserCatalog")
                    {
                        HclWSUserCatalogProxy.GetInstance().SetUserCatalogOpenStatus((uint)i, true);
                    }
                    else
                    {
                        HclWSUserCatalogProxy.GetInstance().SetUserCatalogOpenStatus((uint)i, expander.IsExpand);
                    }
                }
            }
            
            TalretecParameterSet innerparamSet = new TalretecParameterSet(2150);
			innerparamSet.SetUInt(28672, 9, 0);
			// Using the current count as the item index points one past the last item; for
			// example, five existing items give index 5.
			innerparamSet .SetUInt(28673, 9, (int)HclWSUserCatalogProxy.GetInstance().GetUserCatalogItemCount(0));
			set.SetItemSet(28674, innerparamSet);
			set.SetUInt(28675, 8, linear.GetHashCode());
			set.SetString(28672, HclApp.StringManager.GetString("IDS_UserCatalog", ContainerType.None, false));

            // Requests a framework update with argument 1 after the proxy state has changed.
            HclApp.Framework.Update(1);

            return true;
		}
    }
}

/*
 * Removes the selected user-catalog item. The list comes from the second entry of the run's added
 * data, its ExecuteIndex gives the item, and the group is fixed at 0. Before executing, every
 * expander's open state is stored in the catalog proxy under the panel's hash, and the parameter
 * set is tagged with that same hash. The action id comes from OnGetActionId, and the run reports
 * true once it gets that far, even when no action executes.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Hcl;

using BriraTor;
using HclAppModule;

using Talretec.Controls.Panels;

namespace Hcl.Actor.UserCatalog
{
    internal class RemoveUsertCatalogItemActor : HclSelectEditableActor
    {

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current as HclFrame;

            if (frame == null)
                return false;

            List senderList = null;
            senderList = args.AddedDatas[1] as List;
            if (senderList == null)
                return false;

            Linear linear = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
            if (linear == null)
                return false;

            // An ExecuteIndex of -1 makes OnGetParameterSet return null, so any action then runs
            // without parameters.
            int itemIndex = senderList.ExecuteIndex;

            int group = 0;
            TalretecParameterSet paramSet = OnGetParameterSet(group, itemIndex);

            HclWSUserCatalogProxy.GetInstance().SetUserHashCode(linear.GetHashCode());
            for (int i = 0; i < linear.Children.Count; i++)
            {
                Expander expander = linear.GetAt(i) as Expander;
                if (expander != null)
                {
                    HclWSUserCatalogProxy.GetInstance().SetUserCatalogOpenStatus((uint)i, expander.IsExpand);
                }
            }

            int actionId = OnGetActionId(group, itemIndex);

            if (paramSet != null)
                paramSet.SetUInt(28675, 8, linear.GetHashCode());

            // An action id of -1 skips execution but the run still returns true.
            if (actionId != -1)
            {
                if (paramSet == null)
                    frame.ExecuteAction(actionId);
                else
                    frame.ExecuteSetAction(actionId, paramSet);
            }

            if (paramSet != null)
            {
                paramSet.Dispose();
                paramSet = null;
            }

            return true;
        }

        /// <summary>
        /// Builds a set of this actor's SetId holding the group under 28672 and the item under
        /// 28673, or returns null when no item is selected.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
                return null;

            TalretecParameterSet paramSet = new TalretecParameterSet(SetId);
            paramSet .SetUInt(28672, 9, groupIndex);
			paramSet.SetUInt(28673, 9, itemIndex);
            return paramSet;
        }
    }
}

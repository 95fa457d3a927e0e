/*
 * The default set for renaming holds an inner 2150 set pointing at group 0, item 0 under 28674,
 * plus the localized catalog title under 28672.
 */
using Talretec.Controls;

using Hcl;

using BriraTor;

namespace Hcl.Actor.UserCatalog
{
    internal class RenameUsertCatalogItemActor : HclParamActor
    {

        protected override bool OnGetDefault(TalretecParameterSet set)
        {
			if (set == null)
				return false;
			TalretecParameterSet set1 = new TalretecParameterSet(2150);
			set1.SetUInt(28672, 9, 0);
			set1.SetUInt(28673, 9, 0);
			set.SetItemSet(28674, set1);
			set.SetString(28672, HclApp.StringManager.GetString("IDS_UserCatalog", ContainerType.None, false));
			return true;
        }
    }
}

/*
 * Drives the user-catalog list through the inherited select-editable flow. Group indices come from
 * the list id. The parameter set nests group and item in a 2150 set under 28674, with the panel
 * hash under 28675, and action 47780 runs for any valid pair.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;


using Hcl;

using BriraTor;

namespace Hcl.Actor.UserCatalog
{
	internal class UserCatalogListActor : HclSelectEditableActor
	{
		/// <summary>
		/// Holds the command type of the latest run, starting at raw value 1.
		/// </summary>
		CommandType commandType = (CommandType)1;

		protected override bool OnRun(RunEventArgs args)
		{
			// A null argument returns false before the stored command type changes.
			if (args == null)
				return false;
			commandType = args.CommandType;

			return base.OnRun(args);
		}

		protected override int OnGetGroupIndex(string id)
		{
			// id 에 해당되는 Group Id를 리턴하면 된다.
			int index = 0;

			// Any other id must be a numeric string, e.g. "3" gives group 3; Convert.ToInt32
			// throws FormatException for text such as "abc" and returns 0 for null.
			if (id != "IDC_UserCatalog")
			{
				index = System.Convert.ToInt32(id);
			}

			return index;
		}

		protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			if (itemIndex == -1)
				return null;

			// Without the panel no parameter set is built, even for a valid item.
			Linear linear = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
			if (linear == null)
				return null;

			TalretecParameterSet paramSet = new TalretecParameterSet(SetId);
			TalretecParameterSet innerparamSet = new TalretecParameterSet(2150);

			innerparamSet.SetUInt(28672, 9, groupIndex);
			innerparamSet.SetUInt(28673, 9, itemIndex);

			paramSet.SetItemSet(28674, innerparamSet);
			paramSet.SetUInt(28675, 8, linear.GetHashCode());

			return paramSet;
		}

		protected override int OnGetActionId(int groupIndex, int itemIndex)
		{
			// Either index at -1 means no action.
			if (groupIndex == -1 || itemIndex == -1)
				return -1;

			return 47780;
		}

	}
}

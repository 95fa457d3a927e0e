/*
 * Packs only the item index, under 28672, into a set of this actor's SetId. The group index is not
 * stored, and null is returned only when both indices are -1.
 */
using Talretec.Controls;
using BriraTor;
using Talretec.Controls.Widgets;

using Hcl;
namespace Hcl.Actor.Insert
{
	internal class InsertEquationListActor : HclSelectEditableActor
	{
		protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			if (groupIndex == -1 && itemIndex == -1)
				return null;

			TalretecParameterSet paramSet = new TalretecParameterSet(SetId);
			paramSet.SetUInt(28672, 8, itemIndex);
			return paramSet;
		}
	}
}

/*
 * Turns a chart button id into one of six group indices. It packs the chosen group and item into a
 * parameter set of id 2150 for the inherited select-editable flow.
 */
using Talretec.Controls;
using BriraTor;
using Talretec.Controls.Widgets;

using Hcl;
namespace Hcl.Actor.Insert
{
	internal class InsertChartListActor : HclSelectEditableActor
	{
		protected override int OnGetGroupIndex(string id)
		{
			switch (id)
			{
				// Chart
				case "IDC_HorizBarChart":		return 0;
				case "IDC_VertBarChart":		return 1;
				case "IDC_LineChart":			return 2;
				case "IDC_PieChart":			return 3;
				case "IDC_ScatterChart":		return 4;
				case "IDC_EtcChart":			return 5;
			}
			// Any id not listed above yields -1.
			return -1;
		}

		protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			// Only a missing item selects nothing; a group of -1 is still written into the set.
			if (itemIndex == -1)
				return null;

			TalretecParameterSet paramSet = new TalretecParameterSet(2150);
			paramSet.SetUInt(28672, 9, groupIndex);
			paramSet.SetUInt(28673, 9, itemIndex);
			return paramSet;
		}
	}
}

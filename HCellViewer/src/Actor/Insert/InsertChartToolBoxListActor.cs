/*
 * Lets toolbox chart buttons share the parent's six groups, with several button ids mapping to
 * each group. Each button's item index is shifted by that button's start offset, so it points into
 * the group's full list of chart subtypes. The parameter set itself is still built by the
 * inherited OnGetParameterSet.
 */
using Talretec.Controls;
using BriraTor;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Insert
{
	internal class InsertChartToolBoxListActor : InsertChartListActor
	{
		protected override int OnGetGroupIndex(string id)
		{
			switch (id)
			{
				case "IDC_2DHorizBar":
				case "IDC_3DHorizBar":
				case "IDC_CylinderBar":
				case "IDC_ConBar":
				case "IDC_PyramidBar":			return 0;

				case "IDC_2DVertBar":
				case "IDC_3DVertBar":
				case "IDC_CylinderCol":
				case "IDC_ConCol":
				case "IDC_PyramidCol":			return 1;

				case "IDC_2DLine":
				case "IDC_3DLine":
				case "IDC_2DArea":
				case "IDC_3DArea":				return 2;

				case "IDC_2DPie":
				case "IDC_3DPie":
				case "IDC_3DDoughnut":			return 3;

				case "IDC_Scatter":
				case "IDC_Bubble":				return 4;

				case "IDC_Stock":
				case "IDC_Rader":
				case "IDC_Surface":				return 5;
			}
			return -1;
		}

		/// <summary>
		/// Adds the offset for the pressed button. For example, item 2 under IDC_CylinderCol
		/// becomes 7 + 2 = 9 within group 1.
		/// </summary>
		protected override void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex)
		{
			itemIndex += chartSatartIndex(id);
		}
		/// <summary>
		/// Each offset is the first position of that button's subtypes within its group's list, and
		/// an id not listed gives -1.
		/// </summary>
		static int chartSatartIndex(string id)
		{
			switch (id)
			{
				case "IDC_2DHorizBar":			return 0;
				case "IDC_3DHorizBar":			return 3;
				case "IDC_CylinderBar":			return 6;
				case "IDC_ConBar":				return 9;
				case "IDC_PyramidBar":			return 12;

				case "IDC_2DVertBar":			return 0;
				case "IDC_3DVertBar":			return 3;
				case "IDC_CylinderCol":			return 7;
				case "IDC_ConCol":				return 11;
				case "IDC_PyramidCol":			return 15;

				case "IDC_2DLine":				return 0;
				case "IDC_3DLine":				return 6;
				case "IDC_2DArea":				return 7;
				case "IDC_3DArea":				return 10;

				case "IDC_2DPie":				return 0;
				case "IDC_3DPie":				return 4;
				case "IDC_3DDoughnut":			return 6;

				case "IDC_Scatter":				return 0;
				case "IDC_Bubble":				return 5;

				case "IDC_Stock":				return 0;
				case "IDC_Rader":				return 4;
				case "IDC_Surface":				return 7;
			}
			return -1;
		}

	}
}

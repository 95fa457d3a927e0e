/*
 * Texture list for chart markers that builds its own parameter set for each pick instead of taking
 * the base one.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using HclAppModule;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 차트-표식-표식채우기-질감(목록)
	/// </summary>
	class MarkerFillTextureListActor : FillTextureListActor
	{
		protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			// Returns a fresh set whose one value is the picked item index.
			TalretecParameterSet set = new TalretecParameterSet(0x00000866);
			set.SetUInt(0x7001, 9, itemIndex);
			
			return set;
		}
	}
}

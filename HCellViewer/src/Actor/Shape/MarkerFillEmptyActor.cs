/*
 * Writes an empty brush type into a parameter set for the actor's set id and runs the actor's
 * action with it on the current frame, disposing the set before returning the result.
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
	/// 표식- 채우기색- 채우기 없음
	/// </summary>
	class MarkerFillEmptyActor : HclFrameActor
	{
		/// <summary>
		/// When true, the empty brush type goes into a nested item set instead of the top-level
		/// set.
		/// </summary>
		protected bool isOutline = false;

		protected override bool OnRun(RunEventArgs args)
		{
			if( args==null )
				return false;

			HclFrame frame = HclApp.Instance.Current;
			if( frame==null )
				return false;

			TalretecParameterSet param = new TalretecParameterSet(SetId);

			if( isOutline )
			{
				TalretecParameterSet set = new TalretecParameterSet(40971);
				set.SetUInt((int)PropertyID.TRANS_ARTTYPE, 6, (uint)BrushType.BRUSH_TYPE_EMPTY);
				// The inner set is disposed as soon as it has been attached to the outer set.
				param.SetItemSet(40971, set);
				set.Dispose();
				set = null;
			}
			else
				param.SetUInt((int)PropertyID.TRANS_ARTTYPE, 6, (uint)BrushType.BRUSH_TYPE_EMPTY);

			bool returnval = frame.ExecuteSetAction(ActionId, param);
			param.Dispose();
			param = null;

			return returnval;
		}
	}
}

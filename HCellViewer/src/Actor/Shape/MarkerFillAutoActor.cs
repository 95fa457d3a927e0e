/*
 * Builds a one-value parameter set for the actor's set id, runs the actor's action with it on the
 * current frame, then disposes the set and returns the action's result.
 */
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using Talretec.Controls;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 표식-채우기-자동
	/// </summary>
	class MarkerFillAutoActor : HclFrameActor
	{
		/// <summary>
		/// Picks which of two property ids receives the value 1; MarkerLineAutoActor sets it true,
		/// this class leaves it false.
		/// </summary>
		protected bool isPen = false;

		protected override bool OnRun(RunEventArgs args)
		{
			if( args==null )
				return false;

			HclFrame frame = HclApp.Instance.Current;
			if( frame==null )
				return false;

			TalretecParameterSet set = new TalretecParameterSet(SetId);
			if( isPen==true )
				set.SetUInt(40964, 6, 1);
			else
				set.SetUInt(40963, 6, 1);

			bool result = frame.ExecuteSetAction(ActionId, set);
            set.Dispose();
            set = null;
            return result;
		}

	}

}

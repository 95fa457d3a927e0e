/*
 * Same pattern as the chart fill actor: runs this actor's action id on the current frame without
 * parameters, or returns false if nothing to run on.
 */
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using Talretec.Controls;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 차트-선-자동
	/// </summary>
	class ChartLineAutoActor : HclFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			if( args==null )
				return false;

			HclFrame frame = HclApp.Instance.Current;
			if( frame==null )
				return false;

			return frame.ExecuteSetAction(ActionId, null);
		}

	}


}

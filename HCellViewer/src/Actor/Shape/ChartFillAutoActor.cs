/*
 * Runs this actor's own action id on the current frame with no parameter set, returning false when
 * args or the current frame is missing.
 */
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using Talretec.Controls;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 차트-채우기-자동
	/// </summary>
	class ChartFillAutoActor : HclFrameActor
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

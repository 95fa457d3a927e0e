/*
 * Reuses MarkerFillAutoActor with isPen set, so the other of its two property ids receives 1.
 */
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using Talretec.Controls;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 차트-표식-윤곽선-자동
	/// </summary>
	class MarkerLineAutoActor : MarkerFillAutoActor
	{
		public MarkerLineAutoActor()
		{
			isPen = true;
		}
	}

}

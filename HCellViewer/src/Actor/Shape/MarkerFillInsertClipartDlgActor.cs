/*
 * Marker clip-art fill actor, identical in behaviour to FillInsertClipartDlgActor.
 */
using Hcl;
using Hcl.Actor.Office;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 차트-표식-표식채우기-클립아트
	/// </summary>
	class MarkerFillInsertClipartDlgActor : FillInsertClipartDlgActor
	{
		public MarkerFillInsertClipartDlgActor()
		{
		}
	}
}

/*
 * Turns the angle entered for a marker's gradient into a parameter set that also switches the
 * brush type to gradient.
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
	/// 그래프- 표식채우기- 그러데이션별각도설정
	/// </summary>
	class MarkerGradientBrushAngleActor : GradientBrushAngleActor
	{

		protected override TalretecParameterSet OnGetParameterSet(double value)
		{	// gradient
			TalretecParameterSet set = new TalretecParameterSet(SetId);

			// The angle, e.g. 45.0 becoming 45f, is held in a nested linear set attached under
			// TRANS_LINEAR.
			TalretecParameterSet angle_set = new TalretecParameterSet((int)HccParameterSet.ID.Linear);
			angle_set.SetFloat(PropertyID.TRANS_ANGLE, 10, (float)value);
			set.SetItemSet((int)PropertyID.TRANS_LINEAR, angle_set);

			set.SetUInt((int)PropertyID.TRANS_ARTTYPE, 6, (uint)BrushType.BRUSH_TYPE_GRADIENT );
			// The nested set is disposed once attached; the caller receives only the outer set.
			angle_set.Dispose();
			angle_set = null;
			return set;
		}

	}
}

/*
 * Marker gradient preset list whose behaviour all comes from HclSelectEditableActor; its
 * constructor does nothing.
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
	/// 채우기색- 그라데이션 채우기색 지정
	/// </summary>
	class MarkerGradientPresetListActor : HclSelectEditableActor
	{
		public MarkerGradientPresetListActor()
		{
		}

	}





}

using Hcl;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HclAppModule;
using BriraTor;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/***************************************************************************
	 * [단위 Actor 객체] 워크스페이스[네온]색 선택 파레트를 출력하는 Actor
	 **************************************************************************/
	class ShapeGlowColorListActor : ColorPickerActor
	{
		/// <summary>
		/// Same pattern as the shadow colour list, but it flags the glow zone instead.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			// 팔레트 또는 MRU/테마 색 선택 시 매크로 기록
			FrameWindow frame = HclDlgApp.FrameManager.CurrentFrame;
			if (frame != null
				&& HclApp.Instance.Current.DocProxy.IsMacroRecord())
			{
				frame.WorkspaceManager.GlowEffectZoneModified = true;
			}

			return base.OnRun(args);
		}
		public ShapeGlowColorListActor() : base(HclAppProperty.Key.BRUSH_COLOR)
		{
		}
	}
}

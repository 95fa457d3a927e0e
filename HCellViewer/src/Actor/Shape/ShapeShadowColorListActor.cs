/*
 * Shows the shadow colour palette through the ColorPickerActor base, bound to the BRUSH_COLOR key.
 * Before each run, if the document is recording a macro, it flags the current frame's shadow zone
 * as modified, then defers to the base run.
 */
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
	 * [단위 Actor 객체] 워크스페이스[그림자 효과]색 선택 파레트를 출력하는 Actor
	 **************************************************************************/
	class ShapeShadowColorListActor : ColorPickerActor
	{
		public ShapeShadowColorListActor() : base(HclAppProperty.Key.BRUSH_COLOR)
		{
		}
		protected override bool OnRun(RunEventArgs args)
		{
			FrameWindow frame = HclDlgApp.FrameManager.CurrentFrame;
			if (frame != null
				&& HclApp.Instance.Current.DocProxy.IsMacroRecord())
			{
				frame.WorkspaceManager.ShadowZoneModified = true;
			}

			return base.OnRun(args);
		}
	}
}

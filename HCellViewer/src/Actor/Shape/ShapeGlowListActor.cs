/*
 * Glow selector that runs the inherited selection and, while a macro is being recorded, marks the
 * glow effect zone as modified on the current frame window.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;
    using HclAppModule;
    using BriraTor;
    using Talretec.Foundation.Interface;
    using Talretec.Controls.Views;

    /// <summary>
    /// 도형 효과 네온 실렉터
    /// </summary>
    internal class ShapeGlowListActor : HclSelectEditableActor
    {
        public ShapeGlowListActor()
        {
            ParameterType = ParameterType.ShapeGlowList;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            bool res = base.OnRun(args);
            // The flag is set even when the base run returned false, and the base result is
            // returned unchanged either way.
            if (DocProxy.IsMacroRecord())
            {
                FrameWindow currentFrameWindow = HclDlgApp.FrameManager.CurrentFrame;
                if (currentFrameWindow != null)
                {
                    currentFrameWindow.WorkspaceManager.GlowEffectZoneModified = true;
                }
            }
            return res;
        }
    }
}

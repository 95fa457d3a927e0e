/*
 * Edits the transparency of a shape's reflection. OnRun sets the reflection-zone modified flag on
 * the current frame window only during macro recording, then defers to the base run. The returned
 * set is a bare reflection-window set holding the alpha.
 */
namespace Hcl.Actor.Shape
{
    class ShapeReflectionTransparencyActor : Hcl.Actor.HclNumberEditableActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Talretec.Controls.Views.FrameWindow frameWindow =
                    Hcl.HclDlgApp.FrameManager.CurrentFrame;

            if (null != frameWindow)
            {
                if (Hcl.HclApp.Instance.Current.DocProxy.IsMacroRecord())
                {
                    frameWindow.WorkspaceManager.ReflectionZoneModified = true;
                }
            }

            return base.OnRun(args);
        }

        protected override BriraTor.TalretecParameterSet OnGetParameterSet(double value)
        {
            BriraTor.TalretecParameterSet effectset = new BriraTor.TalretecParameterSet((int)HclAppModule.WindowType.EffectReflectionWindow);
            // The value is divided by 100 and tagged as an amount, so an entry of 25 becomes
            // 0.25f.
            effectset.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_WINDOW_EFFECT_REFLECTION_ALPHA, (int)HclAppModule.DVAL_TYPE.Amount, System.Convert.ToSingle(value / 100));
            
            
            return effectset;
        }
    }
}

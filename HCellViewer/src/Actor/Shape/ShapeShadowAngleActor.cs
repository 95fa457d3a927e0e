/*
 * Edits the angle of a shape's outer shadow. OnGetParameterSet starts from the shadow defaults,
 * merges in the frame's current outer-shadow effect set when the UI helper has one, and then
 * writes the edited angle unscaled. A missing frame, UI helper or defaults set yields null. OnRun
 * marks the shadow zone modified on the current frame window while a macro is being recorded, then
 * defers to the base run.
 */
namespace Hcl.Actor.Shape
{
    class ShapeShadowAngleActor : Hcl.Actor.HclNumberEditableActor
    {
        protected virtual HclAppModule.ParameterType GetParameterType()
        {
            return HclAppModule.ParameterType.ShadowOuterParameter;
        }

        protected override BriraTor.TalretecParameterSet OnGetParameterSet(double value)
        {
            HclFrame frame = HclApp.Instance.Current;
            if ( null == frame )
            {
                return null;
            }
            HclAppModule.UIHelper uihelper = frame.GetUIHelper();
            if (null == uihelper)
            {
                return null;
            }

            BriraTor.TalretecParameterSet specialset = ShadowDefaultData.GetSet();
            if ( null == specialset )
            {
                return null;
            }

            BriraTor.TalretecParameterSet effectset = uihelper.GetEffectSet(HclAppModule.ParameterType.ShadowOuterParameter);
            if ( null != effectset )
            {
                specialset.Merge(effectset );
            }

            // The angle is written after the merge, so the edited value is the last one set on the
            // combined set.
            specialset.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_RULE_EFSP_SHADOW_ANGLE, (int)HclAppModule.DVAL_TYPE.Angle, System.Convert.ToSingle(value));

            return specialset;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Talretec.Controls.Views.FrameWindow frameWindow =
                    Hcl.HclDlgApp.FrameManager.CurrentFrame;

            if (null != frameWindow)
            {
                if (Hcl.HclApp.Instance.Current.DocProxy.IsMacroRecord())
                {
                    frameWindow.WorkspaceManager.ShadowZoneModified = true;
                }
            }

            return base.OnRun(args);
        }
    }
}

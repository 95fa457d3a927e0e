/*
 * Edits the size of a shape's outer shadow by scaling it equally on both axes. OnRun marks the
 * shadow zone modified on the current frame window during macro recording, then defers to the base
 * run. OnGetParameterSet starts from the shadow defaults, merges the frame's current outer-shadow
 * effect set if the UI helper has one, and writes the scale. A missing frame, UI helper or
 * defaults set gives null.
 */
namespace Hcl.Actor.Shape
{
    class ShapeShadowSizeActor : Hcl.Actor.HclNumberEditableActor
    {
        protected virtual HclAppModule.ParameterType GetParameterType()
        {
            return HclAppModule.ParameterType.ShadowOuterParameter;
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

        protected override BriraTor.TalretecParameterSet OnGetParameterSet(double value)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame)
            {
                return null;
            }
            HclAppModule.UIHelper uihelper = frame.GetUIHelper();
            if (null == uihelper)
            {
                return null;
            }

            BriraTor.TalretecParameterSet specialset = ShadowDefaultData.GetSet();
            if (null == specialset)
            {
                return null;
            }

            BriraTor.TalretecParameterSet effectset = uihelper.GetEffectSet(HclAppModule.ParameterType.ShadowOuterParameter);
            if (null != effectset)
            {
                specialset.Merge(effectset);
            }

            // The one value drives both X and Y scale and is divided by 100, so 120 sets both to
            // 1.2f.
            specialset.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_RULE_EFSP_SHADOW_SCALEX, (int)HclAppModule.DVAL_TYPE.Percent, System.Convert.ToSingle(value / 100));
            specialset.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_RULE_EFSP_SHADOW_SCALEY, (int)HclAppModule.DVAL_TYPE.Percent, System.Convert.ToSingle(value / 100));

            return specialset;
        }
    }
}

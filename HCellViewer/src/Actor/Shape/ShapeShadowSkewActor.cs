/*
 * Edits the horizontal skew of a shape's outer shadow. The shadow defaults are merged with the
 * frame's current outer-shadow effect set when the UI helper has one, and the skew angle is then
 * written. A missing frame, UI helper or defaults set yields null. This class does not override
 * OnRun, so no zone flag is set here.
 */
namespace Hcl.Actor.Shape
{
    class ShapeShadowSkewActor : Hcl.Actor.HclNumberEditableActor
    {
        protected virtual HclAppModule.ParameterType GetParameterType()
        {
            return HclAppModule.ParameterType.ShadowOuterParameter;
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

            // Only the X skew is written, as an unscaled angle.
            specialset.SetFloat((int)HclAppModule.ParameterFlag.PARAMF_RULE_EFSP_SHADOW_SKEWX, (int)HclAppModule.DVAL_TYPE.Angle, System.Convert.ToSingle(value));

            return specialset;
        }
    }
}

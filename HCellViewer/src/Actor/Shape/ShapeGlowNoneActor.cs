namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 도형 효과 네온 - 네온 없음 버튼 구현부
    /// </summary>
    internal class ShapeGlowNoneActor : HclParamActor
    {
        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            // Records glow as turned off, with all other values at zero.
            DocProxy.RecordSetGlowEffectMacro(true, 0, 0, 0, 0d, 0);
            return base.OnExecute(set);
        }
    }
}

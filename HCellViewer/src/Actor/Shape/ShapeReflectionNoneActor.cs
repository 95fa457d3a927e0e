namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 도형 효과 반사 - 반사 없음 버튼 구현부
    /// </summary>
    internal class ShapeReflectionNoneActor : HclParamActor
    {
        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            // Records reflection as turned off, with all other values at zero.
            DocProxy.RecordSetReflectionMacro(true, 0, 0, 0d, 0d);
            return base.OnExecute(set);
        }
    }
}

namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 도형 효과 그림자 - 그림자 없음 버튼 구현부
    /// </summary>
    internal class ShapeShadowNoneActor : HclParamActor
    {
        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            // Records shadow type -1 for no shadow before the action runs.
            DocProxy.RecordSetShadowTypeMacro(-1);
            return base.OnExecute(set);
        }
    }
}

/*
 * Base for buttons that run a single frame action, with a parameter set that a subclass may
 * supply. OnRun asks OnGetParameterSet for a set: with none it runs ActionId alone, otherwise it
 * runs ActionId with the set and then disposes it. The top and bottom no-bevel buttons both return
 * a set with id 32803, differing only in the item they write, 40968 or 40969, each with value 0.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;

    using HclAppModule;
    using BriraTor;
    using Talretec.Controls;

    // 입체 효과(위쪽/아래쪽) 
    internal class ShapeBevelNoneCommonActor : HclFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            TalretecParameterSet set = OnGetParameterSet();

            bool executed = true;

            if (set == null)
            {
                // The base hook returns null, so this plain path is what an unextended instance
                // takes.
                executed = frame.ExecuteAction(ActionId);
            }
            else
            {
                executed = frame.ExecuteSetAction(ActionId, set);
                // Each run makes its own set, so disposing it here is required; the return value
                // is the action's own result.
                set.Dispose();
                set = null;
            }

            return executed;
        }

        protected virtual TalretecParameterSet OnGetParameterSet()
        {
            return null;
        }


    }

    /// <summary>
    /// 도형 효과 입체 - 위쪽 입체 없음 버튼 구현부
    /// </summary>
    internal class ShapeBevelTopNoneActor : ShapeBevelNoneCommonActor
    {
        protected override TalretecParameterSet OnGetParameterSet()
        {
            TalretecParameterSet paramSet = new TalretecParameterSet(32803);
            paramSet.SetUInt(40968, 6, 0);

            return paramSet;
        }
    }

    /// <summary>
    /// 도형 효과 입체 - 아래쪽 입체 없음 버튼 구현부
    /// </summary>
    internal class ShapeBevelBottomNoneActor : ShapeBevelNoneCommonActor
    {
        protected override TalretecParameterSet OnGetParameterSet()
        {
            TalretecParameterSet paramSet = new TalretecParameterSet(32803);
            paramSet.SetUInt(40969, 6, 0);

            return paramSet;
        }
    }
}

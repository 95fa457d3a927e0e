/*
 * Shows chart parameter item 40961 of the current frame in a numeric widget as a percentage,
 * converted to double. This is the same item number that GapDepthUpdater reads. A missing widget,
 * frame, helper or parameter set ends the update early.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class SeriesOverlapUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.Chart, -1, -1);
            if (paramSet == null)
                return;

            float fValue = 0;
            if (paramSet.ItemExist(40961))
            {
                fValue = paramSet.GetFloat(40961);
                // Example: a stored -0.2 shows as -20. An absent item skips this block and leaves
                // 0.
                fValue *= 100;
            }

            var number = widget as ITalretecNumberEditable;
            if (number != null)
                number.Value = System.Convert.ToDouble(fValue);

            paramSet.Dispose();
            paramSet = null;
        }
    }
}

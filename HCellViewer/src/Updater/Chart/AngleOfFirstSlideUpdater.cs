/*
 * Refreshes a numeric widget from the current frame's chart parameter set. Float item 40964 is
 * written to the widget's Value as stored, with no scaling. If the widget, frame, helper or
 * parameter set is missing, the update ends early and the widget keeps its old value.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class AngleOfFirstSlideUpdater : HclUpdater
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

            // Stays 0 when item 40964 is absent, so the widget then shows zero.
            float fValue = 0;
            if (paramSet.ItemExist(40964))
                fValue = paramSet.GetFloat(40964);

            var number = widget as ITalretecNumberEditable;
            if (number != null)
                number.Value = fValue;

            paramSet.Dispose();
            paramSet = null;
        }
    }
}

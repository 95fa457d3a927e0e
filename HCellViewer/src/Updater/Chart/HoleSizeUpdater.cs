/*
 * Shows chart parameter item 40967 of the current frame in a numeric widget, multiplied by 100.
 * The float is assigned directly to Value. A missing widget, frame, helper or parameter set ends
 * the update early and leaves the widget unchanged.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class HoleSizeUpdater : HclUpdater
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
            if (paramSet.ItemExist(40967))
            {
                fValue = paramSet.GetFloat(40967);
                // Example: a stored 0.5 shows as 50. An absent item skips this block and leaves 0.
                fValue *= 100;
            }

            var number = widget as ITalretecNumberEditable;
            if (number != null)
                number.Value = fValue;

            paramSet.Dispose();
            paramSet = null;
        }
    }
}

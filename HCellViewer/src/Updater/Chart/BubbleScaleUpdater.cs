/*
 * Fills a text widget with chart parameter item 40969 of the current frame. The item is read with
 * GetUInt into an int and written as its decimal string. Early returns leave the widget untouched
 * when the widget, frame, helper or parameter set is missing.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class BubbleScaleUpdater : HclUpdater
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

            // Defaults to 0, so an absent item makes the text read "0"; a stored 25 becomes "25".
            int nValue = 0;
            if (paramSet.ItemExist(40969))
                nValue = paramSet.GetUInt(40969);

            var text = widget as ITalretecTextEditable;
            if (text != null)
                text.Text = nValue.ToString();

            paramSet.Dispose();
            paramSet = null;
        }
    }
}

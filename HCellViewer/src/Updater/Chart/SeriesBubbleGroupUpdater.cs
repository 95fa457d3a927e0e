/*
 * Reads item 40979 from the chart parameter set of the current frame and shows or hides the given
 * widget from it, disposing the set afterwards.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Shows the bubble options group only when series type 40979 is 2, and hides it when the item
    /// is missing.
    /// </summary>
    class SeriesBubbleGroupUpdater : HclUpdater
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

            // A refresh that gets past this check always writes the widget's visibility.
            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.Chart, -1, -1);
            if (paramSet == null)
                return;

            bool IsBubble = false;
            // Type 2 is the only value that shows the group, so for example 40979 = 7 hides it
            // here while the radar group shows.
            if (paramSet.ItemExist(40979) && paramSet.GetInt(40979) == 2)
                IsBubble = true;

            if (IsBubble)
                (widget as Widget).Visibility = AttrType.Visibility.Show;
            else
                (widget as Widget).Visibility = AttrType.Visibility.Hide;

            // The set is released once its one item has been read.
            paramSet.Dispose();
            paramSet = null;
        }
    }
}

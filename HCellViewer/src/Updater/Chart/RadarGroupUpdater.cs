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
    /// Shows the radar options group only when series type 40979 is 7, and hides it when the item
    /// is missing.
    /// </summary>
    class RadarGroupUpdater : HclUpdater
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

            // Once this set is obtained, the widget's visibility is always written, so a refresh
            // never leaves it as it was.
            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.Chart, -1, -1);
            if (paramSet == null)
                return;

            bool IsRadar = false;
            // For example, 40979 = 2 hides this group, while 7 shows it.
            if (paramSet.ItemExist(40979) && paramSet.GetInt(40979) == 7)
                IsRadar = true;

            if (IsRadar)
                (widget as Widget).Visibility = AttrType.Visibility.Show;
            else
                (widget as Widget).Visibility = AttrType.Visibility.Hide;

            // Disposal follows the visibility change because the set is not needed after 40979 is
            // read.
            paramSet.Dispose();
            paramSet = null;
        }
    }
}

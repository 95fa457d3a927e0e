/*
 * Drives a checkable widget from the label-property parameter set of the current frame. Item 40979
 * picks visibility: values 2 and 8 hide the widget, and any other value shows it. Item 40963 equal
 * to 1 sets the check. A checked widget is disabled unless at least one of items 40962, 40964,
 * 40966 or 40961 also equals 1. If item 40979 is missing, the method returns before touching
 * visibility, check or enabled state.
 */
using HclAppModule;
using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Chart
{
    class LabelValueUpdater : HclUpdater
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

            // Widgets that are not checkable are left alone, and this test runs before any
            // parameter set is fetched.
            var checkable = widget as ITalretecCheckable;
            if (checkable == null)
                return;

            TalretecParameterSet paramSet = uiHelper.GetParameterSet(ParameterType.LabelProperty, -1, -1);
            if (paramSet == null)
                return;

            if (!paramSet.ItemExist(40979))
                return;

            int seriesPlotBy = paramSet.GetUInt(40979);
            if (seriesPlotBy == 2 || seriesPlotBy == 8)
            {
                (widget as Widget).Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                (widget as Widget).Visibility = AttrType.Visibility.Show;
            }

            bool fChecked = false;
            if (paramSet.ItemExist(40963) && paramSet.GetUInt(40963) == 1)
                fChecked = true;

            if (fChecked)
            {
                bool fEnable = false;
                if (paramSet.ItemExist(40962) && paramSet.GetUInt(40962) == 1)
                    fEnable = true;
                if (paramSet.ItemExist(40964) && paramSet.GetUInt(40964) == 1)
                    fEnable = true;
                if (paramSet.ItemExist(40966) && paramSet.GetUInt(40966) == 1)
                    fEnable = true;
                if (paramSet.ItemExist(40961) && paramSet.GetUInt(40961) == 1)
                    fEnable = true;

                // Example: with 40963 at 1 and only 40966 also at 1, the box is checked and its
                // enabled state stays as it was.
                if (!fEnable)
                    checkable.IsEnabled = false;
            }

            checkable.IsChecked = fChecked;
            paramSet.Dispose();
            paramSet = null;
        }
    }
}

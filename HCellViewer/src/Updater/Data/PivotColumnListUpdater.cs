/*
 * On each update, removes every item from the widget when it is a PivotList; any other widget is
 * left untouched.
 */
using Hcl.Widgets;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    class PivotColumnListUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            PivotList pivotList = widget as PivotList;
            if (pivotList == null)
            {
                return;
            }

            pivotList.RemoveAllItem();
        }
    }
}

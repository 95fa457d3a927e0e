/*
 * Disables the widget when the pivot layout manager reports the current item's line type as row.
 * Of the four values GetCurrentItemInfo fills in, only the line type is consulted. The widget is
 * never re-enabled here.
 */
using HclAppModule;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    class PivotMoveRowUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            CHclPivotLayoutMgrProxy pivotMgr = HclApp.Instance.Current.DocProxy.GetPivotLayoutManager();

            int currentAreaType = -1;
            int currentLineType = -1;
            int currentDataFunc = -1;
            int currentPage = -1;

            pivotMgr.GetCurrentItemInfo(ref currentAreaType, ref currentLineType, ref currentDataFunc, ref currentPage);

            if (currentLineType == (int)ELineType.eLineType_Row)
            {
                widget.IsEnabled = false;
            }
        }
    }
}

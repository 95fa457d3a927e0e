/*
 * Reads the pivot layout manager's current item info and disables the widget when the current item
 * is in the row or column area and its page value equals Define.FUNC_INDEX. The widget is only
 * ever set to disabled here and is never re-enabled.
 */
using HclAppModule;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    class PivotFieldPropertyDlgUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            CHclPivotLayoutMgrProxy pivotMgr = HclApp.Instance.Current.DocProxy.GetPivotLayoutManager();

            int currentAreaType = -1;
            int currentLineType = -1;
            int currentDataFunc = -1;
            int currentPage = -1;

            pivotMgr.GetCurrentItemInfo(ref currentAreaType, ref currentLineType, ref currentDataFunc, ref currentPage);

            // The row and column branches apply the same FUNC_INDEX test; items in any other area
            // leave the widget as it is.
            if (currentAreaType == (int)EAreaType.eAreaType_Row)
            {
                if (currentPage == Define.FUNC_INDEX)
                {
                    widget.IsEnabled = false;
                }
            }
            else if (currentAreaType == (int)EAreaType.eAreaType_Column)
            {
                if (currentPage == Define.FUNC_INDEX)
                {
                    widget.IsEnabled = false;
                }
            }
        }
    }
}

/*
 * Decides from the pivot layout manager's current item info whether to disable the widget. An item
 * already in the page area is always disabled. An item in the row or column area is disabled only
 * when its page value equals Define.FUNC_INDEX.
 */
using HclAppModule;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    class PivotMovePageUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            CHclPivotLayoutMgrProxy pivotMgr = HclApp.Instance.Current.DocProxy.GetPivotLayoutManager();

            int currentAreaType = -1;
            int currentLineType = -1;
            int currentDataFunc = -1;
            int currentPage = -1;

            pivotMgr.GetCurrentItemInfo(ref currentAreaType, ref currentLineType, ref currentDataFunc, ref currentPage);

            // Collects the result of the three branches so that IsEnabled is written once, and
            // only to false; any other area leaves the widget unchanged.
            bool isDisable = false;
            if (currentAreaType == (int)EAreaType.eAreaType_Page)
            {
                isDisable = true;
            }
            else if (currentAreaType == (int)EAreaType.eAreaType_Row)
            {
                if (currentPage == Define.FUNC_INDEX)
                {
                    isDisable = true;
                }
            }
            else if (currentAreaType == (int)EAreaType.eAreaType_Column)
            {
                if (currentPage == Define.FUNC_INDEX)
                {
                    isDisable = true;
                }
            }

            if (isDisable)
            {
                widget.IsEnabled = false;
            }
        }
    }
}

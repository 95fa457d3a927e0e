/*
 * Disables the widget when the document's selected pivot object is an OLAP pivot table. With no
 * selection or a non-OLAP pivot, IsEnabled is not written at all.
 */
using HclAppModule;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    class PivotFieldFormulaDlgUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            CHclPivotObjProxy pivotObj = HclApp.Instance.Current.DocProxy.GetPivotLayoutManager().GetSelectedPivotObj();

            if (pivotObj != null && pivotObj.IsOLAPPivotTable())
            {
                widget.IsEnabled = false;
            }
        }
    }
}

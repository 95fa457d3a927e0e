/*
 * On each update, rebuilds a PivotTree widget from the document's pivot layout manager. It also
 * holds a handler that turns a tree item's check state into a field change. Checking an item
 * places the matched field inside a manual undo batch, while unchecking clears that field's axis.
 * In both cases the pivot workspace is then refreshed.
 */
using Hcl.Widgets;
using HclAppModule;
using Talretec.Controls.Widgets;
using System;

namespace Hcl.Updater.Data
{
    class PivotSelectedFieldUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            var pivotTree = widget as PivotTree;
            if (pivotTree == null)
            {
                return;
            }

            var pivotMgr = HclApp.Instance.Current.DocProxy.GetPivotLayoutManager();

            pivotTree.InitPivotTree(pivotMgr);
        }

        private void treeViewItem_Commanding(object sender, EventArgs e)
        {
            TreeViewItem current = sender as TreeViewItem;
            if (current == null)
            {
                return;
            }

            var pivotMgr = HclApp.Instance.Current.DocProxy.GetPivotLayoutManager();
            CHclPivotObjProxy pivotObj = pivotMgr.GetSelectedPivotObj();
            if (pivotObj == null)
            {
                return;
            }

            // MatchedFieldInfo takes the tree index by ref and can rewrite it along with
            // refColumn; both values are used after the call.
            int refColumn = 0;
            int column = current.TreeView.GetItemIndex(current);
            pivotObj.MatchedFieldInfo(ref column, ref refColumn);

            if (current.IsChecked.Value)
            {
                // Start and End bracket the source and destination field calls so that they run as
                // one manual undo step.
                pivotMgr.Start((int)EUndoStackType.eUndoStack_Manual);

                pivotMgr.SetSrcPivotField(column, column, -1, -1);
                pivotMgr.SetDstPivotField(-1, refColumn, -1);

                // End receives false while the field list is in delayed update mode, and true
                // otherwise.
                pivotMgr.End(pivotObj.GetPivotFieldList().IsDelayedUpdateMode() ? false : true);

            }
            else
            {
                pivotMgr.ClearFieldAxis(column);
            }
            HclApp.ControlEngine.FrameSite.UpdateWorkspace("IDC_PivotWorkspace");
        }
    }
}

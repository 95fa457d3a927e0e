/*
 * Carries object-list edits from the selection pane to the worksheet selection proxy: selecting
 * tree items selects their shapes, ticking check boxes hides or shows shapes, and editing a
 * caption renames a shape. Each tree item's Tag holds an HclShapeIdData, and its shapeID is the
 * value the proxy calls receive.
 */
using System.Collections.Generic;

using HclAppModule;

using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.ObjectSelection
{
    class SelectObjectListActor : HclFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (HclApp.Instance.Current == null) return false;

            bool processed = false;

            if (args.CommandType == CommandType.Changed) //LastIndex를 변경했을경우
            {
                var treeView = args.Sender as ObjectTreeView;
                if (treeView != null)
                {
                    // The shape ids of all selected items are gathered and sent in one
                    // SetShapeSelect call; entries that are not ObjectTreeViewItem are skipped.
                    var list = new List<uint>();

                    var treeSelectedItems = treeView.SelectedItems;
                    int cnt = treeSelectedItems.Count;

                    for (int i = 0; i < cnt; i++)
                    {
                        var item = treeSelectedItems[i] as ObjectTreeViewItem;
                        if (item != null)
                        {
                            var shapeData = item.Tag as HclShapeIdData;
                            list.Add(shapeData.shapeID);
                        }
                    }

                    HclWSSelectObjectProxy.GetInstance().SetShapeSelect(list, true);

                    processed = true;
                }
            }
            
            else if(args.CommandType == CommandType.Changing) // 개체 클릭을 통한 Check 토글시 전부 체크, 해제
            {
                // A tree-view sender passes its own check state to ToggleAllShapeHidden; an item
                // sender instead toggles its one shape through ToggleVisible, with no state
                // passed.
                var treeView = args.Sender as ObjectTreeView;

                if (treeView != null)
                {
                    HclWSSelectObjectProxy.GetInstance().ToggleAllShapeHidden(treeView.IsChecked.Value);
                    processed = true;
                }
                else // 개체 아이템 클릭을 통한 Check 토글시 개체만 숨김
                {
                    var item = args.Sender as ObjectTreeViewItem;
                    if (item != null)
                    {
                        var shapeData = item.Tag as HclShapeIdData;
                        HclWSSelectObjectProxy.GetInstance().ToggleVisible(shapeData.shapeID);

                        processed = true;
                    }
                }
            }

            else if (args.CommandType == CommandType.Changed2) // 개체 이름 txt box 값 변경
            {
                // Here the sender is a single item, and its current Caption becomes the shape's
                // new name.
                var treeView = args.Sender as ObjectTreeViewItem;
                if (treeView != null)
                {
                    var shapeData = treeView.Tag as HclShapeIdData;
                    HclWSSelectObjectProxy.GetInstance().ChangeShapeName(shapeData.shapeID, treeView.Caption);
                    
                    processed = true;
                }
            }

            // False when the command type is not one of the three handled or the sender is not of
            // the expected type.
            return processed;
        }
    }

    class ToggleSelectionShapeActor : HclFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The result of IsAllShapeHidden is passed unchanged to ToggleAllShapeHidden, and the
            // run always reports success.
            bool result = HclWSSelectObjectProxy.GetInstance().IsAllShapeHidden();
            HclWSSelectObjectProxy.GetInstance().ToggleAllShapeHidden(result);
            return true;
        }
    }

    /// <summary>
    /// Both move actors have empty bodies, so their behaviour comes entirely from HclParamActor.
    /// </summary>
    class SelectionObjectListMoveUPActor : HclParamActor
    {

    }

    class SelectionObjectListMoveDOWNActor : HclParamActor
    {

    }
}

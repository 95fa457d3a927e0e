/*
 * Links the diagram text tree to the shapes it lists. OnRun dispatches on the sender. A TreeView
 * means the selection changed, so the shape index stored in the selected node's parameter set is
 * sent to the frame's select-object action. A TreeViewItem means its caption was edited, so the
 * node's set is marked as a content text change, given the new caption, and sent in a one-element
 * array to this actor's own action. Each path returns false when a frame, node, set or shape index
 * is missing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hcl.Actor.Diagram
{
    /// <summary>
    /// 스마트아트 텍스트창에서 도형 선택한 걸 반영해준다.
    /// </summary>
    internal class DiagramTextActor : HclFrameActor
    {
        #region inner methods

        bool OnSelectionChanged(TreeView treeView)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (treeView == null)
            {
                return false;
            }

            TreeViewItem item = treeView.SelectedItem;
            if (item == null)
            {
                return false;
            }

            TalretecParameterSet set = item.Tag as TalretecParameterSet;
            if (set == null)
            {
                return false;
            }

            // 도형의 인덱스를 가져옵니다.
            if (set.ItemExist((int)HclDefine.ParamId.IDP_TEXT_OBJECT_INDEX) == false)
            {
                return false;
            }

            // 선택된 문자열에 해당하는 도형을 선택합니다.
            string objectIndex = set.GetString((int)HclDefine.ParamId.IDP_TEXT_OBJECT_INDEX);
            // The index is copied from the node's text object key into the object index key of a
            // new set, which is the set the select action receives.
            TalretecParameterSet selectObjectSet = new TalretecParameterSet((int)HclDefine.SetId.SET_RESERVED_32969);
            selectObjectSet.SetString((int)HclDefine.ParamId.IDP_OBJECT_INDEX, objectIndex);

            // 선택 도형 변경
            {
                bool result = frame.ExecuteSetAction((int)HclDefine.ActionId.IDA_EXECUTE_SELECT_OBJECT_PROPERTY_TREE_INDEX, selectObjectSet);

                // The temporary set is disposed right after the action runs, whatever the action
                // returned.
                selectObjectSet.Dispose();
                selectObjectSet = null;

                return result;
            }
        }

        bool OnTextChanged(TreeViewItem item)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (item == null)
            {
                return false;
            }

            // 노드로 부터 값들을 획득.
            TalretecParameterSet set = item.Tag as TalretecParameterSet;
            if (set == null)
            {
                return false;
            }

            // 도형의 인덱스를 가져옵니다.
            if (set.ItemExist((int)HclDefine.ParamId.IDP_TEXT_OBJECT_INDEX) == false)
            {
                return false;
            }

            // These writes go into the node's own Tag set, so the node keeps the change type and
            // the edited caption after the call.
            set.SetUInt((int)HclDefine.ParamId.IDP_CHANGE_TEXT_TYPE, (uint)HclDefine.ChgTextType.CHANGE_CONTENT_TEXT);
            set.SetString((int)HclDefine.ParamId.IDP_TEXT2, item.Caption);

            TalretecParameterSet textChangeSet = new TalretecParameterSet((int)HclDefine.SetId.SET_RESERVED_32969);

            // The node's set is sent as item 0 of a one-element array stored under the data array
            // key.
            TalretecParameterArray textArray = new TalretecParameterArray(1);
            textArray.SetItemSet(0, set);
            textChangeSet.SetItemArray((int)HclDefine.ParamId.IDP_DATA_ARRAY, textArray);

            // ActionId is this actor's own action, unlike the fixed select action used for tree
            // selection.
            bool result = frame.ExecuteSetAction(ActionId, textChangeSet);

            // Only the array and the wrapper set are disposed here; the node's set stays on the
            // tree item.
            textArray.Dispose();
            textArray = null;

            textChangeSet.Dispose();
            textChangeSet = null;

            return result;
        }

        #endregion

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // TreeView is checked first; any other sender type returns false.
            if (args.Sender is TreeView)
            {
                return OnSelectionChanged(args.Sender as TreeView);
            }
            else if (args.Sender is TreeViewItem)
            {
                return OnTextChanged(args.Sender as TreeViewItem);
            }

            return false;
        }
    }
}

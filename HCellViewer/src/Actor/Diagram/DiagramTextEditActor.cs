/*
 * Shows the object property workspace and opens the diagram text tree for editing. OnRun finds the
 * workspace by id and makes it visible. OnSelectTab then selects the tab at index 14 inside the
 * shape property control and opens the editor on the tree's selected item.
 */
using Hcl.Workspace;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hcl.Actor.Diagram
{
    //
    // 텍스트 창 보이기 
    // 텍스트 도구 모음 새 단락
    //
    internal class DiagramTextEditActor : HclWorkspaceViewActor
    {
        public DiagramTextEditActor()
        {
            WorkspaceId = HclDefine.CtrlId.IDC_OBJECT_PROPERTY;
        }

        #region override methods

        protected override bool OnRun(RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            FrameWindow window = frame.FrameWindow;
            if (window == null || window.WorkspaceManager == null)
            {
                return false;
            }

            // If the workspace is not found, false is returned and nothing is shown.
            WorkspaceItem workspaceItem = window.WorkspaceManager.Find(WorkspaceId) as WorkspaceItem;
            if (workspaceItem == null)
            {
                return false;
            }

            OnVisibleWorkSpaceItem(workspaceItem);

            OnSelectTab(workspaceItem);

            // True is returned once the workspace is found, even when OnSelectTab finds no tab,
            // tree or selected item.
            return true;
        }

        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            Talretec.Foundation.Interface.ITalretecView findControl = workspaceitem.Find(HclDefine.CtrlId.IDC_SHAPE_PROPERTY, true);
            Tab tab = null;
            if (findControl is Tab)
            {
                tab = findControl as Tab;
            }

            // If the shape property control is not a Tab, nothing is selected or edited.
            if (tab == null)
            {
                return;
            }

            // Index 14 is selected before the tree lookup, so the page still switches when no tree
            // or selected item is found afterward.
            tab.SelectedIndex = 14;

            TreeView ctrlTreeView = tab.Find(HclDefine.CtrlId.IDC_DIAGRAM_TEXT_TREE, true) as TreeView;
            if (ctrlTreeView == null)
            {
                return;
            }

            TreeViewItem item = ctrlTreeView.SelectedItem;
            if (item == null)
            {
                return;
            }

            item.ShowEditor();
        }

        #endregion
    }
}

/*
 * Shows the workspace item whose id is WorkspaceId in the current frame window, lets subclasses
 * select its tab, then updates the item. Returns false when the frame, window, workspace manager
 * or item is missing.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwpAppModule;

namespace Hwp.Actor
{
    internal abstract class HwpWorkspaceViewActor : HwpFrameActor
    {
        #region 속성
        protected string WorkspaceId { get; set; }
        #endregion

        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (hwpFrame == null)
                return false;

            FrameWindow frameWindow = hwpFrame.FrameWindow;
            if (frameWindow == null || frameWindow.WorkspaceManager == null)
                return false;

            // A found object that is not a WorkspaceItem becomes null through the as-cast and ends
            // the run.
            WorkspaceItem item = frameWindow.WorkspaceManager.Find(WorkspaceId, false) as WorkspaceItem;
            if (item == null)
                return false;

            OnVisibleWorkSpaceItem(item);
            OnSelectTab(item);

            item.Update();

            return true;
        }

        virtual protected void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
        {
            if (workspaceitem == null)
                return;

            workspaceitem.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Show;            
        }

        /// <summary>
        /// A no-op by default; called after the item is made visible and before Update.
        /// </summary>
        virtual protected void OnSelectTab(WorkspaceItem workspaceitem)
        {            
        }
    }
}

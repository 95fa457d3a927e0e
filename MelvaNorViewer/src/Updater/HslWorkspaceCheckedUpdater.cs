/*
 * Reports checked only when the workspace named by WorkspaceId is found in the frame window's
 * workspace manager and its visibility is Show. A missing frame, window or workspace, or any other
 * visibility, gives unchecked.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hsl.Updater
{
    internal class HslWorkspaceCheckedUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Supplied by subclasses and passed to WorkspaceManager.Find unchanged.
        /// </summary>
        protected string WorkspaceId { get; set; }

        protected override bool OnIsChecked()
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return false;
            }

            var frameWindow = hslFrame.FrameWindow;
            if (frameWindow == null)
            {
                return false;
            }

            var workspaceItem = frameWindow.WorkspaceManager.Find(WorkspaceId) as WorkspaceItem;
            if (workspaceItem == null)
            {
                return false;
            }

            if (workspaceItem.VisibilityStatus != AttrType.Visibility.Show)
            {
                return false;
            }

            return true;
        }
    }
}

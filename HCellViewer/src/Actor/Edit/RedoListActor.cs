/*
 * Redoes to the depth picked in the redo drop-down: the sender's selected index goes to the
 * frame's UI helper with the redo menu id, and then focus returns to the main view.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Edit
{
    internal class RedoListActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HclAppModule.UIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            // Only an UndoRedo sender supplies a depth; any other sender returns false.
            UndoRedo manager = args.Sender as UndoRedo;
            if (manager == null)
            {
                return false;
            }

            int depth = manager.SelectedIndex;

            // The selected index is passed as the depth, with -1 as the second argument.
            helper.UndoRedo(depth, -1, (int)HclDefine.EditorId.REDO_MENU);
            frame.FrameProxy.SetFocusMainView();
            return true;
        }
    }
}

/*
 * Refills an UndoRedo widget with the redo entries from the current frame's UIHelper. If there are
 * none, it falls back to a single entry describing the last action, when GetLastAction reports
 * one.
 */
namespace Hcl.Updater.Edit
{
    using System.Collections.Generic;
    using Talretec.Controls.Widgets;
    class RedoListUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            UndoRedo redolist = widget as UndoRedo;
            if (redolist == null)
                return;

            // The list is cleared before the frame and helper checks, so with no frame or no
            // helper it stays empty instead of keeping stale entries.
            redolist.GetImpl().Clear();

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            List<string> strList = new List<string>();
            strList = uiHelper.GetUndoRedoItems(false);

            if (strList.Count > 0)
            {
                foreach (string item in strList)
                    redolist.AddItem(item);
            }
            else if (uiHelper.GetLastAction())
            {
                redolist.AddItem(uiHelper.GetLastActionDesc());
            }
        }
    }
}

/*
 * Refills an UndoRedo widget with the undo entries that GetUndoRedoItems(true) returns from the
 * current frame's UIHelper. Unlike the redo list, an empty result adds no fallback entry.
 */
namespace Hcl.Updater.Edit
{
    using System.Collections.Generic;
    using Talretec.Controls.Widgets;

    class UndoListUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            UndoRedo undolist = widget as UndoRedo;
            if (undolist == null)
                return;

            // The list is emptied first, so a missing frame or helper leaves it blank.
            undolist.GetImpl().Clear();

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            List<string> strList = new List<string>(); ;

            strList = uiHelper.GetUndoRedoItems(true);

            foreach (string item in strList)
                undolist.AddItem(item);
        }
    }
}

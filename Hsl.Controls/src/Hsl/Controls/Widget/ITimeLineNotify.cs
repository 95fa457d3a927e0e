using System.Collections.Generic;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// What the animation time line tells the view that owns it: selection, order, times,
    /// expanding, scrolling and the menus and dialogs it asks for.
    /// </summary>
    public interface ITimeLineNotify
    {
        void Notify_SelectItem();
        void Notify_SelectItems(List<int> selectedIndexes);
        void Notify_DeleteItem();
        void NotifyChangeOrder(List<int> selectedIndexes, int moveIndex);
        void Notify_ChangeStartEndTime(uint index, uint start, uint endWithDelay, uint textDelay);
        void Notify_OnExpand(uint index, bool isExpand);
        void Notify_SetAbstractScroll(bool isForward);
        void Notify_PopUp_Context();
        void Notify_PopUp_Dialog(uint id);
        void Notify_EndPreview();
    }
}

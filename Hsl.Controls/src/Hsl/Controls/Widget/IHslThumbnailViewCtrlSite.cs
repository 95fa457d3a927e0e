using System.Windows.Input;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// What a thumbnail list asks of the view that owns it.
    /// </summary>
    public interface IHslThumbnailViewCtrlSite
    {
        string GetTooltip(string pageGUID);
        void NotifyStartDrag();
        void NotifyEndDrag();
        Cursor GetCursor(int type);
        void NotifyUpdateViewLayout();
        int GetWorkingPageIndex();
        int GetSelectSlideSectionIndex();
        void NotifyUpdateThumbnail();
    }
}

using System.Windows.Input;
using Hsl.Controls.ViewModel;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// What a master/layout thumbnail tree asks of the view that owns it.
    /// </summary>
    public interface IHslThumbnailTreeViewCtrlSite
    {
        string GetTooltip(string pageGUID);
        Cursor GetCursor(int type);
        void NotifyUpdateViewLayout();
        void NotifyUpdateThumbnail();
        /// <summary>
        /// A layout item's container was loaded; index is its place among its master's layouts.
        /// </summary>
        void LoadedItem(HslThumbnailTreeItem item, int index);
    }
}

using System.Windows.Input;
using Hsl.Controls.ViewModel;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// The thumbnail list or tree that handles the mouse on its items' pictures and marks.
    /// </summary>
    public interface IHslThumbnailEventHandler
    {
        bool OnMouseButtonDown(HslThumbnailItemBase item, MouseButtonEventArgs e);
        bool OnMouseLeftLButtonUp(HslThumbnailItemBase item);
        bool OnMouseEnterImage(HslThumbnailItemBase item);
        bool OnMouseLeaveImage(HslThumbnailItemBase item);
        bool OnClickAnimationIcon(HslThumbnailItemBase item);
        string GetThumbnailTooltip(string pageGUID);
    }
}

/*
 * Notifications sent to a thumbnail view's site: drag start and end, the current thumbnail size,
 * and its size limits.
 */
using System.Windows;

namespace Hsl.View
{
    public interface IHslThumbnailViewSite
    {
        void NotifyStartDrag();
        void NotifyEndDrag();
        void SetThumbnailSize(Size size);
        void SetThumbnailMaxMinSize(double max, double min);
    }
}

using System.Windows.Controls;
using System.Windows.Input;
using Hsl.Controls.Util;
using Hsl.Controls.ViewModel;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// The picture of a thumbnail item. The mouse entering or leaving it is passed to the thumbnail
    /// list or tree that holds it, with the item it shows (its DataContext).
    /// </summary>
    public class HslThumbnailImage : Image
    {
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            IHslThumbnailEventHandler handler = GetHandler();
            HslThumbnailItemBase item = DataContext as HslThumbnailItemBase;
            if (handler != null && item != null)
                handler.OnMouseEnterImage(item);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            IHslThumbnailEventHandler handler = GetHandler();
            HslThumbnailItemBase item = DataContext as HslThumbnailItemBase;
            if (handler != null && item != null)
                handler.OnMouseLeaveImage(item);
        }

        private IHslThumbnailEventHandler GetHandler()
        {
            IHslThumbnailEventHandler handler = HslSearchControl.GetParent(this, typeof(HslThumbnailViewCtrl), true) as IHslThumbnailEventHandler;
            if (handler == null)
                handler = HslSearchControl.GetParent(this, typeof(HslThumbnailTreeViewCtrl), true) as IHslThumbnailEventHandler;
            return handler;
        }
    }
}

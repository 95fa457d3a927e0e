/*
 * Base for updaters whose item images are drawn by the frame. Image_RequestSource and
 * ReOwnerDrawItem queue UpdateItem on the application dispatcher, at most once per image at a
 * time. UpdateItem fetches a bitmap through OnGetDrawItem, wraps it as the item's image, registers
 * it with the image manager and refreshes the caption. ImageWidth, ImageHeight and ApplyDPI are
 * set by subclasses and decide the requested size.
 */
namespace Hcl.Updater
{
    using System;
    using System.Windows;
    using Talretec.Foundation.Interface;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using System.Windows.Threading;

    /// <summary>
    /// 아이템 코드가 그려져야하는 Updater의 경우 사용되는 Class
    /// </summary>
    internal abstract class HclOwnerDrawUpdater : HclUpdater
    {
        /// <summary>
        /// Drawing context kept in an image's Tag: the base group index and item, a hash code
        /// forwarded to GetOwnerDrawItem, and the widget that owns the item.
        /// </summary>
        public class HclOwnerDrawingInfo : OwnerDrawingInfo
        {
            public int HashCode { get; private set; }

            public Widget OwnerWidget { get; private set; }

            public HclOwnerDrawingInfo(int groupIndex, Talretec.Controls.Data data, int hashCode = 0, Widget widget = null)
                : base(groupIndex, data)
            {
                HashCode = hashCode;
                OwnerWidget = widget;
            }

        }

        protected int ImageWidth { get; set; }

        protected int ImageHeight { get; set; }

        /// <summary>
        /// When set, the frame is asked for a bitmap sized in pixels converted from ImageWidth and
        /// ImageHeight.
        /// </summary>
        protected bool ApplyDPI { get; set; }

        protected override void OnUpdate(Widget widget, int flag)
        {
        }

        protected virtual int OnGetActionId()
        {
            return ActionId;
        }

        protected virtual DispatcherPriority GetDispatcherPriority()
        {
            return DispatcherPriority.Background;
        }

        /// <summary>
        /// Returning false makes HclListOwnerDrawUpdater keep existing images and redraw them in
        /// place.
        /// </summary>
        protected virtual bool IsOwnerDrawItemClear()
        {
            return true;
        }

        private delegate void UpdateItemDelegate(HclOwnerDrawingInfo info);

        protected void Image_RequestSource(object sender, RoutedEventArgs e)
        {
            var image = sender as Talretec.Controls.Image;
            if (image == null || image.Tag == null)
                return;

            var info = (HclOwnerDrawingInfo)(image.Tag);
            if (info == null)
                return;
            ReOwnerDrawItem(info);
        }

        protected void ReOwnerDrawItem(HclOwnerDrawingInfo info)
        {
            if (info.Data.Image == null)
                return;

            // An operation already queued for this image means a draw is pending, so no second one
            // is queued.
            if (info.Data.Image.DispatcherOperation != null)
                return;

            // Drawing runs at GetDispatcherPriority, Background by default, behind dispatcher work
            // of higher priority.
            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(GetDispatcherPriority(), new UpdateItemDelegate(UpdateItem), info as object);
            // Both handlers read info.Data.Image when they fire; since UpdateItem may have
            // replaced that image, the reset applies to the current one.
            info.Data.Image.DispatcherOperation.Aborted += (object obj, EventArgs args) =>
            {
                Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
            };
            info.Data.Image.DispatcherOperation.Completed += (object obj, EventArgs args) =>
            {
                Talretec.Controls.Image.ResetDispatcherOperation(info.Data.Image);
            };
        }

        protected virtual System.IntPtr OnGetDrawItem(int groupIndex, int itemIndex, int hashCode = 0)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return System.IntPtr.Zero;

            if (ApplyDPI)
            {
                return frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, (int)CoordinateUtil.DipToPixel(ImageWidth, true), (int)CoordinateUtil.DipToPixel(ImageHeight, false), true, hashCode);
            }
            else
            {
                return frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight, true, hashCode);
            }
        }

        protected virtual string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;
            return frame.GetOwnerDrawItemCaption(OnGetActionId(), groupIndex, itemIndex);
        }

        private void UpdateItem(HclOwnerDrawingInfo info)
        {
            if (info == null || info.Data == null)
                return;

            // Only an existing, invalid image is redrawn; a valid one keeps its bitmap and only
            // its caption is refreshed.
            if (info.Data.Image != null && !info.Data.Image.IsValid)
            {
                var bitmap = OnGetDrawItem(info.GroupIndex, info.Data.DataSourceIndex, info.HashCode);
                // With no bitmap the old image stays, but the item is still registered with the
                // image manager below.
                if (bitmap != System.IntPtr.Zero)
                {
                    if (ApplyDPI)
                    {
                        // The bitmap was requested in pixels, but the image is created at
                        // ImageWidth by ImageHeight.
                        info.Data.Image = Talretec.Controls.Image.CreateFromHBitmap(HclApp.ControlEngine, bitmap, ImageWidth, ImageHeight);
                    }
                    else
                    {
                        info.Data.Image = Talretec.Controls.Image.CreateFromHBitmap(HclApp.ControlEngine, bitmap);
                    }
                }
                HclApp.ControlEngine.ImageManager.AddOwnerDraw(OnGetActionId(), info.GroupIndex, info.Data.DataSourceIndex, info.Data);
            }

            // A null caption leaves the existing caption in place; the caption is queried twice.
            if (OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex) != null)
            {
                info.Data.Caption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
            }
        }
    }
}

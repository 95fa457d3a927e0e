/*
 * Base for updaters whose widget images are drawn by the frame on demand. Images carry an
 * HslOwnerDrawingInfo tag. When one requests its source, ReOwnerDrawItem queues UpdateItem on the
 * application dispatcher, with at most one pending operation per image, cleared once it completes
 * or aborts. UpdateItem fetches a bitmap handle and caption from the frame for the item's group
 * and index, builds the image and registers it with the image manager. ImageWidth, ImageHeight and
 * ApplyDPI set the requested bitmap size.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using System;
using System.Windows;
using System.Windows.Threading;
using static Hsl.Define.HslDef;
using static Hsl.Updater.HslUpdater;

namespace Hsl.Updater
{
    internal abstract class HslOwnerDrawUpdater : HslUpdater
    {
        /// <summary>
        /// Logical image size. It is converted to pixels with CoordinateUtil.DipToPixel wherever
        /// ApplyDPI is true.
        /// </summary>
        protected int ImageWidth
        {
            get;
            set;
        }

        protected int ImageHeight
        {
            get;
            set;
        }

        /// <summary>
        /// False unless a subclass enables it. When true, bitmaps are requested in pixels rather
        /// than logical units.
        /// </summary>
        protected bool ApplyDPI
        {
            get;
            set;
        }

        public HslOwnerDrawUpdater() : base()
        {
            ApplyDPI = false;
        }

        /// <summary>
        /// Extends the drawing info with a value forwarded as etcInfo to OnGetDrawItem, and the
        /// widget whose visibility can suppress drawing.
        /// </summary>
        public class HslOwnerDrawingInfo : OwnerDrawingInfo
        {
            public int HashCode
            {
                get;
                private set;
            }

            public Widget OwnerWidget
            {
                get;
                private set;
            }

            public HslOwnerDrawingInfo(int groupIndex, Talretec.Controls.Data data, int hashCode = 0, Widget widget = null) : base(groupIndex, data)
            {

                HashCode = hashCode;
                OwnerWidget = widget;
            }
        }

        /// <summary>
        /// Signature used to send UpdateItem through Dispatcher.BeginInvoke with a single
        /// drawing-info argument.
        /// </summary>
        private delegate void UpdateItemDelegate(HslOwnerDrawingInfo info);

        /// <summary>
        /// The base changes nothing on the widget; subclasses populate it.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Do Nothing
        }

        protected virtual int OnGetActionId()
        {
            return ActionId;
        }

        /// <summary>
        /// Background priority makes queued draws run after higher-priority dispatcher work such as
        /// input and rendering.
        /// </summary>
        protected virtual DispatcherPriority GetDispatcherPriority()
        {
            return DispatcherPriority.Background;
        }

        /// <summary>
        /// Read by the list subclass to choose between replacing an item's image and invalidating
        /// it in place.
        /// </summary>
        protected virtual bool IsOwnerDrawItemClear()
        {
            return true;
        }

        /// <summary>
        /// When true, UpdateItem leaves items untouched while their owner widget is not visible.
        /// </summary>
        protected virtual bool IsCheckVisibleWidget()
        {
            return true;
        }

        /// <summary>
        /// The tag is cast directly to HslOwnerDrawingInfo, so images wired to this handler must
        /// carry that tag type.
        /// </summary>
        protected void Image_RequestSource(object sender, RoutedEventArgs e)
        {
            var image = sender as Image;
            if (image == null || image.Tag == null)
            {
                return;
            }

            var ownerDrawInfo = (HslOwnerDrawingInfo)image.Tag;
            if (ownerDrawInfo == null)
            {
                return;
            }

            ReOwnerDrawItem(ownerDrawInfo);
        }

        protected void ReOwnerDrawItem(HslOwnerDrawingInfo info)
        {
            if (info.Data.Image == null)
            {
                return;
            }

            // An image with an operation already set is skipped. Repeated source requests
            // therefore queue no second draw until the current one completes or aborts.
            if (info.Data.Image.DispatcherOperation != null)
            {
                return;
            }

            info.Data.Image.DispatcherOperation = Application.Current.Dispatcher.BeginInvoke(GetDispatcherPriority(), new UpdateItemDelegate(UpdateItem), info);
            // Both outcomes reset the image's operation so a later request can queue a new draw.
            info.Data.Image.DispatcherOperation.Aborted += (obj, args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };
            info.Data.Image.DispatcherOperation.Completed += (obj, args) =>
            {
                Image.ResetDispatcherOperation(info.Data.Image);
            };
        }

        /// <summary>
        /// Returns the frame's bitmap handle for the item, or IntPtr.Zero with no frame. With
        /// ApplyDPI the size passed is the pixel size, not the logical one.
        /// </summary>
        protected virtual IntPtr OnGetDrawItem(int groupIndex, int itemIndex, int etcInfo = 0)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return IntPtr.Zero;
            }

            if (ApplyDPI)
            {
                return hslFrame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, (int)CoordinateUtil.DipToPixel(ImageWidth, true),
                                (int)CoordinateUtil.DipToPixel(ImageHeight, false), true, etcInfo);
            }
            else
            {
                return hslFrame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight, true, etcInfo);
            }
        }

        /// <summary>
        /// Returns null when no frame is current, which UpdateItem treats as keeping the existing
        /// caption.
        /// </summary>
        protected virtual string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return null;
            }

            return hslFrame.GetOwnerDrawItemCaption(OnGetActionId(), groupIndex, itemIndex);
        }

        private void UpdateItem(HslOwnerDrawingInfo info)
        {
            if (info == null || info.Data == null)
            {
                return;
            }

            // A skipped item keeps its invalid image, so a later source request queues its draw
            // again.
            if (IsCheckVisibleWidget())
            {
                if (info.OwnerWidget != null && info.OwnerWidget.IsVisible == false)
                {
                    // do not update invisible widget
                    return;
                }
            }

            // Only invalid images are redrawn. A zero handle leaves the image as it was but still
            // registers the data with the image manager.
            if (info.Data.Image != null && info.Data.Image.IsValid == false)
            {
                IntPtr iconHandle = OnGetDrawItem(info.GroupIndex, info.Data.DataSourceIndex, info.HashCode);
                if (iconHandle != IntPtr.Zero)
                {
                    if (ApplyDPI)
                    {
                        // With ApplyDPI the pixel-sized bitmap is created with the logical
                        // ImageWidth and ImageHeight passed alongside it.
                        info.Data.Image = Image.CreateFromHBitmap(HslApp.ControlEngine, iconHandle, ImageWidth, ImageHeight);
                    }
                    else
                    {
                        info.Data.Image = Image.CreateFromHBitmap(HslApp.ControlEngine, iconHandle);
                    }
                }

                HslApp.ControlEngine.ImageManager.AddOwnerDraw(OnGetActionId(), info.GroupIndex, info.Data.DataSourceIndex, info.Data);
            }

            // The caption is fetched twice; a non-null result replaces the item's caption, a null
            // leaves it unchanged.
            if (OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex) != null)
            {
                info.Data.Caption = OnGetDrawItemCaption(info.GroupIndex, info.Data.DataSourceIndex);
            }
        }
    }
}

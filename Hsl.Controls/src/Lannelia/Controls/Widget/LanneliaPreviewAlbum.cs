/*
 * Owner-drawn widget that asks DrawPreviewIntf for the page of album AlbumId at PageIndex, sized
 * to its bounds, and draws it inside those bounds. The image is scaled to the bounds' width and
 * centered vertically, unless its scaled height would be too tall, in which case the other branch
 * narrows it and centers it horizontally. Nothing is drawn when no interface is set or when it
 * returns null.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewAlbum : OwnerDrawWidget
    {
        public ILanneliaPreviewAlbum DrawPreviewIntf { get; set; }

        public int PageIndex { get; set; }

        public string AlbumId { get; set; }

        public LanneliaPreviewAlbum(Engine engine)
            : base(engine)
        {
            // Starts at -1 and is passed unchanged to the interface until a caller sets a page.
            PageIndex = -1;
            DrawPreviewIntf = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                RenderTargetBitmap image = DrawPreviewIntf.GetPageImage(AlbumId, PageIndex, Bounds.Width, Bounds.Height);

                if (image != null)
                {
                    Rect rect = Bounds;

                    int imgW = image.PixelWidth;
                    int imgH = image.PixelHeight;

                    // Worked example for the width branch: bounds 200x100 and an image of 400x100
                    // give a ratio of 2 and ratioHeight = 50, which is at most 100, so the rect
                    // becomes y + 25 with height 50.
                    double imageRatio = imgW / rect.Width;
                    double ratioHeight = imgH / imageRatio;

                    if (ratioHeight > rect.Height)
                    {
                        //按满高来伸放
                        imageRatio = ratioHeight / rect.Height;
                        double fShowW = imgW / imageRatio;
                        rect.X = rect.X + (rect.Width - fShowW) / 2;
                        rect.Width = fShowW;
                    }
                    else
                    {
                        rect.Y = rect.Y + (rect.Height - ratioHeight) / 2;
                        rect.Height = ratioHeight;
                    }

                    dc.DrawImage(image, rect);
                }
            }
        }
    }
}

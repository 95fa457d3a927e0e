/*
 * Owner-drawn widget that shrinks its bounds by 4 px, works out the largest page size that fits
 * using the interface's height-to-width ratio, requests an image at exactly that size, and draws
 * it centered in the inset area. The image is disposed after each render.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;
using System.Windows.Media;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewHyperlinkSlide : OwnerDrawWidget
    {
        public ILanneliaDrawPreviewHyperlinkSlide DrawPreviewIntf { get; set; }
        public int PageIndex { get; set; }

        public LanneliaPreviewHyperlinkSlide(Engine engine)
            : base(engine)
        {
            PageIndex = -1;
            DrawPreviewIntf = null;
            // Snapping the native element to device pixels keeps the preview's edges sharp.
            Impl.SnapsToDevicePixels = true;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                double pageRatio = DrawPreviewIntf.GetPageRatio();
                Rect rectPage = Bounds;
                rectPage.Inflate(-4, -4);

                double pageW = rectPage.Width;
                // pageRatio is height over width. Example: bounds 208x108 are inset to 200x100;
                // with a ratio of 0.75, pageH = 150 is greater than 100, so ratio = 2/3 gives
                // pageW ≈ 133.3 and pageH = 100.
                double pageH = pageW * pageRatio;

                if (pageH > rectPage.Height)
                {
                    double ratio = rectPage.Height / pageH;
                    pageW = pageW * ratio;
                    pageH = rectPage.Height;
                }

                Image image = DrawPreviewIntf.GetPageImage(PageIndex, pageW, pageH);
                if (image != null)
                {
                    // A negative inflate shrinks the rect around its center. Continuing the
                    // example, (133.3 - 200) / 2 ≈ -33.3 horizontally and 0 vertically centers a
                    // 133.3x100 page.
                    rectPage.Inflate((pageW - rectPage.Width) / 2, (pageH - rectPage.Height) / 2);

                    dc.DrawImage(image.Source, rectPage);
                    image.Dispose();
                    image = null;
                }
            }
        }
    }
}

/*
 * Owner-drawn widget that passes ActiveIndex and the four header, footer, slide-number and
 * date-time flags to DrawPreviewIntf, and draws the returned page anchored at the bounds' top-left
 * corner without centering. The image is drawn 2 px inside the fitted rect, and a 1 px border
 * taken from the skin is drawn on the rect itself. The image is disposed after each render.
 */
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewHeaderFooter : OwnerDrawWidget
    {
        public ILanneliaDrawPreviewHeaderFooter DrawPreviewIntf { get; set; }
        public int ActiveIndex { get; set; }
        public bool IsHeader { get; set; }
        public bool IsFooter { get; set; }
        public bool IsSlideNum { get; set; }
        public bool IsDateTime { get; set; }

        public LanneliaPreviewHeaderFooter(Engine engine)
            : base(engine)
        {
            // -1 is passed to the interface unchanged until a caller sets an index.
            ActiveIndex = -1;
            IsHeader = false;
            IsFooter = false;
            IsSlideNum = false;
            IsDateTime = false;
            DrawPreviewIntf = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            Rect rect = Bounds;
            Image image = null;
            if (DrawPreviewIntf != null)
            {
                image = DrawPreviewIntf.GetPageImage(ActiveIndex, Bounds.Width, Bounds.Height, IsHeader,IsFooter,IsSlideNum,IsDateTime);
            }

            if (image != null)
            {

                int imgW = (int)image.Width;
                int imgH = (int)image.Height;

                // Worked example for the width branch: bounds 200x150 and an image of 400x200 give
                // a ratio of 2 and ratioHeight = 100, so the rect becomes 200x100 at the top-left
                // and the image is drawn in the 196x96 area inside it.
                double imageRatio = imgW / rect.Width;
                double ratioHeight = imgH / imageRatio;

                if (ratioHeight > rect.Height)
                {
                    imageRatio = ratioHeight / rect.Height;
                    rect.Width = imgW / imageRatio;
                }
                else
                {
                    rect.Height = ratioHeight;
                }

                // Shrinking by 2 px on each side and then growing back leaves a 2 px gap between
                // the image and the border drawn around the full rect.
                rect.Inflate(-2, -2);
                dc.DrawImage(image.Source, rect);
                rect.Inflate(2, 2);

                DrawBorder(dc, rect);

                image.Dispose();
                image = null;
            }
        }

        private void DrawBorder(DrawingContext dc, Rect rect)
        {
            // The brush is read from the engine's skin dictionary on every draw, so
            // LanneliaControlEngineSite must already be set up.
            Pen borderPen = new Pen(LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["_Border.Border.Default"] as Brush, 1);
            borderPen.Freeze();
            dc.DrawRectangle(null, borderPen, rect);
        }
    }
}

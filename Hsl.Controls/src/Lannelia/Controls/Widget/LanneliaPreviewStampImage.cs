/*
 * Owner-drawn widget that paints a light-blue background with a gray 1 px border, then loads the
 * image at ImageFilePath on every render and draws it inside the bounds inset by 1 px. An image
 * larger than that area in both dimensions is scaled down with its aspect ratio kept and centered;
 * any other image is drawn at its natural size, centered. Both drawings sit under one guideline
 * set that is popped at the end.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System;
using System.Windows;
using System.Windows.Media;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewStampImage : OwnerDrawWidget
    {
        public String ImageFilePath { get; set; }

        public LanneliaPreviewStampImage(Engine engine) : base(engine)
        {

        }

        protected override void OnRender(DrawingContext dc)
        {
            GuidelineSet gdLines = new GuidelineSet();
            // Guidelines half a pixel outside each edge let the renderer snap the 1 px border to
            // device pixels instead of spreading it across two.
            gdLines.GuidelinesX.Add(Bounds.Left - 0.5);
            gdLines.GuidelinesY.Add(Bounds.Top - 0.5);
            gdLines.GuidelinesX.Add(Bounds.Right + 0.5);
            gdLines.GuidelinesY.Add(Bounds.Bottom + 0.5);
            dc.PushGuidelineSet(gdLines);

            DrawBackground(dc);
            DrawImage(dc);

            // Pops the guideline set pushed above; pushes and pops must stay balanced on the
            // drawing context.
            dc.Pop();

        }

        private void DrawBackground(DrawingContext dc)
        {
            Brush background = new SolidColorBrush(Color.FromArgb(255, 200, 219, 240));
            Brush borderBrush = new SolidColorBrush(Color.FromArgb(255, 180, 180, 180));
            Pen border = new Pen(borderBrush, 1);
            dc.DrawRectangle(background, border, Bounds);
        }

        private void DrawImage(DrawingContext dc)
        {
            // The file is loaded again on every render.
            Image image = new Image(this.Engine, ImageFilePath);
            if (image != null)
            {
                Rect rect = Bounds;
                rect.Inflate(-1, -1);

                int imgW = (int)image.Width;
                int imgH = (int)image.Height;

                double ratioW = imgW / rect.Width;
                double ratioH = imgH / rect.Height;

                // Scaling happens only when both dimensions exceed the area. Otherwise the image
                // keeps its natural size, and a side that is larger than the area gets a negative
                // offset.
                if (ratioW > 1 && ratioH > 1)
                {
                    // Worked example with a 98x98 area: an image of 196x150 gives ratioW = 2 and
                    // ratioHeight = 75, which is at most 98, so y moves by 11.5 and the height
                    // becomes 75. An image of 196x392 gives ratioHeight = 196, which is greater
                    // than 98, so ratioHeight2 = 2, the width becomes 49 and x moves by 24.5.
                    double ratioHeight = imgH / ratioW;
                    if (ratioHeight > rect.Height)
                    {
                        double ratioHeight2 = ratioHeight / rect.Height;
                        double newImageW = rect.Width / ratioHeight2;
                        rect.X += (rect.Width - newImageW) / 2;
                        rect.Width = newImageW;
                    }
                    else
                    {
                        rect.Y += (rect.Height - ratioHeight) / 2;
                        rect.Height = ratioHeight;
                    }
                }
                else
                {
                    // Example: a 40x20 image in a 98x98 area is placed at offsets of 29 and 39 at
                    // its own size.
                    rect.X += (rect.Width - imgW) / 2;
                    rect.Width = imgW;
                    rect.Y += (rect.Height - imgH) / 2;
                    rect.Height = imgH;
                }
                dc.DrawImage(image.Source, rect);
            }
        }
    }
}

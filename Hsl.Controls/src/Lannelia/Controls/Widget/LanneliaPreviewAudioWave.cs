/*
 * Owner-drawn widget that asks DrawPreviewIntf for a waveform image, passing its bounds truncated
 * to whole pixels, and draws it into the bounds: scaled to the bounds' width and centered
 * vertically, or handled by the other branch when the scaled height would exceed the bounds. It
 * fetches a new image on every render and disposes it after drawing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;
using System.Windows.Media;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewAudioWave : OwnerDrawWidget
    {
        public ILanneliaDrawPreviewAudioWave DrawPreviewIntf { get; set; }

        public LanneliaPreviewAudioWave(Engine engine)
            : base(engine)
        {
            DrawPreviewIntf = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                // The bounds are truncated, not rounded; for example, a width of 120.7 is
                // requested as 120.
                Image image = DrawPreviewIntf.GetWaveImage((int)Bounds.Width, (int)Bounds.Height);
                if (image != null)
                {
                    Rect rect = Bounds;

                    int imgW = (int)image.Width;
                    int imgH = (int)image.Height;

                    // Worked example for the width branch: bounds 300x100 and an image of 600x100
                    // give a ratio of 2 and ratioHeight = 50, so the rect moves down 25 and its
                    // height becomes 50.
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

                    dc.DrawImage(image.Source, rect);

                    // Disposed right after the draw call, because the next render fetches a new
                    // image anyway.
                    image.Dispose();
                    image = null;
                }
            }
        }
    }
}

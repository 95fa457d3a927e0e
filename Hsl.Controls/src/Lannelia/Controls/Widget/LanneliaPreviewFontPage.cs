/*
 * Owner-drawn widget that requests a page image sized to its bounds and stretches it to fill the
 * bounds exactly, without keeping its aspect ratio. It fetches a new image on every render and
 * disposes it after drawing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Windows;
using System.Windows.Media;

namespace Lannelia.Controls.Widget
{
    public class LanneliaPreviewFontPage : OwnerDrawWidget
    {
        public ILanneliaDrawPreviewFontPage DrawPreviewIntf { get; set; }

        public LanneliaPreviewFontPage(Engine engine)
            : base(engine)
        {
            DrawPreviewIntf = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                Image image = DrawPreviewIntf.GetPageImage(Bounds.Width, Bounds.Height);
                if (image != null)
                {
                    dc.DrawImage(image.Source, Bounds);

                    image.Dispose();
                    image = null;
                }
            }
        }
    }
}

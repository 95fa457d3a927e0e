/*
 * Hands drawing over to an IHslDrawPreviewThemeShow: each render asks it for an image sized to
 * Bounds, stretches that image's source over the whole bounds and disposes the image right after
 * drawing. With no provider set, or a null image returned, nothing is drawn.
 */
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;



namespace Hsl.Controls.Widget
{
    public  class HslPreviewThemeShow : OwnerDrawWidget
    {
        public IHslDrawPreviewThemeShow DrawPreviewIntf
        {
            get;
            set;
        }

        public HslPreviewThemeShow(Engine engine) :
            base(engine)
        {
            DrawPreviewIntf = null;
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (DrawPreviewIntf != null)
            {
                Image image = DrawPreviewIntf.GetImage(Bounds.Width, Bounds.Height);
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

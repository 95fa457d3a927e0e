using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// A picture of a frame window as it is drawn now, for inserting a screenshot of the app itself.
    /// </summary>
    public static class CaptureWindowImpl
    {
        /// <summary>
        /// The window's content at 96 dpi as an image of the engine; null without a window or
        /// while it has no size.
        /// </summary>
        public static Image GetImage(FrameWindowImpl window, Engine engine)
        {
            if (window == null)
                return null;
            int width = (int)window.ActualWidth, height = (int)window.ActualHeight;
            if (width <= 0 || height <= 0)
                return null;
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(window);
            bitmap.Freeze();
            return new Image(engine, bitmap);
        }
    }
}

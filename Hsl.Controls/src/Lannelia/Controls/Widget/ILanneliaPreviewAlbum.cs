using System.Windows.Media.Imaging;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Draws a page of a photo album for LanneliaPreviewAlbum, at the given size.
    /// </summary>
    public interface ILanneliaPreviewAlbum
    {
        RenderTargetBitmap GetPageImage(string albumId, int pageIndex, double width, double height);
    }
}

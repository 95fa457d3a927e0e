using Talretec.Controls;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Draws the font preview page for LanneliaPreviewFontPage, at the given size.
    /// </summary>
    public interface ILanneliaDrawPreviewFontPage
    {
        Image GetPageImage(double width, double height);
    }
}

using Talretec.Controls;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Draws the slide a hyperlink points at, for LanneliaPreviewHyperlinkSlide.
    /// </summary>
    public interface ILanneliaDrawPreviewHyperlinkSlide
    {
        double GetPageRatio();
        Image GetPageImage(int pageIndex, double width, double height);
    }
}

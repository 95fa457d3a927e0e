using Talretec.Controls;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Draws a slide with the header and footer fields chosen, for LanneliaPreviewHeaderFooter.
    /// </summary>
    public interface ILanneliaDrawPreviewHeaderFooter
    {
        Image GetPageImage(int activeIndex, double width, double height, bool isHeader, bool isFooter, bool isSlideNum, bool isDateTime);
    }
}

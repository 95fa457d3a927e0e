using Talretec.Controls;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Draws the theme preview that HslPreviewThemeShow shows, at the given size.
    /// </summary>
    public interface IHslDrawPreviewThemeShow
    {
        Image GetImage(double width, double height);
    }
}

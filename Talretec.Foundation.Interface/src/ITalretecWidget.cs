/*
 * Extends a view with layout. It adds size and its limits, actual size, alignment, margin, a
 * description and a font size. It also adds read-only visibility and command-enabled states, and
 * it can attach a context menu.
 */
namespace Talretec.Foundation.Interface
{
    using System.Windows;

    public interface ITalretecWidget : ITalretecView
    {
        double Width { get; set; }
        double Height { get; set; }
        double MinWidth { get; set; }
        double MinHeight { get; set; }
        double MaxWidth { get; set; }
        double MaxHeight { get; set; }
        double ActualWidth { get; }
        double ActualHeight { get; }

        AttrType.VertAlign VertAlign { get; set; }
        AttrType.HorizAlign HorizAlign { get; set; }
        Thickness Margin { get; set; }
        string Desc { get; set; }
        double FontSize { get; set; }

        bool IsCommandEnabled { get; }

        /// <summary>
        /// This is write-only, so callers can set the tab order but cannot read it back through
        /// this interface.
        /// </summary>
        int TabIndex { set; }

        bool IsVisible { get; }

        void SetContextMenu(ITalretecContextMenu contextMenu);
    }
}

using System.Windows;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Places the children of a thumbnail panel from their measured sizes.
    /// </summary>
    public interface IHslThumbnailLayoutStrategy
    {
        /// <summary>
        /// Size that all placed children take together, after Calculate.
        /// </summary>
        Size ResultSize { get; }

        void Calculate(Size availableSize, Size[] measures);

        /// <summary>
        /// Place of the child at the given order.
        /// </summary>
        Rect GetPosition(int index);

        /// <summary>
        /// Order of the place that holds the point, or -1.
        /// </summary>
        int GetIndex(Point position);

        /// <summary>
        /// True stacks the children one under another; false lets them flow in rows.
        /// </summary>
        void SetStackPanel(bool isStack);
    }
}

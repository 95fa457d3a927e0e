using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// The panel that lays out the thumbnails of a thumbnail list or tree: item sizes and places,
    /// items per row and the visible range.
    /// </summary>
    public interface IHslThumbnailPanel
    {
        ScrollViewer ScrollOwner { get; set; }
        Orientation Orientation { get; set; }
        bool IsStopMeasureChild { get; set; }
        void InitItemSize();
        int GetItemCountPerRow(int index, bool isMax);
        KeyValuePair<int, int> GetVisibleThumbnailIndex(bool isIntersect);
        Rect GetItemRect(int index);
        Size GetItemSize();
    }
}

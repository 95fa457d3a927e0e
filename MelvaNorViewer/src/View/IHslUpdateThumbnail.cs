/*
 * Reports the item size of one page's thumbnail, looked up by page index.
 */
using System.Windows;

namespace Hsl.View
{
    public interface IHslUpdateThumbnail
    {
        Size GetItemSize(int pageIndex);
    }
}

using System.Windows;
using System.Windows.Input;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// A thumbnail panel that makes room for dragged items while they move over it.
    /// </summary>
    public interface IHslReorderPanel
    {
        void StartReordering(UIElement dragObject, int startIndex, bool isValidChildCache, bool isExistNewItem);
        int DoReordering(Point adornerPos, Point mousePos, MouseEventArgs e);
        int DoReordering();
        void StopReordering();
        void ResetReordering();
        void ResetMeasureCache();
    }
}

using Talretec.Controls.Widgets;

namespace Talretec.Controls
{
    /// <summary>
    /// An updater whose widget may be hidden by options (e.g. online services turned off); the
    /// user configuration dialog asks it before listing the widget.
    /// </summary>
    public interface IOptionalVisibility
    {
        bool IsVisible(Widget widget);
    }
}

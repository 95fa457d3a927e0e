using Talretec.Controls.Widgets;

namespace Talretec.Controls
{
    /// <summary>
    /// Refreshes a widget's enabled, checked, visible state and value for the update flag bits.
    /// </summary>
    public interface IUpdater
    {
        void Update(Widget widget, int flag);
    }
}

using System.Windows.Input;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// What the animation time line asks of the view that owns it.
    /// </summary>
    public interface ITimeLineCtrlSite
    {
        Cursor GetCursor(int type);
    }
}

/*
 * Enables a button only when the app proxy's caret position is 0, refreshing on flag -1 or 4; the
 * four empty subclasses below reuse this rule unchanged for the &, Enter, Left and Right buttons.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace EqEditor
{
    public class EqOnlyVisualEditUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            if (flag == -1 || flag == 4)
            {
                Button item = widget as Button;
                if (item == null)
                    return;
                item.IsEnabled = EqEditorApp.Instance.AppProxy.GetCaretPos() == 0 ? true : false;
            }

        }
    }

    // &
    public class EqAmpUpdater : EqOnlyVisualEditUpdater
    { }

    // Enter
    public class EqEnterUpdater : EqOnlyVisualEditUpdater
    { }

    // Left
    public class EqGoLeftUpdater : EqOnlyVisualEditUpdater
    { }

    // Right
    public class EqGoRightUpdater : EqOnlyVisualEditUpdater
    { }
}

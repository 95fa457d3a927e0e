/*
 * Base for frame widget updaters: Update is empty, and CheckDRMEnable gates the work of
 * subclasses. It returns false without a widget or engine, true without a command, and otherwise
 * the frame site's answer for the current frame.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    public class FrameUpdater : IUpdater
    {
        protected bool CheckDRMEnable(Widget widget, int flag)
        {
            if (widget == null || widget.Engine == null)
                return false;

            if (widget.CommandRef == null)
                return true;

            return widget.Engine.FrameSite.CheckDRMEnable(widget.CommandRef, flag, widget.Engine.FrameSite.CurrentFrame);
        }

        public virtual void Update(Widget widget, int flag)
        {
        }
    }
}

/*
 * Copies the title of the frame window that contains a Label widget into the label's caption.
 * Nothing changes if the widget is not a Label or no enclosing frame window is found.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    internal sealed class TitleBarTextUpdater : FrameUpdater
    {
        #region FrameUpdater Impl

        public override void Update(Widget widget, int flag)
        {
            Label label = widget as Label;
            if (label != null)
            {
                FrameWindowImpl frameWindow = Controls.Views.Util.FindParent<FrameWindowImpl>(widget.GetNativeImpl());
                if (frameWindow != null)
                {
                    label.Caption = frameWindow.Title;
                }
            }
        }
        #endregion //FrameUpdater Impl
    }
}

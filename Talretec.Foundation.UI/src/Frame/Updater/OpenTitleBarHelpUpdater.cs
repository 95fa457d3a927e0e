/*
 * For a Button that passes the DRM check, sets the tooltip to its caption followed by the first
 * shortcut bound to OpenTitleBarHelp. For example, caption "Help" and shortcut "F1" give "Help
 * <F1>". With no shortcut, the tooltip is left as it is.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// OpenTitleBarHelpUpdater for Frame

    /// </summary>
    internal class OpenTitleBarHelpUpdater : FrameUpdater
    {
        public override void Update(Widget widget, int flag)
        {
            // DRM
            if (!this.CheckDRMEnable(widget, flag))
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            string shortCutStr = widget.Engine.FrameSite.GetFirstShortCutString("OpenTitleBarHelp");
            if (!string.IsNullOrEmpty(shortCutStr))
                button.ToolTip = string.Format("{0} <{1}>", button.Caption, shortCutStr);
        }
    }
}

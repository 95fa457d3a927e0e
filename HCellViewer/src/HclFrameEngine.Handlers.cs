using System;
using Talretec.Controls.Widgets;

namespace Hcl
{
    partial class HclFrameEngine
    {
        /// <summary>
        /// The office clipboard list came on the screen: the engine fills it as a clipboard site.
        /// </summary>
        private static void clipboard_Initialized(object sender, EventArgs eventArgs)
        {
            Talretec.Office.Controls.Widgets.Clipboard clipboard = sender as Talretec.Office.Controls.Widgets.Clipboard;
            if (clipboard != null && HclApp.Instance.AppProxy != null)
            {
                HclApp.Instance.AppProxy.RegisterClipboardSite(clipboard);
            }
        }

        private static void clipboard_Uninitialized(object sender, EventArgs eventArgs)
        {
            Talretec.Office.Controls.Widgets.Clipboard clipboard = sender as Talretec.Office.Controls.Widgets.Clipboard;
            if (clipboard != null && HclApp.Instance.AppProxy != null)
            {
                HclApp.Instance.AppProxy.UnregisterClipboardSite(clipboard);
            }
        }

        /// <summary>
        /// The font list opens: its items are refreshed so that the fonts used last come first.
        /// </summary>
        private static void fontNameCombo_DropdownOpened(object sender, EventArgs eventArgs)
        {
            Widget widget = sender as Widget;
            if (widget != null)
            {
                widget.Update(HclUpdateFlag.AllUpdate);
            }
        }
    }
}

/*
 * Sets the zoom menu entry's caption to the frame's current zoom followed by a percent sign.
 * Buttons that are not in a submenu are left untouched.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System.Text;

namespace Hsl.Updater.View
{
    /// <summary>
    /// Only the menu-item form shows the zoom as a caption, e.g. a zoom of 75 gives "75%".
    /// </summary>
    internal class ZoomDlgUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            var button = widget as Button;
            if (button == null)
            {
                return;
            }

            // Outside a submenu the caption is left as it is. A missing frame or UI helper also
            // leaves the caption unchanged.
            if (button.ContainerType == ContainerType.Submenu)
            {
                var hslFrame = HslApp.Instance.Current;
                if (hslFrame == null)
                {
                    return;
                }

                var uiHelper = hslFrame.GetUIHelper();
                if (uiHelper == null)
                {
                    return;
                }

                // No culture is given, so the number is formatted with the current culture.
                var sb = new StringBuilder();
                sb.AppendFormat("{0}%", uiHelper.GetZoom());
                button.Caption = sb.ToString();
            }
        }
    }
}

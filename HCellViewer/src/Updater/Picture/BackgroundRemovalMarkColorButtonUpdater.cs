/*
 * Refreshes a background-removal mark color button from the current frame's UIHelper. The widget
 * id picks either the foreground or the background mark. The helper's pair supplies the enabled
 * flag in Key and a packed uint color in Value.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using Talretec.Util;
using System.Windows.Media;
using HclAppModule;
using BrineVo;

namespace Hcl.Updater.Picture
{
    internal class BackgroundRemovalMarkColorButtonUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // The update ends with the widget unchanged if it is not a ColorButton, or if the
            // frame, the helper or the id is missing.
            ColorButton colorButton = null;
            if (widget is ColorButton)
            {
                colorButton = widget as ColorButton;
            }
            if (colorButton == null) return;

            if (string.IsNullOrEmpty(widget.Id) == true) return;

            KeyValuePair<bool, uint> markColor;

            // Ids other than these two return before IsEnabled is touched, so such buttons keep
            // whatever state they had.
            if (widget.Id.Equals("IDC_BackgroundRemovalMarkForegroundColor"))
            {
                markColor = uiHelper.GetBackgroundRemovalMarkColor(BackgroundRemovalMarkType.FOREGROUND);
            }
            else if (widget.Id.Equals("IDC_BackgroundRemovalMarkBackgroundColor"))
            {
                markColor = uiHelper.GetBackgroundRemovalMarkColor(BackgroundRemovalMarkType.BACKGROUND);
            }
            else
            {
                return;
            }

            bool enable = markColor.Key;
            uint color = markColor.Value;

            colorButton.IsEnabled = enable;

            Color colorWithoutTransparency = ColorUtil.ConvertFromUInt32ToColor(color);
            // Alpha is forced to 255, so the swatch is always opaque even when the packed value
            // carries a lower alpha.
            colorWithoutTransparency.A = 255;

            ColorInfo colorInfo = new ColorInfo(colorWithoutTransparency);
            colorButton.ColorInfo = colorInfo;
        }
    }
}

/*
 * Reads the active view's zoom state and, for buttons hosted in a tool box, shows a named caption
 * for page-width, page-fit or text-fit zoom, or otherwise the zoom percentage. Other widgets are
 * left unchanged.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Controls.Widgets;
using System;
using System.Text;

namespace Hword.Updater.View
{
    class ZoomDlgUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            int type = 0;
            float percent = 0.0f;
            // Both values are filled through ref parameters before the widget type is checked.
            HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView.GetViewProxy().GetZoomState(ref type, ref percent);

            Button button = widget as Button;
            if (button != null && button.ContainerType == ContainerType.ToolBox)
            {
                string caption = null;
                if (type == ZoomDlg.Toolbar_ZoomPageWidth)
                    caption = HwordApp.StringManager.GetString("IDS_ZoomWidth");
                else if (type == ZoomDlg.Toolbar_ZoomPageFit)
                    caption = HwordApp.StringManager.GetString("IDS_ZoomFit");
                else if (type == ZoomDlg.Toolbar_ZoomTextFit)
                    caption = HwordApp.StringManager.GetString("IDS_ZoomFitText");
                else
                {
                    // The fraction is scaled by 100 and rounded, so 0.75 shows as "75%".
                    caption = string.Format("{0}%", (int)Math.Round(percent * 100));
                }
                button.Caption = caption;
            }
        }
    }
}

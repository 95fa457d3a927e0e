/*
 * Sends a picked color's ARGB value to the current frame for this action and records the color in
 * the recent colors.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Hwp.Dlg;
using HwpAppModule;
using HwpDialogModule;

namespace Hwp.Actor
{
    internal class HwpFrameColorPickerActor : HwpFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			
            ColorPicker colorPicker = args.Sender as ColorPicker;
            if (colorPicker == null)
                return false;
			
			// Assumes a current frame exists and the picker has a non-null CurrentColor.
			HwpFrameWidgetEventHandleHelper.OnColorChange(hwpFrame.FrameProxy, colorPicker.CurrentColor.Argb, ActionId);

			// The recent entry is keyed by the picker's Id, or by its command name when the Id is
			// empty.
			string id = colorPicker.Id;
			if (string.IsNullOrEmpty(id))
				id = colorPicker.CommandRef.Name;
			((OfficeRecentManager)HwpApp.RecentManager).AddColor(HwpApp.PathManager.AppName, colorPicker.CurrentColor, 10, id);

            return true;
        }
    }
}

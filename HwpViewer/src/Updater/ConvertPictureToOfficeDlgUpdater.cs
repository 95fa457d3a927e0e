/*
 * Hides the widget while the "TFOffice" framework option is set and shows it otherwise. The test
 * sits in IsVisible from IOptionalVisibility, which answers without changing the widget, and
 * OnVisible applies that answer.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using HwpEngineWrapper;
using Talretec.Office.Util;
using HwpAppModule;
using Talretec.Controls.Views;

namespace Hwp.Updater
{
    class ConvertPictureToOfficeDlgUpdater : HwpUpdater, Talretec.Controls.IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                return false;
            }

            return true;
        }
        protected override void OnVisible(Widget widget)
        {

            if (IsVisible(widget) == false)
            {
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }
            widget.Visibility = AttrType.Visibility.Show;
        }
    }
}

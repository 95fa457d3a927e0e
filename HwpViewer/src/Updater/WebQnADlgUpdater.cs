/*
 * Applies the same rule as the feedback updater: the widget is shown only when neither "TFOffice"
 * nor "DisableOnlineService" is set. IsVisible answers without changing the widget, and OnVisible
 * runs the base handler first, then sets Show or Hide from that answer.
 */
using Talretec.Foundation.Interface;
using HwpAppModule;
using Talretec.Office.Util;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hwp.Updater
{
    class WebQnADlgUpdater : HwpUpdater, Talretec.Controls.IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("TFOffice") ||
                widget.Engine.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }

            return true;
        }
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (IsVisible(widget) == false)
            {
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }
            widget.Visibility = AttrType.Visibility.Show;
        }
    }
}

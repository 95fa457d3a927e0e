/*
 * Shows the widget only when neither "TFOffice" nor "DisableOnlineService" is set; either option
 * alone hides it. IsVisible from IOptionalVisibility holds the test, and OnVisible applies it
 * after the base handler, so the final visibility set here comes from that answer.
 */
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using Talretec.Controls.Widgets;
using HwpEngineWrapper;
using Talretec.Controls.Views;

namespace Hwp.Updater
{
    class UserFeedbackDlgUpdater : HwpUpdater, Talretec.Controls.IOptionalVisibility
    {
        public bool IsVisible(Talretec.Controls.Widgets.Widget widget)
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

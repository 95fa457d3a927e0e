using Talretec.Foundation.Interface;
using Talretec.Foundation.Program;
using Talretec.Office.Util;
using Talretec.Controls.Widgets;
using Talretec.Controls.Forms;
using Talretec.Controls.Utils;
using HwpEngineWrapper;
using Talretec.Controls.Views;
using Talretec.Controls.Managers;
using Talretec.Controls.Services.Navigation;
using Talretec.Foundation.Controls;
using Talretec.Controls.ViewDelegaters;

namespace Hwp.Updater
{
    /// <summary>
    /// Follows the same rule as the web Q&amp;A entry: TFOffice or DisableOnlineService hides it,
    /// and only when neither is set is it shown.
    /// </summary>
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

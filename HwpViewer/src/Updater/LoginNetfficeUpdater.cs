/*
 * Keeps a Netffice login/logout entry in step with the session state. Each update picks a caption
 * string id from two checks: IsCustomNetffice, and whether a session is found for the Netffice
 * drive URL. It then sets the looked-up text on menu items. Enabling follows the action manager's
 * state for HWPAID_NETFFICE_LOGINOUT, and visibility follows NetfficeUtil.IsVisibleDramezaSpace
 * through IsVisible.
 */
using System.Text;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using HwpAppModule;
using Talretec.Controls.Widgets;
using BrineVo;
using HwpEngineWrapper;
using Talretec.Controls.Views;

namespace Hwp.Updater
{
    class LogInNetfficeUpdater : HwpUpdater, Talretec.Controls.IOptionalVisibility
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            bool isCustomNetffice = HwpNativeUtilFuncCaller.IsCustomNetffice();
            // Both checks run on every update, even when the widget is not a menu item and nothing
            // gets changed.
            bool isLogined = new NetfficeUtilProxy().FindSessionByNetfficeDriveUrl();

            if (widget is MenuItemBase)
            {
                string hanSpaceUpdateText = string.Empty;

                if (isCustomNetffice == true)
                {
                    // Example: custom Netffice with a session gives IDS_LOGOUT_NETFFICE_EDU;
                    // non-custom Netffice without one gives IDS_LogInNetffice.
                    hanSpaceUpdateText = ((isLogined == true) ? "IDS_LOGOUT_NETFFICE_EDU" : "IDS_LOGIN_NETFFICE_EDU");
                }
                else
                {
                    hanSpaceUpdateText = ((isLogined == true) ? "IDS_LogOutNetffice" : "IDS_LogInNetffice");
                }

                string loginText = HwpApp.StringManager.GetString(hanSpaceUpdateText, false);
                (widget as MenuItemBase).Caption = loginText;
            }
        }
        protected override bool OnIsEnabled()
        {
            // The base OnIsEnabled is not consulted; only the action manager decides.
            return TalretecActionManager.GetInstance().IsEnabledAction(Hwp.Dlg.HwpAID.HWPAID_NETFFICE_LOGINOUT);
        }

        public bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework) == false)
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

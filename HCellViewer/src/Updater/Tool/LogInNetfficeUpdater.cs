/*
 * Sets a button's caption and image from the login session state and the custom variant, and shows
 * it only while the framework allows that space.
 */
using System.Drawing;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BrineVo;
using BriraTor;

namespace Hcl.Updater.Tool
{
    class LogInNetfficeUpdater : HclUpdater, IOptionalVisibility
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (null == (object)button)
            {
                return;
            }

            NetfficeUtilProxy netfficeUtilProxy = new NetfficeUtilProxy();

            // The session state decides both the caption key and the image, so both flip together
            // when the session changes.
            bool loginNetffice = netfficeUtilProxy.FindSessionByNetfficeDriveUrl();

            string strCaption = string.Empty;
            // Picks one of four keys. The custom variant with a session gives the EDU logout key,
            // and without one the EDU login key. Otherwise the choice is between the plain logout
            // and login keys.
            if (netfficeUtilProxy.IsCustomNetffice())
            {
                if (true == loginNetffice)
                {
                    strCaption = "IDS_LOGOUT_NETFFICE_EDU";
                }
                else
                {
                    strCaption = "IDS_LOGIN_NETFFICE_EDU";
                }
            }
            else if (true == loginNetffice)
            {
                strCaption = "IDS_LogOutNetffice";
            }
            else
            {
                strCaption = "IDS_LogInNetffice";
            }

            // The image depends only on the session state, not on the custom variant.
            if (true == loginNetffice)
            {
                (widget as Button).Image = HclDlgApp.ImageManager.GetImage("sm_logoutnetffice.png");
            }
            else
            {
                (widget as Button).Image = HclDlgApp.ImageManager.GetImage("sm_loginnetffice.png");
            }

            if (false == string.IsNullOrEmpty(strCaption))
            {
                button.Caption = HclApp.ControlEngine.StringManager.GetString(strCaption);
            }
        }

        /// <summary>
        /// Visible only while IsVisibleDramezaSpace is true for the widget's framework.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            if (false == NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework))
            {
                return false;
            }

            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            // The base runs first, and then this result overrides its visibility.
            base.OnVisible(widget);

            if (false == IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Collapse;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }
    }
}

/*
 * Sets the button's caption from a string key chosen by whether the custom variant is active, and
 * shows the widget only while the framework allows that space.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BrineVo;
using BriraTor;

namespace Hcl.Updater.Tool
{
    class SaveNetfficeDlgUpdater : HclUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Non-button widgets are ignored. The default key gives way to the EDU save-as key when
        /// IsCustomNetffice is true, and the key is then resolved through the engine's string
        /// manager.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (null == (object)button)
            {
                return;
            }

            NetfficeUtilProxy netfficeUtilProxy = new NetfficeUtilProxy();

            string strCaption = "IDS_SaveNetfficeDlg";
            if (netfficeUtilProxy.IsCustomNetffice())
            {
                strCaption = "IDS_SAVE_AS_NETFFICE_EDU";
            }

            if (false == string.IsNullOrEmpty(strCaption))
            {
                button.Caption = HclApp.ControlEngine.StringManager.GetString(strCaption);
            }
        }

        /// <summary>
        /// Visibility depends only on IsVisibleDramezaSpace for the widget's framework.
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

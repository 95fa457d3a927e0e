/*
 * Drives a Netffice load entry in two steps. On update, menu items get the IDS_OPEN_NETFFICE_EDU
 * caption when IsCustomNetffice reports true. On visibility, the widget is shown only when
 * NetfficeUtil.IsVisibleDramezaSpace accepts the framework. IsVisible, from IOptionalVisibility,
 * holds that test, so OnVisible and direct callers get the same answer.
 */
using System.Text;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using HwpAppModule;
using Talretec.Controls.Widgets;
using BrineVo;

namespace Hwp.Updater
{
    class LoadNetfficeDlgUpdater : HwpUpdater, Talretec.Controls.IOptionalVisibility
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            bool isCustomNetffice = HwpNativeUtilFuncCaller.IsCustomNetffice();

            // Other widget types, and the non-custom case, keep their existing caption.
            if (isCustomNetffice == true && widget is MenuItemBase)
            {
                string hanSpaceLoadText = HwpApp.StringManager.GetString("IDS_OPEN_NETFFICE_EDU", false);
                (widget as MenuItemBase).Caption = hanSpaceLoadText;
            }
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

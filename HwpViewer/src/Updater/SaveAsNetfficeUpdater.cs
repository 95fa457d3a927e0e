/*
 * Hides the widget while "DisableOnlineService" is set and shows it otherwise, after the base
 * visibility handler runs. On update, when IsCustomNetffice reports true, menu items receive the
 * IDS_SAVE_AS_NETFFICE_EDU caption; otherwise the caption stays as it is.
 */
using Talretec.Foundation.Interface;
using HwpAppModule;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using HwpEngineWrapper;
using BrineVo;
using Talretec.Controls.Views;

namespace Hwp.Updater
{
    class SaveAsNetfficeUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            widget.Visibility = widget.Engine.Framework.IsOption("DisableOnlineService") ?
                AttrType.Visibility.Hide : AttrType.Visibility.Show;
        }
        // Edu. Edit Text
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Queried on every update, whatever the flag.
            bool isCustomNetffice = HwpNativeUtilFuncCaller.IsCustomNetffice();

            if (isCustomNetffice == true && widget is MenuItemBase)
            {
                string hanSpaceSaveText = HwpApp.StringManager.GetString("IDS_SAVE_AS_NETFFICE_EDU", false);
                (widget as MenuItemBase).Caption = hanSpaceSaveText;
            }
        }
    }
}

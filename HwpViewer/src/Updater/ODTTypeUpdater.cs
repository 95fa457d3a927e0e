/*
 * Two updaters show their widget only when HwpNativeUtilFuncCaller.IsInstalledODTEditor reports an
 * installed ODT editor, and hide it otherwise. The native check is called on each visibility pass
 * rather than stored here, and the base OnVisible is not called.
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
    class ODTTypeDocumentUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            widget.Visibility = HwpNativeUtilFuncCaller.IsInstalledODTEditor() ? AttrType.Visibility.Show : AttrType.Visibility.Hide;
        }
    }

    class SendToODTUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            widget.Visibility = HwpNativeUtilFuncCaller.IsInstalledODTEditor() ? AttrType.Visibility.Show : AttrType.Visibility.Hide;
        }
    }
}

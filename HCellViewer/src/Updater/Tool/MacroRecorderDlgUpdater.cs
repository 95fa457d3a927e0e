/*
 * Hides the record-macro status-bar widget while a macro is being recorded, and ties it to the
 * RecordMacro status-bar id.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.UI;

namespace Hcl.Updater.Tool
{
    class MacroRecorderDlgUpdater : Hcl.Updater.StatusBar.StatusBarWidgetUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // Acts only when the base left the widget shown and it is a status-bar widget. With no
            // frame or DocProxy, the base's visibility stands; StopRecordMacroUpdater applies the
            // reverse rule.
            if (AttrType.Visibility.Show == widget.Visibility &&
                true == IsStatusBarWidget(widget))
            {
                HclFrame frame = HclApp.Instance.Current;
                if (null != frame && null != (object)frame.DocProxy &&
                    true == frame.DocProxy.IsMacroRecord())
                {
                    widget.Visibility = AttrType.Visibility.Collapse;
                }
            }
        }

        protected override HclStatusbarManager.Id GetContextId()
        {
            return HclStatusbarManager.Id.RecordMacro;
        }

    }
}

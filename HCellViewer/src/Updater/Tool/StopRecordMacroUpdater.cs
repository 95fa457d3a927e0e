/*
 * Hides the stop-recording status-bar widget unless a macro is being recorded, and ties it to the
 * RecordMacro status-bar id.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    class StopRecordMacroUpdater : Hcl.Updater.StatusBar.StatusBarWidgetUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // Acts only when the base left the widget shown and it is a status-bar widget. This is
            // the reverse of MacroRecorderDlgUpdater, so one of the two is collapsed at any time.
            if (AttrType.Visibility.Show == widget.Visibility &&
                true == IsStatusBarWidget(widget))
            {
                HclFrame frame = HclApp.Instance.Current;
                if (null != frame && null != (object)frame.DocProxy &&
                    false == frame.DocProxy.IsMacroRecord())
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

/*
 * Runs an add-on action when a widget fires. The widget's automation id is mapped by the proxy to
 * an action number, and the current frame executes that action. A sender that isn't a widget,
 * missing automation info, no mapped id or no current frame makes OnRun return false.
 */
using HclAppModule;

namespace Hcl.Actor.Addon
{
    class AddonActionActor : HclFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Talretec.Controls.Widgets.Widget widget = args.Sender as Talretec.Controls.Widgets.Widget;
            if (widget == null)
                return false;

            Talretec.Office.Util.WidgetAutomationInfo widgetInfo = widget.AutomationInfo as Talretec.Office.Util.WidgetAutomationInfo;
            if (widgetInfo == null)
                return false;

            // An id that maps to zero or below counts as unknown, so nothing is executed.
            int nActionId = HclAddonActionManagerProxy.GetActionId(widgetInfo.Aid);
            if (nActionId <= 0)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.ExecuteAction(nActionId);
        }

        protected override bool OnIsEnabled(HclCommand command)
        {
            return true;
        }
    }
}

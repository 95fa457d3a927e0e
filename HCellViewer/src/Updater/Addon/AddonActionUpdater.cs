/*
 * Keeps a widget tied to an add-on action in step with that action. Update and OnUpdate both stop
 * for widgets that FrameAutomationUtil rejects or that have no WidgetAutomationInfo. They disable
 * the widget when HclAddonActionManagerProxy maps its Aid to an id of zero or less. Otherwise
 * OnUpdate sets the widget's image and UI from that id.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using HclAppModule;
using BrineVo;
namespace Hcl.Updater.Addon
{
    class AddonActionUpdater : HclUpdater
    {
		public override void Update(Widget widget, int flag)
		{
			if (!FrameAutomationUtil.IsUpdateWiget(widget))
			{
				return;
			}
			WidgetAutomationInfo widgetAutomationInfo = widget.AutomationInfo as WidgetAutomationInfo;
			if (widgetAutomationInfo == null)
			{
				return;
			}
			if (HclAddonActionManagerProxy.GetActionId(widgetAutomationInfo.Aid) <= 0)
			{
				if (widget.IsEnabled)
				{
					widget.IsEnabled = false;
				}
				return;
			}
			// An HclCommand's ActionId gets AddonActionManagerProxy's start id, not the id looked
			// up above, and then the base update runs.
			if (widget != null && widget.CommandRef is HclCommand)
			{
				(widget.CommandRef as HclCommand).ActionId = AddonActionManagerProxy.GetAddonActionIdStart();
				base.Update(widget, flag);
			}
		}

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (!FrameAutomationUtil.IsUpdateWiget(widget))
			{
				return;
			}
			WidgetAutomationInfo widgetAutomationInfo = widget.AutomationInfo as WidgetAutomationInfo;
			if (widgetAutomationInfo == null)
			{
				return;
			}
			int actionId = HclAddonActionManagerProxy.GetActionId(widgetAutomationInfo.Aid);
			if (actionId <= 0)
			{
				if (widget.IsEnabled)
				{
					widget.IsEnabled = false;
				}
				return;
			}
			FrameAutomationUtil.SetImage(widget, actionId);
			FrameAutomationUtil.UpdateUI(widget, actionId);
		}
	}
}

using System.Windows.Automation.Peers;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// AutomationPeer of one time line row. It gives the row's caption as its name.
    /// </summary>
    public class HslAnimationTimelineListItemAutomationPeer : ListBoxItemWrapperAutomationPeer
    {
        public HslAnimationTimelineListItemAutomationPeer(HslAnimationTimelineListItem owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "HslAnimationTimelineListItem";
        }

        protected override string GetNameCore()
        {
            HslAnimationTimelineListItem item = this.Owner as HslAnimationTimelineListItem;
            if (item == null || string.IsNullOrEmpty(item.Caption))
                return base.GetNameCore();
            return item.Caption;
        }
    }
}

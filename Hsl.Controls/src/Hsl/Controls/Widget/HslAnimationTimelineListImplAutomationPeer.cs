/*
 * Exposes a timeline list and its entries to UI Automation. The list peer creates one item peer
 * per data item and passes itself in as the owning selector. Each item peer reports itself as a
 * ListBoxItem-class list item named after its caption.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

using Talretec.Controls.Native;
using Talretec.Controls.Widgets.Automations;

namespace Hsl.Controls.Widget
{
    public class HslAnimationTimelineListDataAutomationPeer : SelectorItemAutomationPeer
    {
        public HslAnimationTimelineListDataAutomationPeer(object item, SelectorAutomationPeer peer)
            : base(item, peer)
        { }

        protected override string GetClassNameCore()
        {
            return "ListBoxItem";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override string GetNameCore()
        {
            // Items of any other type, or null, get an empty name instead of a type name.
            var data = Item as HslAnimationTimelineListItem;
            if (data == null)
            {
                return string.Empty;
            }

            return data.Caption;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returning null means the item reports no child peers of its own.
            return null;
        }
    }

    public class HslAnimationTimelineListImplAutomationPeer : WrapperSelectorAutomationPeer
    {
        public HslAnimationTimelineListImplAutomationPeer(HslAnimationTimelineListImpl owner)
            : base(owner)
        { }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Runs once per data item; the item peer gets this list peer as its owning selector.
            return new HslAnimationTimelineListDataAutomationPeer(item, this);
        }

        protected override string GetClassNameCore()
        {
            return "HslAnimationTimelineListImpl";
        }

        protected override string GetNameCore()
        {
            return string.Empty;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }
    }
}

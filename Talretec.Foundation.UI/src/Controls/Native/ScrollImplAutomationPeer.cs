/*
 * Describes ScrollImpl to UI Automation as a scroll bar named Scroll, and exposes at most one
 * child, the peer of its UIElement content.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native {
    public class ScrollImplAutomationPeer : GuidFrameworkElementAutomationPeer {
        public ScrollImplAutomationPeer(ScrollImpl owner) : base(owner) { }
        protected override string GetClassNameCore() { return "ScrollImpl"; }

        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore() {
            return AutomationControlType.ScrollBar;
        }
        protected override string GetNameCore() {
            return "Scroll";
        }

        /// <summary>
        /// Counts as a control element only when the owner is not part of another control's
        /// template, or when its templated parent is a ContentPresenter. The owner is cast directly
        /// to ScrollViewer.
        /// </summary>
        protected override bool IsControlElementCore() {
            ScrollViewer viewer = (ScrollViewer)this.Owner;
            DependencyObject templatedParent = viewer.TemplatedParent;
            return templatedParent == null || templatedParent is ContentPresenter;
        }

        protected override List<AutomationPeer> GetChildrenCore() {
            ScrollImpl scrollPreimpl = this.Owner as ScrollImpl;
            // Content that is missing or is not a UIElement yields null rather than an empty list.
            if (scrollPreimpl == null || scrollPreimpl.Content == null || !(scrollPreimpl.Content is UIElement)) { return null; }

            List<AutomationPeer> children = null;
            // If no peer can be created for the content, children stays null and null is returned.
            AutomationPeer child = UIElementAutomationPeer.CreatePeerForElement(scrollPreimpl.Content as UIElement);
            if (child != null)
            {
                if (children == null)
                {
                    children = new List<AutomationPeer>();
                }
                children.Add(child);
            }
            return children;
        }
    }
}

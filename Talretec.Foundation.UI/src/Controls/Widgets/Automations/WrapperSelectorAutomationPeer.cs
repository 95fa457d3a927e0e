/*
 * Presents a Selector to UI automation as a List, reporting the owner's runtime type name as its
 * class and ListBoxItem peers for its items. Dispose only sets a flag, and from then on
 * GetChildrenCore reports no children.
 */
using System;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Widgets.Automations
{
    /// <summary>
    /// 목록형 구현(Selector)의 AutomationPeer. 구현이 인스턴스로 가지며, 구현이 해제되면 함께 해제되어
    /// 그 뒤로는 항목을 내보내지 않는다.
    /// </summary>
    public class WrapperSelectorAutomationPeer : SelectorAutomationPeer, IDisposable
    {
        private bool disposed = false;

        public WrapperSelectorAutomationPeer(Selector owner) : base(owner)
        {
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            return new ListBoxItemAutomationPeer(item, this);
        }

        protected override string GetClassNameCore()
        {
            return Owner.GetType().Name;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.List;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Once disposed, the base is not consulted at all, and null is returned rather than an
            // empty list.
            if (this.disposed)
                return null;
            return base.GetChildrenCore();
        }

        public void Dispose()
        {
            // Nothing is released here, and repeated calls change nothing further; class name and
            // control type are still answered afterwards.
            this.disposed = true;
        }
    }
}

/*
 * Reports the element's Uid as its automation id whenever the usual id is missing.
 */
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 요소의 Uid(없으면 Name)를 AutomationId로 내보내는 AutomationPeer
    /// </summary>
    public class GuidFrameworkElementAutomationPeer : FrameworkElementAutomationPeer
    {
        public GuidFrameworkElementAutomationPeer(FrameworkElement owner) : base(owner)
        {
        }

        protected override string GetAutomationIdCore()
        {
            // The base peer's id, the AutomationProperties.AutomationId or else the element's
            // Name, wins; Uid is used only when that is null or empty.
            string id = base.GetAutomationIdCore();
            if (string.IsNullOrEmpty(id))
                id = this.Owner.Uid;
            return id;
        }
    }
}

using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 하위 패널이 있는 RadioImpl의 AutomationPeer: 안쪽 라디오 단추와 하위 패널을 자식으로 둔다.
    /// </summary>
    public class RadioImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public RadioImplAutomationPeer(RadioImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "RadioImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Group;
        }

        protected override string GetNameCore()
        {
            RadioImpl radioImpl = this.Owner as RadioImpl;
            // A null Caption gives an empty name, not the base name. An empty Caption is returned
            // as it is.
            return (radioImpl != null && radioImpl.Caption != null) ? radioImpl.Caption : string.Empty;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            RadioImpl radioImpl = this.Owner as RadioImpl;
            if (radioImpl == null)
                return null;

            List<AutomationPeer> children = new List<AutomationPeer>();
            // Order is fixed: the inner radio button first, then the sub panel. Null elements and
            // elements without a peer are skipped.
            foreach (UIElement element in new UIElement[] { radioImpl.InnerRadioButton, radioImpl.SubPanel })
            {
                if (element == null)
                    continue;
                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(element);
                if (peer != null)
                    children.Add(peer);
            }
            // Returns null rather than an empty list when neither element yields a peer.
            return children.Count > 0 ? children : null;
        }
    }
}

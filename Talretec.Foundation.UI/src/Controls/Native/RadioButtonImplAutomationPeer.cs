using System.Text;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// RadioButtonImpl의 AutomationPeer. 제목을 이름으로 내보낸다.
    /// </summary>
    public class RadioButtonImplAutomationPeer : RadioButtonAutomationPeer
    {
        public RadioButtonImplAutomationPeer(RadioButtonImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "RadioButtonImpl";
        }

        protected override string GetNameCore()
        {
            RadioButtonImpl radioButtonImpl = this.Owner as RadioButtonImpl;
            // When the owner is not a RadioButtonImpl or its Caption is null or empty, this falls
            // back to the base name, so a blank caption never hides the default name.
            if (radioButtonImpl == null || string.IsNullOrEmpty(radioButtonImpl.Caption))
                return base.GetNameCore();
            return radioButtonImpl.Caption;
        }
    }
}

using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Edit 위젯의 구현
    /// </summary>
    public class EditImpl : EditImplBase
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new EditImplAutomationPeer(this);
        }
    }
}

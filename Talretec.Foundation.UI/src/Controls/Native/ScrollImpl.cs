/*
 * A ScrollViewer that gives UI Automation its own ScrollImplAutomationPeer in place of the default
 * ScrollViewer peer.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 스크롤 영역 구현
    /// </summary>
    public class ScrollImpl : ScrollViewer
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new ScrollImplAutomationPeer(this);
        }
    }
}

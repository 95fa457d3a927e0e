/*
 * An automation peer for the frame window that reports a fixed class name and the window's title
 * as its name, with an empty string when there is no title.
 */
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 프레임 창의 AutomationPeer. 창 제목을 이름으로 내보낸다.
    /// </summary>
    public class FrameWindowImplAutomationPeer : WindowAutomationPeer
    {
        public FrameWindowImplAutomationPeer(FrameWindowImpl owner, Engine engine)
            : base(owner)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        protected override string GetClassNameCore()
        {
            return "FrameWindowImpl";
        }

        protected override string GetNameCore()
        {
            FrameWindowImpl frameWindowImpl = this.Owner as FrameWindowImpl;
            // A null title is turned into an empty string, so the peer never reports a null name.
            return (frameWindowImpl != null && frameWindowImpl.Title != null) ? frameWindowImpl.Title : string.Empty;
        }
    }
}

using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Access key mode of a frame window: menu tabs, quick menu and tool box controls.
    /// </summary>
    public sealed class FrameMnemonicManager : MnemonicManager
    {
        public FrameMnemonicManager(Engine engine, FrameWindow frame, FrameWindowImpl impl)
            : base(engine, frame, impl)
        {
        }
    }
}

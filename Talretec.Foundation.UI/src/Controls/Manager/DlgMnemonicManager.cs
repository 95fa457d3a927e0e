using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Access key mode of a dialog (entered with Alt).
    /// </summary>
    public sealed class DlgMnemonicManager : MnemonicManager
    {
        public DlgMnemonicManager(Engine engine, Dialog dialog, DialogImpl impl)
            : base(engine, dialog, impl)
        {
        }
    }
}

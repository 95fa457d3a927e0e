using System;
using BriraTor;
using XControl;

namespace HwpDialogModule
{
    /// <summary>
    /// The XControl manager of the HWP engine: the managed dialogs' calls to native dialog code
    /// (a control's value set or read by the engine's dialog logic) go to the engine.
    /// </summary>
    public class HwpXControlManager : XControlManager
    {
        public HwpXControlManager()
        {
        }

        protected override unsafe bool OnInvokeDialog(string dialogId, string ctrlId, string method, TalretecParameterSet args, TalretecParameterSet result)
        {
            return HwpEngine.InvokeDialog(dialogId, ctrlId, method, args == null ? null : args.GetNative(), result == null ? null : result.GetNative());
        }
    }
}

using System;
using System.Collections.Generic;
using BriraTor;
using HwpEngineNative;
using XControl;

namespace HwpDialogModule
{
    /// <summary>
    /// The XControl manager of the HWP engine: the managed dialogs' calls to native dialog code
    /// (a control's value set or read by the engine's dialog logic) go to the engine, and the
    /// engine's calls back to a dialog (filling it) go to that dialog; the engine shows its own
    /// dialogs through it.
    /// </summary>
    public class HwpXControlManager : XControlManager, IDialogSite
    {
        public HwpXControlManager()
        {
        }

        protected override unsafe bool OnInvokeDialog(string dialogId, string ctrlId, string method, TalretecParameterSet args, TalretecParameterSet result)
        {
            bool handled = HwpEngine.InvokeDialog(dialogId, ctrlId, method, args == null ? null : args.GetNative(), result == null ? null : result.GetNative());
            foreach (KeyValuePair<string, IntPtr> call in HwpEngine.TakeDialogCalls(dialogId))
            {
                TalretecParameterSet callArgs = new TalretecParameterSet((CTalretecParameterSet*)call.Value);
                TalretecParameterSet callResult = new TalretecParameterSet(0);
                XControlDialogImpl impl = null;
                foreach (XControlDialogImpl open in GetDialogImpls())
                    if (open.GetDialogID() == dialogId && open.GetDialogUI() != null)
                        impl = open;
                if (impl != null)
                    impl.GetDialogUI().Invoke(dialogId, call.Key, ref callArgs, ref callResult);
                callArgs.Dispose();
                callResult.Dispose();
            }
            return handled;
        }

        /// <summary>
        /// Shows the app's dialog of one of the engine's dialog ids modally; true on OK.
        /// </summary>
        public bool DoModal(string dialogId)
        {
            IDialogUI ui = CreateDialogUI(dialogId);
            if (ui == null)
                return false;
            TalretecParameterSet args = null;
            TalretecParameterSet result = new TalretecParameterSet(0);
            ui.Invoke(dialogId, "DoModal", ref args, ref result);
            bool ok = result.GetInt(1) == 1;
            result.Dispose();
            return ok;
        }
    }
}

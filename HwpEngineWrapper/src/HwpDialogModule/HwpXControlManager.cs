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
                IDialogUI ui = OpenDialog(dialogId);
                if (ui != null)
                    ui.Invoke(dialogId, call.Key, ref callArgs, ref callResult);
                callArgs.Dispose();
                callResult.Dispose();
            }
            return handled;
        }

        /// <summary>
        /// The dialog of dialogId opened last that is still joined; null when there is none.
        /// </summary>
        IDialogUI OpenDialog(string dialogId)
        {
            IDialogUI ui = null;
            foreach (XControlDialogImpl open in GetDialogImpls())
                if (open.GetDialogID() == dialogId && open.GetDialogUI() != null)
                    ui = open.GetDialogUI();
            return ui;
        }

        /// <summary>
        /// The text of a control of the open dialog of dialogId (its GetWindowText), as the
        /// engine's dialog code reads it; null when that dialog is not open.
        /// </summary>
        public string GetText(string dialogId, string ctrlId)
        {
            IDialogUI ui = OpenDialog(dialogId);
            return ui == null ? null : Call(ui, ctrlId, "GetWindowText", result => result.GetString(1));
        }

        /// <summary>
        /// Shows the app's dialog of one of the engine's dialog ids modally; true on OK.
        /// </summary>
        public bool DoModal(string dialogId)
        {
            IDialogUI ui = CreateDialogUI(dialogId);
            return ui != null && Call(ui, dialogId, "DoModal", result => result.GetInt(1) == 1);
        }

        /// <summary>
        /// Calls method without arguments on the control ctrlId of a dialog (the dialog itself
        /// for its own id) and reads the answer from the call's result.
        /// </summary>
        static T Call<T>(IDialogUI ui, string ctrlId, string method, Func<TalretecParameterSet, T> read)
        {
            TalretecParameterSet args = null;
            TalretecParameterSet result = new TalretecParameterSet(0);
            ui.Invoke(ctrlId, method, ref args, ref result);
            T answer = read(result);
            result.Dispose();
            return answer;
        }
    }
}

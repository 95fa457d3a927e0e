/*
 * Sends engine actions for a workbook to the native module. Each method turns the marker into its
 * workbook's native frame pointer with NativeOf, then passes that pointer, the action id and any
 * parameters to the matching Module1 function and returns its answer. HasParam needs no marker.
 * GetInstance hands out one lazily created instance.
 */
using System;
using BriraTor;

namespace HclAppModule
{
    /// <summary>
    /// Creates and runs the engine's actions on a marker (the frame's workbook); one instance for
    /// the app.
    /// </summary>
    public class HclActionManager : IActionManagerCli
    {
        private static HclActionManager s_instance = null;

        private HclActionManager()
        {
        }

        public static HclActionManager GetInstance()
        {
            if (s_instance == null)
            {
                s_instance = new HclActionManager();
            }
            return s_instance;
        }

        private static unsafe CHclFrame* NativeOf(HclMarker marker)
        {
            // A null marker, or a marker without a document proxy, gives a null frame pointer, and
            // that null pointer is still passed on to the native call.
            HclDocProxy doc = marker != null ? marker.GetDocProxy() : null;
            return doc != null ? (CHclFrame*)doc.GetNativePointer() : null;
        }

        public unsafe TalretecAction CreateAction(HclMarker marker, int actionID)
        {
            CTalretecAction* action = Module1.HclCreateAction(NativeOf(marker), actionID);
            // A null native action yields null rather than a wrapper around nothing.
            return (action != null) ? new TalretecAction(action) : null;
        }

        /// <summary>Runs the action with its dialog; returns the dialog's result (1: OK).</summary>
        public unsafe int DoAction(HclMarker marker, int actionID)
        {
            return Module1.HclDoAction(NativeOf(marker), actionID);
        }

        public unsafe bool ExecuteAction(HclMarker marker, int actionID)
        {
            return ExecuteAction(marker, actionID, null);
        }

        public unsafe bool ExecuteAction(HclMarker marker, int actionID, TalretecParameterSet set)
        {
            // A null set reaches the engine as a null pointer, and the two-argument overload
            // relies on this.
            return Module1.HclExecuteAction(NativeOf(marker), actionID, set != null ? set.GetNative() : null);
        }

        /// <summary>Whether the action takes a parameter set.</summary>
        public bool HasParam(int actionID)
        {
            return Module1.HclActionHasParam(actionID);
        }

        public unsafe bool IsEnabledAction(HclMarker marker, int actionID)
        {
            return Module1.HclIsEnabledAction(NativeOf(marker), actionID);
        }
    }
}

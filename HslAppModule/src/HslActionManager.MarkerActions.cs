using System;
using BriraTor;

namespace HslAppModule
{
    /// <summary>
    /// Creates and runs the engine's actions on a marker (the frame's document). An action that
    /// needs no marker gets null.
    /// </summary>
    public partial class HslActionManager
    {
        private static unsafe IHslMarker* NativeOf(HslMarker marker)
        {
            return (marker != null) ? marker.GetNativeMarker() : null;
        }

        public unsafe TalretecAction CreateAction(HslMarker marker, int actionID)
        {
            CTalretecAction* action = Module1.CreateAction(NativeOf(marker), actionID);
            return (action != null) ? new TalretecAction(action) : null;
        }

        public unsafe bool ExecuteAction(HslMarker marker, int actionID)
        {
            return Module1.ExecuteAction(NativeOf(marker), actionID);
        }

        /// <summary>Runs the action with its dialog; returns the dialog's result (1: OK).</summary>
        public unsafe int DoAction(HslMarker marker, int actionID)
        {
            return Module1.DoAction(NativeOf(marker), actionID);
        }

        public unsafe bool IsEnabledAction(HslMarker marker, int actionID)
        {
            return Module1.IsEnabledAction(NativeOf(marker), actionID);
        }

        public unsafe bool IsPreEnabledAction(HslMarker marker, int actionID)
        {
            return Module1.IsPreEnabledAction(NativeOf(marker), actionID);
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The auto-save timers of a frame, driven by the native frame.
    /// </summary>
    public interface IHslAutoSaveCli
    {
        void Init([MarshalAs(UnmanagedType.U1)] bool isIdle, int idleTime, [MarshalAs(UnmanagedType.U1)] bool isForced, int forcedTime);
        void Resume();
        void Pause();
        void SetIdle([MarshalAs(UnmanagedType.U1)] bool isAutoSave);
        void ResetIdle();
        void SetIdleTime(int time);
        void SetForced([MarshalAs(UnmanagedType.U1)] bool isAutoSave);
        void ResetForced();
        void SetForcedTime(int time);
    }
}

using System;

namespace HwpEngineWrapper
{
    /// <summary>
    /// The frame a view belongs to, as the engine's views see it.
    /// </summary>
    public interface IHwpFrameProxy
    {
        IntPtr GetNativeFrameHandle();
    }
}

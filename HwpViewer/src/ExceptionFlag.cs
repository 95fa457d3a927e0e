namespace Hwp
{
    /// <summary>
    /// Idle pass handed to HwpApp.OnIdle after an exception inside an engine call: from pass 2 on
    /// OnIdle lets the engine process its pending errors.
    /// </summary>
    internal enum ExceptionFlag
    {
        INTERNAL_OPERATION = 2
    }
}

namespace Hwp
{
    /// <summary>
    /// Depth handed to TimeStamp.EndBlock2 by the frame: -1 marks a frame-creation step with '#'
    /// in the report.
    /// </summary>
    internal enum DebugOutPutKind
    {
        timestamp = -1
    }
}

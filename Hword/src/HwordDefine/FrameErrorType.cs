namespace HwordDefine
{
    /// <summary>
    /// Why the last frame could not be created.
    /// </summary>
    public enum FrameErrorType
    {
        FrameError_NoError = 0,
        FrameError_TooManyWindow = 1,
    }
}

namespace HwpEngineWrapper
{
    /// <summary>
    /// Page moves of the frame (engine action ids).
    /// </summary>
    public static class HwpFrameAction
    {
        public const int eaViewPageUP = 35401;
        public const int eaViewPageDown = 35402;
        public const int eaViewPageLeft = 35403;
        public const int eaViewPageRight = 35404;
    }
}

namespace HwordDefine
{
    /// <summary>
    /// The zoom factors of the zoom list's fixed entries.
    /// </summary>
    public static class ZoomValue
    {
        public const float ZOOM_1X = 1.0f;
        public const float ZOOM_125X = 1.25f;
        public const float ZOOM_15X = 1.5f;
        public const float ZOOM_2X = 2.0f;
        public const float ZOOM_3X = 3.0f;
        public const float ZOOM_5X = 5.0f;
    }
}

namespace HclAppModule
{
    /// <summary>
    /// A sheet tab of the frame and the panes its sheet view can be split into.
    /// </summary>
    public static class SheetTabItem
    {
        /// <summary>
        /// Values follow declaration order, LeftTop being zero and default.
        /// </summary>
        public enum ViewPos
        {
            LeftTop,
            LeftBottom,
            RightTop,
            RightBottom,
        }
    }
}

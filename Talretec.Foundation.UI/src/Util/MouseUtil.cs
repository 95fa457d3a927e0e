namespace Talretec.Util
{
    using System.Windows.Input;

    /// <summary>
    /// Mouse state helpers.
    /// </summary>
    public static class MouseUtil
    {
        /// <summary>
        /// True while the left, right or middle button is held down.
        /// </summary>
        public static bool IsMouseButtonDown()
        {
            return Mouse.LeftButton == MouseButtonState.Pressed
                || Mouse.RightButton == MouseButtonState.Pressed
                || Mouse.MiddleButton == MouseButtonState.Pressed;
        }
    }
}

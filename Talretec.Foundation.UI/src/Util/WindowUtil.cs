namespace Talretec.Util
{
    using System;
    using System.Windows;

    /// <summary>
    /// Window helpers.
    /// </summary>
    public static class WindowUtil
    {
        /// <summary>
        /// Brings the window to the foreground; false when it is not shown or cannot be activated.
        /// </summary>
        public static bool TryActivate(Window window)
        {
            if (window == null)
            {
                return false;
            }

            try
            {
                return window.Activate();
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}

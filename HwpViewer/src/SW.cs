namespace Hwp
{
    /// <summary>
    /// Win32 ShowWindow commands the native ruler hosts pass to NativeMethods.ShowWindowAsync.
    /// </summary>
    internal static class SW
    {
        public const int HIDE = 0;
        public const int SHOW = 5;
    }
}

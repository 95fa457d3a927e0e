namespace Hcl.Layout
{
    /// <summary>
    /// The insert-after handles of SetWindowPos.
    /// </summary>
    internal static class HWNDPosDef
    {
        public const int HWND_TOPMOST = -1;
    }
}

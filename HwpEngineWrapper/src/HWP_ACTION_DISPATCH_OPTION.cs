namespace HwpEngineWrapper
{
    /// <summary>
    /// How an action is dispatched.
    /// </summary>
    public static class HWP_ACTION_DISPATCH_OPTION
    {
        public const int HWP_ACTION_DISPATCH_OPTION_NONE = 0;
        public const int HWP_ACTION_DISPATCH_OPTION_POPUP = 1;
    }
}
